using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Messaging;
using RalviDex.Utils;

/// <summary>
/// Singleton state of the opponent's kick: its recorded CurrentKick is struck while the keeper
/// dives to the spot the player tapped in GKState. The end of the play leads to AfterMoveState.
/// </summary>
public sealed class PreJumpState : GameState<GameManager>
{
    private static readonly PreJumpState _instance = new PreJumpState();

    PreJumpState() { }
    public static PreJumpState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
        PlayDetector.onPlayEnd += HandleonPlayEnd;

        MatchManager.Instance.CurrentGameMode.CurrentKick.Log("PreJumpState");
        GameObjectPool.Instance.SoccerBall.Kick(MatchManager.Instance.CurrentGameMode.CurrentKick);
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
