using UnityEngine;

/// <summary>
/// Plays the game's sounds. The scene gives this object one child per SoundClips member, named
/// after it, holding an AudioSource and a DefaultFX (effects) or a MultipleLoopFX (sound tracks),
/// and sets the two button sources. Muted, nothing is played and the sound track stops.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }

    public delegate void MuteHandler(bool muted);
    public static event MuteHandler OnMute;

    public AudioSource AudioSource_Button_Confirm;
    public AudioSource AudioSource_Button_Cancel;

    private bool muted;

    /// <summary>
    /// Kept while muted too, so unmuting starts it again.
    /// </summary>
    private MultipleLoopFX soundTrack;

    private void Awake()
    {
        Instance = this;
    }

    public void PlaySoundFX(string name)
    {
        if (muted)
        {
            return;
        }
        transform.Find(name).GetComponent<DefaultFX>().PlayFX();
    }

    public void PlaySoundTrack(string name)
    {
        StopSoundTrack();
        soundTrack = transform.Find(name).GetComponent<MultipleLoopFX>();
        if (!muted)
        {
            soundTrack.PlayFX();
        }
    }

    /// <summary>
    /// The track fades out over MultipleLoopFX's fade rather than stopping at once.
    /// </summary>
    public void StopSoundTrack()
    {
        if (soundTrack != null)
        {
            soundTrack.StopFX();
            soundTrack = null;
        }
    }

    /// <summary>
    /// Toggles sound and saves the choice for the next start.
    /// </summary>
    public void Mute()
    {
        muted = !muted;
        PlayerPrefs.SetInt("Mute", muted ? 1 : 0);
        PlayerPrefs.Save();

        if (soundTrack != null)
        {
            if (muted)
            {
                soundTrack.ForceStop();
            }
            else
            {
                soundTrack.PlayFX();
            }
        }
        SetMute();
    }

    /// <summary>
    /// Reads the saved choice; called once at startup, before any sound track plays.
    /// </summary>
    public void LoadMute()
    {
        muted = PlayerPrefs.GetInt("Mute") == 1;
        SetMute();
    }

    /// <summary>
    /// The button sources are played by the menus directly, so they are silenced by their volume.
    /// </summary>
    private void SetMute()
    {
        AudioSource_Button_Confirm.volume = muted ? 0f : 1f;
        AudioSource_Button_Cancel.volume = muted ? 0f : 1f;

        if (OnMute != null)
        {
            OnMute(muted);
        }
    }
}
