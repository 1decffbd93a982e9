using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Messaging;
using RalviDex.Utils;

/// <summary>
/// Singleton state that opens a match (and each practice kick): the menu gives way to the score
/// camera and the HUD, and after a short moment the side to play goes first: TeamA to AimState,
/// TeamB to GKState.
/// </summary>
public sealed class PreMatchState : GameState<GameManager>
{
    private static readonly PreMatchState _instance = new PreMatchState();

    PreMatchState() { }
    public static PreMatchState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_None");
        GameObjectPool.Instance.CameraMenu.gameObject.EnableGO(false);
        GameObjectPool.Instance.Camera_Menu_BG.gameObject.EnableGO(false);
        GameObjectPool.Instance.CameraScoreDefault.gameObject.EnableGO(true);
        GameObjectPool.Instance.View_HUD.gameObject.EnableGO(true);

        SoundManager.Instance.StopSoundTrack();

        if (MatchManager.Instance.CurrentGameMode.GetCurrentTurn() == Teams.TeamA)
        {
            entity.GetFSM().ChangeState(AimState.Instance, 0.5f);
        }
        else
        {
            entity.GetFSM().ChangeState(GKState.Instance, 0.5f);
        }
    }

    public override void OnExit(GameManager entity)
    {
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
                GameObjectPool.Instance.EntityGameManager.Pause();
                handled = true;
                break;
            default:
                break;
        }
        return handled;
    }
}
