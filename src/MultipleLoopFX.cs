/*
 * Reference-counts play requests for one AudioSource: the first request starts it, each StopFX
 * releases one, and once the count reaches zero Update fades the volume out and then stops
 * playback.
 */
using UnityEngine;

[AddComponentMenu("RalviDex/Sounds/MultipleLoopFX")]
public class MultipleLoopFX : MonoBehaviour {
	private int Count {get;set;} // Used to keep track of how many "play" requests are active
	private AudioSource Audio {get;set;}
	
	private void Start() {
		Count = 0;
		Audio = GetComponent<AudioSource>();	
	}

	public void PlayFX() {
		if(Count == 0) {
			Audio.Play();
		}
        if (Audio.volume < 1.0f)
        {
            Audio.volume = 1.0f;
        }
		Count++;
	}

	public void StopFX() {
		// Extra stops are clamped at zero instead of going negative.
		Count--;
		if(Count < 0) {
			Count = 0;
		}
	}
	
	public void ForceStop() {
		Count = 0;
		Audio.Stop();
	}
	
	private void Update() {
        if (Count == 0 && Audio.volume > 0.0f)
        {
            // The fade runs at 5 per second, so full volume reaches zero in 0.2 s.
            float newVolume = Audio.volume - 5.0f * Time.deltaTime;
            if (newVolume > 0.0f)
            {
                Audio.volume = newVolume;
            }
            else
            {
                Audio.Stop();
            }
        }
	}
}
