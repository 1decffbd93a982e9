using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Utils;

/// <summary>
/// Hints for the practice, one for each state it enters, and its end screen. The scene sets
/// screen_EndSkilledFKMode (hidden at start; EndSkilledFKModeView sits on an active parent so it
/// hears the match end) and wires the screen's button to BackToMainMenu.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public delegate void ShowTutorialHandler(string message);
    public static event ShowTutorialHandler OnShowTutorial;

    public delegate void HideTutorialHandler();
    public static event HideTutorialHandler OnHideTutorial;

    public GameObject screen_EndSkilledFKMode;

    private GameState<GameManager> lastState;

    private void Start()
    {
        MatchManager.onEndOfMatch += HandleonEndOfMatch;
    }

    private void OnDestroy()
    {
        MatchManager.onEndOfMatch -= HandleonEndOfMatch;
    }

    /// <summary>
    /// Watches the game's state: aiming asks for a tap on the screen, the kick for a tap on the
    /// ball, the keeper's turn for a tap on the goal, and the hint goes once the kick starts.
    /// </summary>
    private void Update()
    {
        GameState<GameManager> state = GameObjectPool.Instance.EntityGameManager.GetFSM().CurrentState;
        if (state == lastState)
        {
            return;
        }
        lastState = state;

        // Back in the menus, as after quitting the practice from the pause screen, the end screen goes.
        if (state == MenuState.Instance)
        {
            screen_EndSkilledFKMode.EnableGO(false);
        }

        if (MatchManager.Instance.CurrentGameModeType != GameModeType.PracticeMode)
        {
            return;
        }

        if (state == AimState.Instance)
        {
            ShowTutorial(StringsKeys.Tutorial_TouchTheScreen);
        }
        else if (state == KickState.Instance)
        {
            ShowTutorial(StringsKeys.Tutorial_TouchTheBall);
        }
        else if (state == GKState.Instance)
        {
            ShowTutorial(StringsKeys.Tutorial_TouchTheGoal);
        }
        else if (state == PreKickState.Instance && OnHideTutorial != null)
        {
            OnHideTutorial();
        }
    }

    private void ShowTutorial(StringsKeys key)
    {
        if (OnShowTutorial != null)
        {
            OnShowTutorial(Strings.Get(key));
        }
    }

    private void HandleonEndOfMatch()
    {
        if (MatchManager.Instance.CurrentGameModeType == GameModeType.PracticeMode)
        {
            screen_EndSkilledFKMode.EnableGO(true);
        }
    }

    #region UI Event Callback
    private void BackToMainMenu()
    {
        screen_EndSkilledFKMode.EnableGO(false);
        GameObjectPool.Instance.EntityGameManager.CurrentPanel = PanelsMenu.MainMenu;
        GameObjectPool.Instance.EntityGameManager.QuitMatch();
    }
    #endregion
}
