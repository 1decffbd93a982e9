/*
 * Shows the cup bracket between cup matches. Entering logs a page view and readies the current Cup
 * for its next match. It raises OnShowCupBracketScreen when the cup says the mode should be left,
 * then resets the pitch entities and switches to the menu cameras. Leaving stops the soundtrack
 * and turns those cameras off, and a QuitGame message is passed on through OnBtnBackPressed.
 */
using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Utils;

public class CupBracketState : GameState<GameManager>
{
    private static readonly CupBracketState _instance = new CupBracketState();

    public delegate void OnShowCupBracketScreenHandler();
    public static event OnShowCupBracketScreenHandler OnShowCupBracketScreen;

    public delegate void BackButtonPressedHandler();
    public static event BackButtonPressedHandler OnBtnBackPressed;
    
    CupBracketState()
    {
    }
    
    public static CupBracketState Instance
    {
        get
        {
            return _instance;
        }
    }

    public override void OnEnter(GameManager entity)
    {
        Google.analytics.logPageView("CupBracket");

        // This is a direct cast, so a game mode of another type throws here; only a null mode
        // skips the block below.
        var cup = (Cup)MatchManager.Instance.CurrentGameMode;
        if (cup != null)
        {
            // Prepara a classe para a próxima rodada
            cup.PrepareForNextMatch();

            // Verifica se deve sair do modo de jogo, caso tenha perdido
            if (cup.Exit())
            {
                // Both events are null-checked because invoking a static event with no subscribers
                // would throw.
                if (OnShowCupBracketScreen != null)
                    OnShowCupBracketScreen();
            }
        }


        GameObjectPool.Instance.PlayersBarrier.ChangeKit();
        GameObjectPool.Instance.EntityGoalKeeper.Reset();
        GameObjectPool.Instance.SoccerBall.Reset();
        GameObjectPool.Instance.PlayDetector.Reset();

        GameObjectPool.Instance.Screen_EndCupMatch.EnableGO(false);

        // The menu and menu-background cameras are switched on here and off again in OnExit, so
        // they stay on only while this state is current.
        GameObjectPool.Instance.CameraMenu.gameObject.EnableGO(true);
        GameObjectPool.Instance.Camera_Menu_BG.gameObject.EnableGO(true);
        GameObjectPool.Instance.CameraScoreDefault.gameObject.EnableGO(false);
    }

    public override void OnExit(GameManager entity)
    {
        SoundManager.Instance.StopSoundTrack();
        GameObjectPool.Instance.CameraMenu.gameObject.EnableGO(false);
        GameObjectPool.Instance.Camera_Menu_BG.gameObject.EnableGO(false);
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
                handled = true;
                if (OnBtnBackPressed != null)
                    OnBtnBackPressed();
                break;
        	default:
                break;
        }
        return handled;
    }
}
