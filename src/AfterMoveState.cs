/*
 * Keeps the game manager idle between a move and the next state: entering and each tick do
 * nothing, leaving brings the power bar back and resets it, and a QuitGame message pauses the
 * game.
 */
using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Utils;

public sealed class AfterMoveState : GameState<GameManager>
{
    private static readonly AfterMoveState _instance = new AfterMoveState();
    Camera AimCamera;

    AfterMoveState() { }
    public static AfterMoveState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
    }

    public override void OnExit(GameManager entity)
    {
        // The power bar is shown and reset as this state ends, so the next state starts with a
        // visible, fresh bar.
        GameObjectPool.Instance.PrgBar_Power.gameObject.SetActive(true);
        GameObjectPool.Instance.PrgBar_Power.Reset();
    }

    public override void OnExecute(GameManager entity, float timeElapsed)
    {
    }

    public override void OnFixedUpdate(GameManager entity)
    {
    }

    public override bool OnMessage(GameManager entity, RalviDex.Messaging.Telegram msg)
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
