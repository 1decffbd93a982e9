using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Messaging;

/// <summary>
/// Starts the practice: three kicks against the first bundled opponent, with TutorialManager's
/// hints. Like InitialState it moves on in the same call, to PreMatchState.
/// </summary>
public sealed class TutorialState : GameState<GameManager>
{
    private static readonly TutorialState _instance = new TutorialState();

    TutorialState()
    {
    }

    public static TutorialState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
        MatchManager.Instance.PlayGameMode(GameModeType.PracticeMode);
        entity.GetFSM().ChangeState(PreMatchState.Instance);
    }

    // The state is left on entry, so it never sees a frame or a message.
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
        return false;
    }
}
