/*
 * Runs the goalkeeper turn of a match as a singleton state of the GameManager state machine.
 * OnEnter prepares the scene: of its four cameras only the goalkeeper camera is on, the jump
 * colliders are enabled and the barrier is hidden. OnExit reverts the collider and barrier
 * changes. OnMessage turns the first tap that lands on a jump collider into a Jump, hands it to
 * the game mode and the goalkeeper, and moves on to PreJumpState; QuitGame pauses the game
 * instead.
 */
using UnityEngine;

using RalviDex;
using RalviDex.Messaging;
using RalviDex.Utils;
using RalviDex.FiniteStateMachine;

public sealed class GKState : GameState<GameManager>
{
    private static readonly GKState _instance = new GKState();
	public static GKState Instance { get { return _instance; } }

    /// <summary>
    /// Stops a second tap from committing another jump while the state change is pending. It lives
    /// on the shared singleton, so OnEnter must clear it or a later keeper turn would ignore every
    /// tap.
    /// </summary>
    private bool touchedScreen;

    private GKState()
    {
    }
	
    #region GameState
    public override void OnEnter(GameManager entity)
    {
        touchedScreen = false;

        FrozenHelper.EnableGO(GameObjectPool.Instance.CollidersJumpGK, true);

        GameObjectPool.Instance.PrgBar_Power.gameObject.SetActive(false);
        GameObjectPool.Instance.PlayersBarrier.ChangeKit();
        GameObjectPool.Instance.PlayersBarrier.Show(false);
        GameObjectPool.Instance.EntityGoalKeeper.Reset();

        // OnMessage casts taps through this same goalkeeper camera, so it must be the one left
        // enabled.
        FrozenHelper.EnableGO(GameObjectPool.Instance.CameraGK.gameObject, true);
        FrozenHelper.EnableGO(GameObjectPool.Instance.AimCamera.gameObject, false);
        FrozenHelper.EnableGO(GameObjectPool.Instance.CameraWatchKick.gameObject, false);
        FrozenHelper.EnableGO(GameObjectPool.Instance.KickCamera.gameObject, false);

        GameObjectPool.Instance.SoccerBall.Reset();
        GameObjectPool.Instance.PlayDetector.Reset();

        // Registers the kick for the current kick point; the jump built in OnMessage records the
        // same kick point ID.
        MatchManager.Instance.CurrentGameMode.AssignKick(KickPointsManager.Instance.CurrentKickPoint.ID);
    }

    public override void OnExit(GameManager entity)
    {
        // Only these two changes made by OnEnter are reverted here.
        FrozenHelper.EnableGO(GameObjectPool.Instance.CollidersJumpGK, false);
        GameObjectPool.Instance.PlayersBarrier.Show(true);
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

        // Any message other than these two cases returns false, which leaves it to
        // GameManager.HandleMessage.
        switch (FrozenHelper.ConvertStringToEnum<Messages>(msg.Message))
        {
            // GameManager dispatches this for a tap outside any UI while not paused. The flag is
            // set before the raycast, so a miss must reset it explicitly, as both else branches
            // below do.
            case Messages.MouseButtonDown:
                handled = true;

                if (touchedScreen == false)
                {
                    touchedScreen = true;

                    // Check Collider GK (top corners, bottom corners, middle)

                    Vector3 mousePos = Input.mousePosition;

                    Ray ray = GameObjectPool.Instance.CameraGK.ScreenPointToRay(mousePos);

			        Debug.DrawRay(ray.origin, ray.direction, Color.yellow, 10f);

                    RaycastHit hit;

			        // Casts up to 1000 units against every layer except layer 17. Anything hit
			        // that is not tagged Collider_Jump_GK counts as a miss and allows another tap.
			        if (Physics.Raycast(ray, out hit, 1000f, ~(1 << 17)))
			        {
                        GameObject touched = hit.transform.gameObject;

                        if (touched.tag == "Collider_Jump_GK")
                        {
                            Debug.DrawRay(hit.point, Vector3.up, Color.blue, 10f);

                            // Hits near the ground lift the target marker 0.2 above the hit, so a
                            // hit at y 0.05 puts it at y 0.25. Higher hits place it exactly and
                            // restart its show animation from zero scale.
                            if (hit.point.y < 0.2f)
                            {
                                Vector3 pos = hit.point;
                                    pos.y += 0.2f;

                                GameObjectPool.Instance.Target.transform.position = pos;
                            }
                            else
                            {
                                GameObjectPool.Instance.Target.transform.position = hit.point;
                                GameObjectPool.Instance.Target.transform.localScale = Vector3.zero;
                                GameObjectPool.Instance.Target.GetComponent<Animator>().Play("target_show");
                            }

                            // The jump keeps the raw hit point, not the lifted marker position.
                            Jump jump = new Jump();
                            jump.Position = hit.point;

                            if (touched.tag == "GK")
                                jump.AnimationName = "jump_middle";
                            else
                                jump.AnimationName = hit.transform.gameObject.name;

                            jump.KickPointID = KickPointsManager.Instance.CurrentKickPoint.ID;

                            MatchManager.Instance.CurrentGameMode.CurrentJump = jump;
                            MatchManager.Instance.CurrentGameMode.CurrentJump.Log("GKState");

                            SoundManager.Instance.PlaySoundFX(SoundClips.sfx_ClickOnBall.ToString());

                            // The goalkeeper computes its jump from the same Jump object that the
                            // game mode now holds.
                            GameObjectPool.Instance.EntityGoalKeeper.CalculateJump(MatchManager.Instance.CurrentGameMode.CurrentJump);

                            entity.GetFSM().ChangeState(PreJumpState.Instance, 0.5f);
                        }
                        else
                        {
                            touchedScreen = false;
                        }
                    }
                    else
                    {
                        touchedScreen = false;
                    }
                }
                break;
            // GameManager sends this on Escape. Pausing here returns true, so GameManager's own
            // QuitGame fallback does not run.
            case Messages.QuitGame:
                GameObjectPool.Instance.EntityGameManager.Pause();
                handled = true;
                break;
        }

        return handled;
    }
    #endregion
}
