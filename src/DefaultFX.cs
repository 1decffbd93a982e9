/*
 * Plays a random clip from _fxs on the sibling AudioSource, either at once or after a real-time
 * delay checked in Update, and never plays the same clip twice in a row when there is more than
 * one.
 */
using System;
using UnityEngine;

[AddComponentMenu("RalviDex/Sounds/DefaultFX")]
public class DefaultFX : MonoBehaviour {
    public AudioClip[] _fxs;

    private AudioSource _audioSource;
    private int _lastPlayed;

    private float? _delay;
    private float _time;

    private void Start() {
	}

    public void PlayFX(float volume) {
        if(_audioSource == null) {
            _audioSource = GetComponent<AudioSource>();
        }
        // The volume stays set for later plays, including delayed ones.
        _audioSource.volume = volume;
        PlayFX();
    }

    public bool IsPlaying {
        get {
            if(_audioSource == null) {
                _audioSource = GetComponent<AudioSource>();
            }
            return _audioSource.isPlaying;
        }
    }

    public void PlayDelayedFX(float delay) {
        // A second call before the delay runs out replaces the pending one; real time is not
        // affected by Time.timeScale.
        _delay = delay;
        _time = Time.realtimeSinceStartup;
    }

    private void Update() {
        if(_delay != null) {
            if(Time.realtimeSinceStartup - _time > _delay) {
                _delay = null;
                PlayFX();
            }
        }
    }

    public void PlayFX() {
        int index = UnityEngine.Random.Range(0, _fxs.Length);
        // Example: with three clips, last index 1 and a roll of 1, the index becomes 2.
        // _lastPlayed starts at 0, so a first roll of 0 also moves on to 1.
        if(_fxs.Length != 1 && index == _lastPlayed) {
            index = (index + 1) % _fxs.Length;
        }

        if(_audioSource == null) {
            _audioSource = GetComponent<AudioSource>();
        }
        if(_audioSource.isPlaying) {
            _audioSource.Stop();
        }
        _audioSource.clip = _fxs[index];
        _audioSource.Play();

        _lastPlayed = index;
    }

    public void StopFX() {
        if(_audioSource != null) {
            _audioSource.Stop();
        }
    }
}
