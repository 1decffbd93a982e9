/*
 * Drives a two-player match HUD from static MatchManager and SoccerBall events, covering names,
 * flags, levels, turn icons, curl bars, multipliers and scores. Start subscribes to the events and
 * blanks the multiplier labels. Match start, match end and each score update put fields back to
 * "-" or zero. A goal starts a coroutine that flies the bonus text from the goal's position to the
 * kicking side's goal-spot label, then reveals each multiplier and the total half a second apart,
 * each with a short scale pulse. Index 0 of every per-team array feeds the _01 widgets (TeamA) and
 * index 1 feeds the _02 widgets.
 */
using UnityEngine;
using System.Collections;

public class ScoreView_Default : MonoBehaviour 
{
    public SpriteText text_Name_01;
    public SpriteText text_Name_02;

    public CountryFlag flag_01;
    public CountryFlag flag_02;

    public SpriteText level_01;
    public SpriteText level_02;

    public SpriteText multiplier_Curve_01;
    public SpriteText multiplier_Curve_02;

    public UIProgressBar bar_curling_01;
    public UIProgressBar bar_curling_02;

    public SpriteText multiplier_GoalSequence_01;
    public SpriteText multiplier_GoalSequence_02;

    public SpriteText multiplier_GoalSpot_01;
    public SpriteText multiplier_GoalSpot_02;

    public SpriteText score_01;
    public SpriteText score_02;

    public ScoreBoard ScoreBoard_Player01;

    public SpriteText text_Bonus;

    public PackedSprite ps_LevelBar_01;
    public PackedSprite ps_LevelBar_02;

    public TurnIcon turnIcon_01;
    public TurnIcon turnIcon_02;

    /// <summary>
    /// Whole-number baseline subtracted from the reported curve, so the curl bar shows only
    /// progress within the current unit. It steps up by one each time the bar overflows and goes
    /// back to 0 on every score update.
    /// </summary>
    private int curveAux;
    private bool HasScored;
    private int TurnTimes; //counts 2 turns per match

    private void Start()
    {
        // These static events are unsubscribed in OnDestroy, so a destroyed view is not kept by
        // them.
        MatchManager.onStartMatch += HandleonStartMatch;
        MatchManager.onUpdateScore += HandleMatchManageronUpdateScore;
        SoccerBall.OnBallCurling += HandleOnBallCurling;
        MatchManager.onGoalScored += HandleonGoalScored;
        MatchManager.onEndOfMatch += HandleonEndOfMatch;
        SoccerBall.onBallKicked += HandleonBallKicked;

        // Make sure the Label shows the original frame.
        // It won't get update until the first match start
        ScoreBoard_Player01.Reset();
        bar_curling_01.Value = 0;
        bar_curling_02.Value = 0;

        this.multiplier_Curve_01.Text = "-";
        this.multiplier_Curve_02.Text = "-";

        this.multiplier_GoalSpot_01.Text = "-";
        this.multiplier_GoalSpot_02.Text = "-";

        this.multiplier_GoalSequence_01.Text = "-";
        this.multiplier_GoalSequence_02.Text = "-";
    }

    private void OnDestroy()
    {
        MatchManager.onStartMatch -= HandleonStartMatch;
        MatchManager.onUpdateScore -= HandleMatchManageronUpdateScore;
        SoccerBall.OnBallCurling -= HandleOnBallCurling;
        MatchManager.onGoalScored -= HandleonGoalScored;
        MatchManager.onEndOfMatch -= HandleonEndOfMatch;
        SoccerBall.onBallKicked -= HandleonBallKicked;
    }

    /// <summary>
    /// Only kicks made during TeamA's turn reach ScoreBoard_Player01; kicks on any other turn leave
    /// the board unchanged.
    /// </summary>
    void HandleonBallKicked()
    {
        if (MatchManager.Instance.CurrentGameMode.GetCurrentTurn() == Teams.TeamA)
        {
            //add point
            this.ScoreBoard_Player01.RegisterScore(true);
        }
    }

    /// <summary>
    /// Restores the same blank state that OnStartMatch sets, but names, flags, levels and turn
    /// icons keep their last values.
    /// </summary>
    void HandleonEndOfMatch()
    {
        this.score_01.Text = "0";
        this.score_02.Text = "0";

        this.ScoreBoard_Player01.Reset();
        bar_curling_01.Value = 0;
        bar_curling_02.Value = 0;

        this.multiplier_Curve_01.Text = "-";
        this.multiplier_Curve_02.Text = "-";

        this.multiplier_GoalSpot_01.Text = "-";
        this.multiplier_GoalSpot_02.Text = "-";

        this.multiplier_GoalSequence_01.Text = "-";
        this.multiplier_GoalSequence_02.Text = "-";

        TurnTimes = 0;
    }

    /// <summary>
    /// The colour depends on the goal area. Areas not listed keep Color.clear, whose alpha is 0, so
    /// the bonus text would be transparent. Bottom_Middle uses a light blue of 94, 208 and 255 out
    /// of 255.
    /// </summary>
    void HandleonGoalScored(GoalArea areaType, int bonus, Vector3 colliderPos, Teams team, int[] score, int[] curve, int[] goalsequence, int[] goalspot)
    {
        //Time to trigger hud animation effect.....
        Color color = Color.clear;

        switch (areaType)
        {
            case GoalArea.Top_Middle:
            case GoalArea.Bottom_Left:
            case GoalArea.Bottom_Right:
                color = Color.green;
                break;

            case GoalArea.TopCorner_Left:
            case GoalArea.TopCorner_Right:
                color = Color.red;
                break;

            case GoalArea.Bottom_Middle:
                color = new Color(94f / 255f, 208f / 255f, 1f);
                break;
        }

        this.text_Bonus.Text = bonus.ToString();
        // The scoring team chooses which side's labels animate, and 0.5 s is the flight time.
        StartCoroutine(StartHUDAnimation(color, team, colliderPos, 0.5f, curve, goalsequence, goalspot, score));
    }

    /// <summary>
    /// With timeToMove 0.5 the timeline runs as follows: the text appears at 0 s, starts moving at
    /// 0.1 s, and lands and hides at 0.6 s, when the goal-spot label updates. Curve follows at 1.1
    /// s, goal sequence at 1.6 s and the total at 2.1 s. Each array needs at least two entries,
    /// because TeamA reads index 0 and any other team reads index 1.
    /// </summary>
    private IEnumerator StartHUDAnimation(Color textColor, Teams currentTurn, Vector3 posOnWorld, float timeToMove, int[] curve, int[] goalSequence, int[] goalSpot, int[] score)
    {
        Debug.Log("Showing Bonus on 2D space Screen");
        Vector3 txtScoreScreenPos = GameObjectPool.Instance.CameraHUD.WorldToScreenPoint(posOnWorld);


        text_Bonus.transform.position = GameObjectPool.Instance.CameraHUD.ScreenToWorldPoint(txtScoreScreenPos);
        text_Bonus.gameObject.SetActive(true);
        text_Bonus.SetColor(textColor);

        yield return new WaitForSeconds(0.1f);

        Debug.Log("Moving...");

        if (currentTurn == Teams.TeamA)
            LeanTween.move(text_Bonus.gameObject, multiplier_GoalSpot_01.transform.position, timeToMove).setEase(LeanTweenType.easeOutSine);
        else
            LeanTween.move(text_Bonus.gameObject, multiplier_GoalSpot_02.transform.position, timeToMove).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(timeToMove);

        Debug.Log("Showing bonus on Score Board");
        // Moving the text to x = -100 and deactivating it keeps it out of sight until the next
        // goal places it again.
        this.text_Bonus.transform.position = new Vector3(-100, 0, 0);
        this.text_Bonus.gameObject.SetActive(false);

        if (currentTurn == Teams.TeamA)
        {
            this.multiplier_GoalSpot_01.Text = "x " + goalSpot[0].ToString();
            StartCoroutine(ScaleEffect(this.multiplier_GoalSpot_01.gameObject, 0.2f));
        }
        else
        {
            this.multiplier_GoalSpot_02.Text = "x " + goalSpot[1].ToString();
            StartCoroutine(ScaleEffect(this.multiplier_GoalSpot_02.gameObject, 0.2f));
        }

        Debug.Log("Displaying Curve Multiplier");
        yield return new WaitForSeconds(0.5f);

        if (currentTurn == Teams.TeamA)
        {
            this.multiplier_Curve_01.Text = "x " + curve[0].ToString();
            StartCoroutine(ScaleEffect(this.multiplier_Curve_01.gameObject, 0.2f));
        }
        else 
        {
            this.multiplier_Curve_02.Text = "x " + curve[1].ToString();
            StartCoroutine(ScaleEffect(this.multiplier_Curve_02.gameObject, 0.2f));
        }

        Debug.Log("Displaying Goal Sequence");
        yield return new WaitForSeconds(0.5f);

        if (currentTurn == Teams.TeamA)
        {
            this.multiplier_GoalSequence_01.Text = "x " + goalSequence[0].ToString();
            StartCoroutine(ScaleEffect(this.multiplier_GoalSequence_01.gameObject, 0.2f));
        }
        else
        {
            this.multiplier_GoalSequence_02.Text = "x " + goalSequence[1].ToString();
            StartCoroutine(ScaleEffect(this.multiplier_GoalSequence_02.gameObject, 0.2f));
        }

        Debug.Log("Displaying Total Score");
        yield return new WaitForSeconds(0.5f);

        Debug.Log("ShowTotalScore");
        if (currentTurn == Teams.TeamA)
        {
            this.score_01.Text = score[0].ToString();
            StartCoroutine(ScaleEffect(this.score_01.gameObject, 0.2f));
        }
        else
        {
            this.score_02.Text = score[1].ToString();
            StartCoroutine(ScaleEffect(this.score_02.gameObject, 0.2f));
        }
    }

    /// <summary>
    /// Grows the object to 1.3 in x and y over time, then shrinks it back to 1 over the same time,
    /// so a pulse with time 0.2 lasts 0.4 s. Z stays at 1.
    /// </summary>
    private IEnumerator ScaleEffect(GameObject obj, float time)
    {
        LeanTween.scale(obj, new Vector3(1.3f, 1.3f, 1), time).setEase(LeanTweenType.easeInOutCirc);
        yield return new WaitForSeconds(time);

        LeanTween.scale(obj, new Vector3(1, 1, 1), time).setEase(LeanTweenType.easeInOutCirc);
    }

    /// <summary>
    /// The bar shows |curveAux - curve| and never goes above 1. For example, with curveAux 0 and
    /// curve 0.6 the bar reads 0.6. A curve of 1.4 overflows, so the bar drops to 0 and curveAux
    /// becomes 1; a following curve of 1.5 then reads 0.5. Each overflow raises curveAux by only
    /// one, so a large jump takes several events to catch up.
    /// </summary>
    void HandleOnBallCurling(float curve)
    {
        float curvePercentage = Mathf.Abs(curveAux - curve);

        if (MatchManager.Instance.CurrentGameMode.GetCurrentTurn() == Teams.TeamA)
        {
            //check to see if is above or below 1, and update the progress bar
            if (curvePercentage <= 1)
            {
                this.bar_curling_01.Value = curvePercentage;
            }
            else
            {
                this.bar_curling_01.Value = 0;
                curveAux++;
            }

            // Unlike the goal animation, this label shows the raw multiplier with no "x " prefix.
            this.multiplier_Curve_01.Text = MatchManager.Instance.CurrentGameMode.Multiplier_Curve[0].ToString();
        }
        else
        {
            if (curvePercentage <= 1)
            {
                this.bar_curling_02.Value = curvePercentage;
            }
            else
            {
                this.bar_curling_02.Value = 0;
                curveAux++;
            }
            this.multiplier_Curve_02.Text = MatchManager.Instance.CurrentGameMode.Multiplier_Curve[1].ToString();
        }
    }

    /// <summary>
    /// Passes straight to the public OnStartMatch so that the same setup can also be called
    /// directly.
    /// </summary>
    void HandleonStartMatch()
    {
        OnStartMatch();
    }

    /// <summary>
    /// Practice mode leaves the whole HUD untouched. In every other mode it fills in both players'
    /// details, resets every score widget and shows whose turn it is.
    /// </summary>
    public void OnStartMatch()
    {
        if (MatchManager.Instance.CurrentGameModeType != GameModeType.PracticeMode)
        {
            text_Name_01.Text = RalviDex.Utils.FrozenHelper.TruncName(PlayerManager.Instance.LocalPlayer.PlayerName, 13);
            text_Name_02.Text = RalviDex.Utils.FrozenHelper.TruncName(MatchManager.Instance.CurrentGameMode.CurrentOpponent.Name, 13);

            flag_01.SetFlag(PlayerManager.Instance.LocalPlayer.Flag);
            flag_02.SetFlag(MatchManager.Instance.CurrentGameMode.CurrentOpponent.Country);

            level_01.Text = Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level).ToString();
            level_02.Text = Mathf.Floor(MatchManager.Instance.CurrentGameMode.CurrentOpponent.Level).ToString();

            // The fractional part of the level picks a bar frame from 0 to 15. For example, level
            // 4.45 gives 0.45 * 15 / 0.9 = 7.5, which floors to frame 7. Any fraction of 0.9 or
            // more reaches the cap of 15.
            int p1Level = (int)Mathf.Min(15, Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level % 1 * 15 / 0.9f));
            int p2Level = (int)Mathf.Min(15, Mathf.Floor(MatchManager.Instance.CurrentGameMode.CurrentOpponent.Level % 1 * 15 / 0.9f));
            ps_LevelBar_01.PlayAnim(p1Level);
            ps_LevelBar_02.PlayAnim(p2Level);


            score_01.Text = "0";
            score_02.Text = "0";

            ScoreBoard_Player01.Reset();
            bar_curling_01.Value = 0;
            bar_curling_02.Value = 0;

            multiplier_Curve_01.Text = "-";
            multiplier_Curve_02.Text = "-";

            multiplier_GoalSpot_01.Text = "-";
            multiplier_GoalSpot_02.Text = "-";

            multiplier_GoalSequence_01.Text = "-";
            multiplier_GoalSequence_02.Text = "-";

            TurnTimes = 0;
            SetTurnIcon(MatchManager.Instance.CurrentGameMode.GetCurrentTurn());
        }
    }

    /// <summary>
    /// The team passed in is about to kick, as SetTurnIcon shows. Its opponent's curl bar and
    /// multiplier labels are cleared, while its own labels are left as they are.
    /// </summary>
    void HandleMatchManageronUpdateScore(Teams currentTeam)
    {
        // TurnTimes alternates between 0 and 1 and wraps back to 0 on every second update.
        TurnTimes++; // each player have 2 turns tho, just to catch some edge cases
        if (TurnTimes >= 2)
        {
            TurnTimes = 0;
        }

        SetTurnIcon(currentTeam);

        HasScored = false;
        if (currentTeam == Teams.TeamA)
        {
            this.bar_curling_02.Value = 0.0f;
            this.multiplier_GoalSequence_02.Text = "-";
            this.multiplier_Curve_02.Text = "-";
            this.multiplier_GoalSpot_02.Text = "-";
        }
        else if (currentTeam == Teams.TeamB)
        {
            bar_curling_01.Value = 0.0f;
            this.multiplier_GoalSequence_01.Text = "-";
            multiplier_Curve_01.Text = "-";
            this.multiplier_GoalSpot_01.Text = "-";
        }

        // Resetting the baseline lets the next kick's curl bar start from zero.
        this.curveAux = 0;

        // The draw flag is cleared here after the board resets, so one draw triggers one reset.
        if (MatchManager.Instance.CurrentGameMode.IsDraw)
        {
            ScoreBoard_Player01.Reset();
            MatchManager.Instance.CurrentGameMode.IsDraw = false;
        }
    }

    /// <summary>
    /// Any Teams value other than TeamA or TeamB leaves both icons as they were.
    /// </summary>
    void SetTurnIcon(Teams currentTeam)
    {
        if (currentTeam == Teams.TeamA)
        {
            turnIcon_01.SetTurn(PlayerState.Kick);
            turnIcon_02.SetTurn(PlayerState.Defense);
        }
        else if (currentTeam == Teams.TeamB)
        {
            turnIcon_01.SetTurn(PlayerState.Defense);
            turnIcon_02.SetTurn(PlayerState.Kick);
        }
    }
}
