/*
 * Runs the aiming phase of a kick for the game manager's state machine. Entering resets the pitch
 * objects and leaves only the aim camera on. Each tick turns the arrow toward the mouse until the
 * first click. That click hides the arrow, blends the aim camera toward the kick camera and moves
 * the machine to KickState.
 */
using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Utils;

public sealed class AimState : GameState<GameManager>
{
    private static readonly AimState _instance = new AimState();

    /// <summary>
    /// Set by the first MouseButtonDown and cleared on enter; once it is true the arrow stops
    /// following the mouse and later clicks are ignored.
    /// </summary>
    bool touchedScreen;
    Camera AimCamera;

    AimState() { }
    public static AimState Instance
    {
        get
        {
            return _instance;
        }
    }

    RalviDex.Timer timer;

    public override void OnEnter(GameManager entity)
    {
        touchedScreen = false;
        GameObjectPool.Instance.Arrow.Reset();
        GameObjectPool.Instance.Arrow.gameObject.EnableGO(true);

        // The target goes to a fixed point before the barrier, keeper, ball, detector and power
        // bar are reset for this kick.
        GameObjectPool.Instance.Target.transform.position = new Vector3(50,0,0);
        GameObjectPool.Instance.PlayersBarrier.ChangeKit();
        GameObjectPool.Instance.EntityGoalKeeper.Reset();
        GameObjectPool.Instance.SoccerBall.Reset();
        GameObjectPool.Instance.PlayDetector.Reset();
        GameObjectPool.Instance.PrgBar_Power.Reset();

        GameObjectPool.Instance.CameraGK.gameObject.EnableGO(false);
        GameObjectPool.Instance.AimCamera.gameObject.EnableGO(true);
        GameObjectPool.Instance.CameraWatchKick.gameObject.EnableGO(false);
        GameObjectPool.Instance.KickCamera.gameObject.EnableGO(false);
    }

    public override void OnExit(GameManager entity)
    {
        GameObjectPool.Instance.AimCameraScript.Reset();
        GameObjectPool.Instance.AimCamera.gameObject.EnableGO(false);
    }

    public override void OnExecute(GameManager entity, float timeElapsed)
    {
        if (!touchedScreen)
        {
            GameObjectPool.Instance.Arrow.Rotate(timeElapsed, Input.mousePosition);
        }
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
            case Messages.MouseButtonDown:
                if (!touchedScreen)
                {
                    touchedScreen = true;
                    GameObjectPool.Instance.Arrow.gameObject.EnableGO(false);
                    // The 0.5 passed here is the same value given to ChangeState below, which
                    // pairs the camera blend with the switch to KickState.
                    GameObjectPool.Instance.AimCameraScript.InterpolateTo(GameObjectPool.Instance.KickCamera.gameObject, 0.5f, true);
                    entity.GetFSM().ChangeState(KickState.Instance, 0.5f);
                }
                // A click is reported as handled even when the shot was already taken.
                handled = true;
                break;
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
