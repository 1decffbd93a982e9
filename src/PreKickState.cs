using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Messaging;
using RalviDex.Utils;

/// <summary>
/// Singleton state of the player's kick in flight. On entry the kick gets its Direction from the
/// arrow, its Force from the power bar and its KickPointID, the ball is struck and the keeper dives;
/// each tap then bends the ball toward it. The end of the play leads to AfterMoveState.
/// </summary>
public sealed class PreKickState : GameState<GameManager>
{
    private static readonly PreKickState _instance = new PreKickState();

    PreKickState() { }
    public static PreKickState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
        PlayDetector.onPlayEnd += HandleonPlayEnd;

        // A new Kick, as CurrentKick may still be one of the opponent's recorded kicks.
        Kick kick = new Kick();
        kick.HitOnBall = MatchManager.Instance.CurrentGameMode.CurrentKick.HitOnBall;
        kick.Direction = GameObjectPool.Instance.Arrow.transform.forward;
        kick.Force = GameObjectPool.Instance.PrgBar_Power.GetPower();
        kick.KickPointID = KickPointsManager.Instance.CurrentKickPoint.ID;
        MatchManager.Instance.CurrentGameMode.CurrentKick = kick;
        kick.Log("PreKickState");

        GameObjectPool.Instance.CameraWatchKick.gameObject.EnableGO(true);
        GameObjectPool.Instance.SoccerBall.Kick(kick);
        GameObjectPool.Instance.EntityGoalKeeper.Jump();
    }

    public override void OnExit(GameManager entity)
    {
        PlayDetector.onPlayEnd -= HandleonPlayEnd;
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
            case Messages.MouseButtonDown:
                GameObjectPool.Instance.SoccerBall.Curl(Input.mousePosition);
                handled = true;
                break;
            // Refused by GameManager while the play is checked, which is all of this state
            // once the ball is struck.
            case Messages.QuitGame:
                GameObjectPool.Instance.EntityGameManager.Pause();
                handled = true;
                break;
            default:
                break;
        }
        return handled;
    }

    void HandleonPlayEnd(bool scored)
    {
        GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(AfterMoveState.Instance);
    }
}
