using System;
using UnityEngine;

/// <summary>
/// Loading screen shown while the server is asked for opponents. The scene keeps this object
/// active with screen_Loading (hidden at start) as its child.
/// </summary>
public class LoadingScript : MonoBehaviour
{
    public static LoadingScript Instance { get; private set; }

    public GameObject screen_Loading;
    public SpriteText txt_Message;

    private void Awake()
    {
        Instance = this;
    }

    public void Show(string text)
    {
        txt_Message.Text = text;
        screen_Loading.SetActive(true);
    }

    public void Hide()
    {
        screen_Loading.SetActive(false);
    }

    /// <summary>
    /// Ends the loading: the screen is hidden before next runs, so next may show other screens.
    /// </summary>
    public void Complete(Action next)
    {
        Hide();
        next();
    }
}
