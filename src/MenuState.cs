using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Messaging;
using RalviDex.Utils;

/// <summary>
/// Singleton state of the menus: the menu cameras and the theme track are on, and the panel the
/// player was last on comes back. Escape asks to quit on the main menu and goes back to it from the
/// other panels.
/// </summary>
public sealed class MenuState : GameState<GameManager>
{
    private static readonly MenuState _instance = new MenuState();

    /// <summary>
    /// Set while Popup_QuitGame shows, so Escape does not queue it again.
    /// </summary>
    bool showingQuitPopup;

    MenuState() { }
    public static MenuState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
        GameObjectPool.Instance.CameraMenu.gameObject.EnableGO(true);
        GameObjectPool.Instance.Camera_Menu_BG.gameObject.EnableGO(true);

        GameObjectPool.Instance.AimCamera.gameObject.EnableGO(false);
        GameObjectPool.Instance.KickCamera.gameObject.EnableGO(false);
        GameObjectPool.Instance.CameraWatchKick.gameObject.EnableGO(false);
        GameObjectPool.Instance.CameraGK.gameObject.EnableGO(false);
        GameObjectPool.Instance.CameraScoreDefault.gameObject.EnableGO(false);
        GameObjectPool.Instance.View_HUD.gameObject.EnableGO(false);

        SoundManager.Instance.StopSoundTrack();
        SoundManager.Instance.PlaySoundTrack(SoundClips.sfx_ThemeTrack.ToString());

        // At first start the name popup is up, and the menu waits for it to close.
        if (!InitialState.Instance.IsShowingLoginPopup)
        {
            GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_" + entity.CurrentPanel);
        }
    }

    public override void OnExit(GameManager entity)
    {
        GameObjectPool.Instance.CameraMenu.gameObject.EnableGO(false);
        GameObjectPool.Instance.Camera_Menu_BG.gameObject.EnableGO(false);
    }

    public override void OnExecute(GameManager entity, float timeElapsed)
    {
    }

    public override void OnFixedUpdate(GameManager entity)
    {
    }

    public override bool OnMessage(GameManager entity, Telegram msg)
    {
        bool handled = false;
        Messages message = msg.Message.ConvertStringToEnum<Messages>();

        switch (message)
        {
            case Messages.QuitGame:
                handled = true;
                if (InitialState.Instance.IsShowingLoginPopup || entity.IsShowingLoadingScreen || showingQuitPopup)
                {
                    break;
                }

                if (entity.CurrentPanel == PanelsMenu.MainMenu)
                {
                    showingQuitPopup = true;
                    PopupScript.Instance.EnqueueShow(new PopupItem(
                        Strings.Get(StringsKeys.Popup_QuitGame_Title),
                        Strings.Get(StringsKeys.Popup_QuitGame),
                        StringsKeys.Text_Yes,
                        () => { Application.Quit(); },
                        StringsKeys.Text_No,
                        () => { },
                        () => { showingQuitPopup = false; }));
                }
                else
                {
                    entity.BtnBackToMenu();
                }
                break;
            default:
                break;
        }
        return handled;
    }
}
