/*
 * Runs a match as a singleton. It routes a mode type to one of four IGameMode objects, starts it
 * with AI or server opponents, and turns goal detections and end-of-attempt fades into scoring
 * calls and static events. Init must run once before PlayGameMode, since it creates the modes and
 * hooks the goal and fade events. Each attempt allows one goal: HasScoredGoal is set by the first
 * detection and cleared when the fade to black ends or on Reset. After each fade the mode reports
 * whether the match is over, which raises onEndOfMatch before the score update.
 */
using UnityEngine;

public class MatchManager
{

    #region Attributes

    #endregion
    #region Properties
    public int PlayedTimes { get; private set; }
    public bool HasScoredGoal { get; private set; }

    private IGameMode ModeSkilledFreeKicks;
    private IGameMode ModeRankedMatch;
    private IGameMode ModeQuickMatch;
    private IGameMode ModeCup;

    public IGameMode CurrentGameMode { get; private set; }
    public GameModeType CurrentGameModeType { get; private set; }

    #endregion

    #region Delegates
    public delegate void UpdateScoreHandler(Teams currentTurn);
    public delegate void StartMatchHandler();
    public delegate void EndMatchHandler();
    public delegate void GoalScoredHandler(GoalArea areaType, int bonus, Vector3 colliderPos, Teams team, int[] score, int[] curve, int[] goalsequence, int[] goalspot);
    public delegate void OnResetScores();
    #endregion
    #region Events

    public static event UpdateScoreHandler onUpdateScore;
    public static event OnResetScores onResetScores;
    public static event StartMatchHandler onStartMatch;
    public static event EndMatchHandler onEndOfMatch;
    public static event GoalScoredHandler onGoalScored;
    #endregion

    #region Methods
    private static readonly MatchManager _instance = new MatchManager();
    public MatchManager()
    {
        
    }

    public static MatchManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Subscribes to static events, so calling Init more than once would handle each goal and each
    /// fade more than once.
    /// </summary>
    public void Init() 
    {
        GoalAreaScoreDetector.onGoalScoredAreaType += HandleGoalAreaScoreDetectoronGoalScoredAreaType;
        SceneFadeInOut.onFadeBlackEnd += OnPlayEnd; 

        ModeQuickMatch = new QuickMatch();
        ModeCup = new Cup();
        ModeRankedMatch = new RankedMatch();
        ModeSkilledFreeKicks = new PracticeMode();

    }
    public void PlayGameMode(GameModeType type)
    {
        CurrentGameModeType = type;
        // A type with no case here leaves the previous CurrentGameMode in place, and that mode
        // still receives Start.
        switch (type)
        {
            case GameModeType.QuickMatch:
                CurrentGameMode = ModeQuickMatch;
                break;
            case GameModeType.Cup:
                CurrentGameMode = ModeCup;
                break;
            case GameModeType.RankedMatch:
                CurrentGameMode = ModeRankedMatch;
                break;
            case GameModeType.PracticeMode:
                CurrentGameMode = ModeSkilledFreeKicks;
                break;
        }

        // Quick and practice modes load AI opponents from resources on every call and start with
        // the AI list; cup and ranked start with opponents already filled from the server.
        if (CurrentGameModeType == GameModeType.QuickMatch || CurrentGameModeType == GameModeType.PracticeMode)
        {
            OpponentManager.Instance.CreateAIOpponent();
            CurrentGameMode.Start(OpponentManager.Instance.GetAIOpponentList()); 
        }
        else
        {
            CurrentGameMode.Start(OpponentManager.Instance.GetOpponentList());      
        }

		PlayedTimes++;
		
		if (onStartMatch != null)
			onStartMatch();
        
    }

    public void QuitMatch()
    {
        CurrentGameMode.Quit();
        Reset();
    }

    public void Reset()
    {
        HasScoredGoal = false;
    }
    void HandleGoalAreaScoreDetectoronGoalScoredAreaType (GoalArea type, Vector3 colliderPos)
	{
        // Later detections during the same attempt are ignored, so a ball touching several areas
        // scores only once.
        if (!HasScoredGoal)
        {
            Debug.Log("Goal on: " + type);

            HasScoredGoal = true;
            int bonus = 0;
            // Top corners give 100, bottom left and right and top middle give 25, and bottom
            // middle gives 10; any other area gives 0.
            switch (type)
            {
                case GoalArea.Bottom_Left:
                    bonus = 25;
                    break;
                case GoalArea.Bottom_Middle:
                    bonus = 10;
                    break;
                case GoalArea.Bottom_Right:
                    bonus = 25;
                    break;
                case GoalArea.TopCorner_Left:
                    bonus = 100;
                    break;
                case GoalArea.TopCorner_Right:
                    bonus = 100;
                    break;
                case GoalArea.Top_Middle:
                    bonus = 25;
                    break;
            }
            
            // Scoring happens before the event so listeners read the updated goals and
            // multipliers.
            CurrentGameMode.ScoreGoal(bonus);

            if (onGoalScored != null)
            {
                onGoalScored(type, bonus, colliderPos, CurrentGameMode.GetCurrentTurn(), CurrentGameMode.GetCurrentGoals(), CurrentGameMode.Multiplier_Curve, CurrentGameMode.Multiplier_GoalSequence, CurrentGameMode.Bonus_GoalSpot);
            }
        }
	}

    void OnPlayEnd ()
	{
        HasScoredGoal = false;
        // OnPlayEnd returns true when the match is over; onUpdateScore still fires afterwards with
        // the current turn.
        if (CurrentGameMode.OnPlayEnd())
        {
            CurrentGameMode.OnMatchEnd();
            if (onEndOfMatch != null)
                onEndOfMatch();
        }

        if (onUpdateScore != null)
            onUpdateScore(CurrentGameMode.GetCurrentTurn());
	}

    public void DelegateMatchEndBtn()
    {
        // Raises the start event alone, without starting a mode or counting PlayedTimes.
        if (onStartMatch != null)
            onStartMatch();
    }
	#endregion

}
