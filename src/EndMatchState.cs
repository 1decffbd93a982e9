/*
 * Holds the game manager at the end of a match. Entering hides the pause button and, once
 * MovesRecorder reports it is ready, sends its recorded moves as JSON through PlayerManager.
 * Leaving hides both end-of-match screens and restores the pause button.
 */
using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Utils;

public sealed class EndMatchState : GameState<GameManager>
{
    private static readonly EndMatchState _instance = new EndMatchState();
    EndMatchState() { }
    public static EndMatchState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
        GameObjectPool.Instance.View_HUD.btn_Pause.gameObject.EnableGO(false);

        if (MovesRecorder.Instance.ReadyToSendToServer())
        {
            PlayerManager.Instance.SendGame(MovesRecorder.Instance.ExportToJSON());
            // The recorder is reset right after sending so the same moves are not sent again on a
            // later entry.
            MovesRecorder.Instance.Reset();
        }
    }

    public override void OnExit(GameManager entity)
    {
        GameObjectPool.Instance.Screen_EndCupMatch.EnableGO(false);
        GameObjectPool.Instance.Screen_EndRankedMatch.EnableGO(false);
        
        GameObjectPool.Instance.View_HUD.btn_Pause.gameObject.EnableGO(true);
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
                // In this state QuitGame ends the match rather than pausing it.
                GameObjectPool.Instance.EntityGameManager.QuitMatch();
                handled = true;
                break;
        	default:
        		break;
        }
        return handled;
    }
}
