using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Message box shown over everything, one queued popup at a time. The scene keeps this object
/// active with screen_Popup (the window, hidden at start) as its child, and wires btn_Button1 to
/// Button1Event and btn_Button2 to Button2Event.
/// </summary>
public class PopupScript : MonoBehaviour
{
    public static PopupScript Instance { get; private set; }

    public GameObject screen_Popup;
    public SpriteText txt_Title;
    public SpriteText txt_Text;
    public UIButton btn_Button1;
    public SpriteText txt_Button1;
    public UIButton btn_Button2;
    public SpriteText txt_Button2;

    private Queue<PopupItem> _queue = new Queue<PopupItem>();
    private PopupItem _current;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the popup now if none is up, otherwise after the ones queued before it.
    /// </summary>
    public void EnqueueShow(PopupItem item)
    {
        _queue.Enqueue(item);
        if (_current == null)
        {
            ShowNext();
        }
    }

    private void ShowNext()
    {
        if (_queue.Count == 0)
        {
            return;
        }
        _current = _queue.Dequeue();

        txt_Title.Text = _current.Title;
        txt_Text.Text = _current.Text;
        txt_Button1.Text = Strings.Get(_current.Button1);
        btn_Button2.gameObject.SetActive(_current.Button2.HasValue);
        if (_current.Button2.HasValue)
        {
            txt_Button2.Text = Strings.Get(_current.Button2.Value);
        }

        screen_Popup.SetActive(true);
        SoundManager.Instance.PlaySoundFX(SoundClips.sfx_PopupOnShow.ToString());
    }

    /// <summary>
    /// The current popup stays set until Closed has run, so popups queued by either action show
    /// after this one instead of over it.
    /// </summary>
    private void Close(System.Action action)
    {
        action();
        screen_Popup.SetActive(false);
        _current.Closed();
        _current = null;
        ShowNext();
    }

    #region UI Event Callback
    private void Button1Event()
    {
        Close(_current.Action1);
    }

    private void Button2Event()
    {
        Close(_current.Action2);
    }
    #endregion
}
