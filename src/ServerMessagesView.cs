/*
 * Shows a full-screen server message. Show switches to the server track, blocks game UI input,
 * turns on the view camera and sets the text; Hide reverses each step. IsShowing tracks which of
 * the two was called last.
 */
using UnityEngine;

public class ServerMessagesView : MonoBehaviour
{
    public SpriteText txt_Messgae;
    public Camera Camera_View;

    public bool IsShowing;

    /// <summary>
    /// The camera starts off, so the overlay stays hidden until Show runs.
    /// </summary>
    private void Start()
    {
        Camera_View.gameObject.SetActive(false);
    }

    public void Show(string message)
    {
        IsShowing = true;
        SoundManager.Instance.StopSoundTrack();
        SoundManager.Instance.PlaySoundTrack(SoundClips.sfx_ServerTrack.ToString());
        GameObjectPool.Instance.GameUIManager.blockInput = true;
        Camera_View.gameObject.SetActive(true);
        txt_Messgae.Text = message;
    }

    public void Hide()
    {
        IsShowing = false;
        SoundManager.Instance.StopSoundTrack();
        SoundManager.Instance.PlaySoundTrack(SoundClips.sfx_ThemeTrack.ToString());
        Camera_View.gameObject.SetActive(false);
        GameObjectPool.Instance.GameUIManager.blockInput = false;
    }
}
