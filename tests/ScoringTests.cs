using System.Collections.Generic;
using System.Linq;
using RalviDex.FiniteStateMachine;
using UnityEngine;
using Xunit;

/// <summary>
/// Scoring rules of a quick match, played in this process with the player's taps. The opponent's
/// moves are set as a recorded move would set them: its keeper dives off the goal and its kicks are
/// aimed with the game's own arrow.
/// </summary>
[Collection(SceneFixture.Collection)]
public class ScoringTests
{
    const string TopLeft = "356 251", BottomLeft = "356 229", BottomMiddle = "400 229", OverTheBar = "400 320";

    readonly SceneFixture scene;
    readonly List<int[]> goals = new List<int[]>();

    public ScoringTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    static IGameMode Mode { get { return MatchManager.Instance.CurrentGameMode; } }
    static GameState<GameManager> State { get { return GameObjectPool.Instance.EntityGameManager.GetFSM().CurrentState; } }

    [Fact]
    public void GoalAreaBonusIsMultipliedByTheCurveAndTheStreak()
    {
        StartQuickMatch(false);
        MatchManager.onGoalScored += Record;
        try
        {
            Play(BottomLeft, OverTheBar);
            Play(TopLeft, OverTheBar);
            Play(BottomMiddle, OverTheBar, "700 300", "700 300");
        }
        finally
        {
            MatchManager.onGoalScored -= Record;
        }

        var bonus = new Dictionary<GoalArea, int>
        {
            { GoalArea.TopCorner_Left, 100 }, { GoalArea.TopCorner_Right, 100 }, { GoalArea.Top_Middle, 25 },
            { GoalArea.Bottom_Left, 25 }, { GoalArea.Bottom_Right, 25 }, { GoalArea.Bottom_Middle, 10 },
        };
        Assert.Equal(new[] { (int)GoalArea.Bottom_Left, 25, 25, 1, 1 }, goals[0]);
        Assert.Equal(new[] { (int)GoalArea.TopCorner_Left, 100, 225, 1, 2 }, goals[1]);
        int[] curled = goals[2];
        Assert.Equal(bonus[(GoalArea)curled[0]], curled[1]);
        Assert.Equal(new[] { 225 + 4 * 4 * curled[1], 4, 4 }, new[] { curled[2], curled[3], curled[4] });
        Assert.Same(EndMatchState.Instance, State);
        foreach (GoalColorFX colour in new[] { GoalColorFX.Green, GoalColorFX.Red })
        {
            Assert.Equal("scoregoal", GameObject.Find("FX_ScoreGoal_" + colour).GetComponent<Animator>().CurrentState);
        }
        Quit();
    }

    [Fact]
    public void TheBonusTextTravelsToTheSpotLabelOverTheFrames()
    {
        StartQuickMatch(false);
        ScoreView_Default view = GameObjectPool.Instance.View_Score;
        var path = new List<float>();
        string label = null;
        bool scored = false;
        MatchManager.GoalScoredHandler onGoal = (area, bonus, at, team, score, curve, sequence, spot) => scored = true;
        MatchManager.onGoalScored += onGoal;
        try
        {
            scene.Run("tap " + TopLeft, "wait 0.6");
            Mode.CurrentJump = new Jump { Position = new Vector3(6f, 0.61f, 19.9f), AnimationName = "jump_bottom_right" };
            scene.Run("wait 0.32", "tap 400 240");
            for (int i = 0; i < 100; i++)
            {
                scene.Run("wait 0.05");
                if (scored && view.text_Bonus.gameObject.activeSelf)
                {
                    path.Add(Vector3.Distance(view.text_Bonus.transform.position, view.multiplier_GoalSpot_01.transform.position));
                }
                label = view.multiplier_GoalSpot_01.Text != "-" ? view.multiplier_GoalSpot_01.Text : label;
            }
        }
        finally
        {
            MatchManager.onGoalScored -= onGoal;
            Quit();
        }

        // From where the goal was seen, through places in between, toward the spot's label.
        Assert.Contains(path, d => d > 0.01f && d < path[0] - 0.01f);
        Assert.Equal("x 100", label);
    }

    [Fact]
    public void ABallOverTheBarCannotScoreOnItsWayDown()
    {
        StartQuickMatch(false);
        Turn("400 270", OverTheBar);
        Assert.Equal(0, Mode.GetCurrentGoals()[0]);
        Quit();
    }

    [Fact]
    public void TieAfterTheRegularKicksPlaysRoundsOfThreeUntilOneSideLeads()
    {
        StartQuickMatch(false);
        Play(TopLeft, TopLeft);
        Play(OverTheBar, OverTheBar);
        Play(TopLeft, TopLeft);

        // 200 each: a miss broke both streaks, so the second goals counted once again.
        Assert.Equal(new[] { 200, 200 }, Mode.GetCurrentGoals());
        Assert.Same(AimState.Instance, State);

        Play(TopLeft, OverTheBar);
        Play(OverTheBar, OverTheBar);
        Assert.Same(AimState.Instance, State);
        Play(OverTheBar, OverTheBar);

        Assert.Equal(new[] { 400, 200 }, Mode.GetCurrentGoals());
        Assert.Same(EndMatchState.Instance, State);
        Assert.Equal("YOU WIN!", GameObjectPool.Instance.View_EndCupMatch.sprite_Result.Text);
        Quit();
    }

    [Fact]
    public void InversedPlayerKeepsGoalFirstThenTurnsAlternate()
    {
        StartQuickMatch(true);
        Assert.Same(GKState.Instance, State);
        Assert.Equal(Teams.TeamB, Mode.GetCurrentTurn());

        for (int turn = 1; turn <= 5; turn++)
        {
            Turn(OverTheBar, TopLeft);
            // Each side has three kicks, so after five turns the player's third kick is to come.
            Assert.Same(turn % 2 == 1 ? AimState.Instance : GKState.Instance, State);
        }
        Quit();
    }

    /// <summary>
    /// A tap in flight at full reach adds more than 1 of curve, so each doubles the multiplier
    /// once, in a mode's second match as in its first.
    /// </summary>
    [Theory]
    [InlineData(GameModeType.QuickMatch)]
    [InlineData(GameModeType.RankedMatch)]
    [InlineData(GameModeType.Cup)]
    public void EachCurlAtFullReachDoublesTheCurveMultiplierOnceInALaterMatchToo(GameModeType type)
    {
        StartMatch(type);
        Quit();
        StartMatch(type);
        var multipliers = new List<int>();
        SoccerBall.BallCurlingHandler onCurl = curve => multipliers.Add(Mode.Multiplier_Curve[0]);
        SoccerBall.OnBallCurling += onCurl;
        try
        {
            Turn(TopLeft, OverTheBar, Enumerable.Repeat("700 300", 12).ToArray());
        }
        finally
        {
            SoccerBall.OnBallCurling -= onCurl;
            Quit();
        }

        Assert.True(multipliers.Count >= 5);
        Assert.Equal(multipliers.Select((m, i) => 1 << (i + 1)), multipliers);
    }

    /// <summary>
    /// Starts a mode as the game does once its opponents are found, with the player kicking first.
    /// </summary>
    void StartMatch(GameModeType type)
    {
        if (type == GameModeType.QuickMatch)
        {
            StartQuickMatch(false);
            return;
        }
        OpponentManager.Instance.Reset();
        for (int i = 1; i <= 15; i++)
        {
            OpponentManager.Instance.AddOpponent(new Opponent("Opp" + i, 98 + i, i));
        }
        MatchManager.Instance.PlayGameMode(type);
        // A cup draws the first turn for each of its matches, a ranked match as it starts.
        do
        {
            if (type == GameModeType.Cup)
            {
                ((Cup)Mode).PrepareForNextMatch();
            }
            else if (Mode.GetCurrentTurn() != Teams.TeamA)
            {
                Quit();
                MatchManager.Instance.PlayGameMode(type);
            }
        } while (Mode.GetCurrentTurn() != Teams.TeamA);
        GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(PreMatchState.Instance);
        scene.Run("wait 0.6");
    }

    /// <summary>
    /// Draws first turns until the match starts the way asked.
    /// </summary>
    void StartQuickMatch(bool inversed)
    {
        for (int seed = 1; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            GameObjectPool.Instance.EntityGameManager.QuickMatch();
            if (Mode.IsPlayerInversed == inversed)
            {
                scene.Run("wait 0.6");
                return;
            }
            Quit();
        }
    }

    void Quit()
    {
        GameObjectPool.Instance.EntityGameManager.QuitMatch();
    }

    /// <summary>
    /// One round in the order of a match that is not inversed: the player's kick, then the keeper's.
    /// </summary>
    void Play(string kick, string opponentKick, params string[] curls)
    {
        Assert.Same(AimState.Instance, State);
        Turn(kick, opponentKick, curls);
        Turn(kick, opponentKick);
    }

    /// <summary>
    /// The player's kick at medium power to a spot (with taps in flight), or the opponent's to its
    /// spot while the player dives to the bottom right.
    /// </summary>
    void Turn(string kick, string opponentKick, params string[] curls)
    {
        if (State == GKState.Instance)
        {
            AimArrow arrow = GameObjectPool.Instance.Arrow;
            string[] at = opponentKick.Split(' ');
            arrow.Rotate(0f, new Vector3(float.Parse(at[0]), float.Parse(at[1]), 0f));
            Mode.CurrentKick = new Kick { Direction = arrow.transform.forward, Force = 0.5f, HitOnBall = arrow.transform.position };
            scene.Run("tap 444 229", "wait 4.5");
            return;
        }
        scene.Run("tap " + kick, "wait 0.6");
        Mode.CurrentJump = new Jump { Position = new Vector3(6f, 0.61f, 19.9f), AnimationName = "jump_bottom_right" };
        scene.Run("wait 0.32", "tap 400 240", "wait 0.6");
        foreach (string curl in curls)
        {
            scene.Run("tap " + curl);
        }
        scene.Run("wait 4");
    }

    void Record(GoalArea area, int bonus, Vector3 at, Teams team, int[] score, int[] curve, int[] sequence, int[] spot)
    {
        if (team == Teams.TeamA)
        {
            goals.Add(new[] { (int)area, bonus, score[0], curve[0], sequence[0] });
        }
    }
}
