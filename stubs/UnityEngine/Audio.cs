// Stands in for the Unity engine: AudioClip, AudioSource and Animator.
namespace UnityEngine;

public class AudioClip : Object
{
    // Own constructor: the host names the clip and gives its length in seconds.
    public AudioClip(string name, float length)
    {
        this.name = name;
        this.length = length;
    }

    public float length { get; set; }
}

// A source plays its clip for clip.length seconds of frame time, or on while it loops.
public class AudioSource : Behaviour
{
    private bool _playing;
    private float _endAt;

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public bool loop { get; set; }

    public bool isPlaying
    {
        get { return _playing && isActiveAndEnabled && (loop || Time.realtimeSinceStartup < _endAt); }
    }

    public void Play()
    {
        if (clip != null)
        {
            _playing = true;
            _endAt = Time.realtimeSinceStartup + clip.length;
        }
    }

    public void Stop() { _playing = false; }
}

public class Animator : Behaviour
{

    // Own: the state last played.
    public string CurrentState { get; private set; }

    public void Play(string stateName) { CurrentState = stateName; }
}
