/*
 * Runs a ranked match as a game mode. Start sets up the kick points, cameras, scoring tables,
 * event handlers and first turn. After each play, OnPlayEnd clears the per-play multipliers and
 * uses SwitchTurn to pick the next state or end the match, while ScoreGoal adds curve × streak ×
 * spot bonus to the team on turn. OnMatchEnd moves the result into the player's skilled and ranked
 * totals, saves, sends and posts them, and may queue a level-up popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using RalviDex.Utils;

public class RankedMatch : IGameMode
{
    /// <summary>
    /// Rounds left to play; reaching 0 with level scores sends it back to 3 in IsEndOfMatch.
    /// </summary>
    int KicksToGo = 3;
    int ScoreTeamA = 0;
    int ScoreTeamB = 0;
    int multiplier = 1;
    int Goals = 0;
    bool PreviousGoal = false;
    Teams CurrentTurn;
    bool win = false;
    bool HasScored = false;
    bool EndOfMatch = false;
    int curveAux = 0;

    public override void Start(IList<Opponent> opponents)
    {
        CurrentOpponent = opponents[UnityEngine.Random.Range(0, opponents.Count)];

        KickPointsManager.Instance.SetKickPoint(GameObjectPool.Instance.AimCamera.gameObject,
                                                GameObjectPool.Instance.KickCamera.gameObject,
                                                GameObjectPool.Instance.CameraWatchKick.gameObject,
                                                GameObjectPool.Instance.Arrow.gameObject,
                                                GameObjectPool.Instance.SoccerBall.gameObject,
                                                GameObjectPool.Instance.PlayersBarrier.gameObject);

        GameObjectPool.Instance.CameraScoreDefault.gameObject.EnableGO(true);
        GameObjectPool.Instance.Screen_EndCupMatch.EnableGO(false);
        GameObjectPool.Instance.Screen_EndRankedMatch.EnableGO(false);

        // Both handlers stay attached to static events until Reset removes them; a second Start
        // with no Reset in between would attach them twice, and each event would then run the
        // handler twice.
        SoccerBall.OnBallCurling += HandleOnBallCurling;
        SceneFadeInOut.onFadeClearEnd += HandleonFadeClearEnd;

        Multiplier_GoalSequence[(int)Teams.TeamA] = 0;
        Multiplier_GoalSequence[(int)Teams.TeamB] = 0;

        Multiplier_Curve[(int)Teams.TeamA] = 1;
        Multiplier_Curve[(int)Teams.TeamB] = 1;

        Bonus_GoalSpot[(int)Teams.TeamA] = 0;
        Bonus_GoalSpot[(int)Teams.TeamB] = 0;

        HasScored = false;
        curveAux = 0;
        multiplier = 1;

        IsPlayerInversed = false;
        // Range(0, 10) gives 0 to 9, so four values in ten (6 to 9) make the player inversed and
        // hand TeamB the first turn.
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            IsPlayerInversed = true;
            CurrentTurn = Teams.TeamB;
        }
        else
        {
            CurrentTurn = Teams.TeamA;
        }
	}

    public override void OnMatchEnd()
    {
        // The level is floored and held at a minimum of 1 before anything changes, so it can be
        // compared with the level after the match. For example, 2.7 gives 2 and 0.4 gives 1.
        var prevLevel = Mathf.Max(1, Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level));

        GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(EndMatchState.Instance);

        // A win needs TeamA strictly ahead, unless Constants.AlwaysWin forces it.
        win = (ScoreTeamA > ScoreTeamB) ? true : false;

        if (Constants.AlwaysWin)
        {
            win = true;
        }

        // ScoreTeamA goes to the skilled total whatever the result; the ranked total gains 15 on a
        // win and loses 10 otherwise.
        PlayerManager.Instance.AddSkilled(ScoreTeamA);
        if (win)
        {
            PlayerManager.Instance.AddRanked(15);            
        }
        else
        {
            PlayerManager.Instance.AddRanked(-10);            
        }

        PlayerManager.Instance.SavePlayer();
        PlayerManager.Instance.SendPlayer();

        // PrintResult and ReportScore read Ranked after AddRanked, so they show and post the
        // updated total, with the same +15 or −10 as the change.
        GameObjectPool.Instance.View_EndRankedMatch.PrintResult(win, win ? 15 : -10, PlayerManager.Instance.LocalPlayer.Ranked);
        SocialPlatform.Instance.ReportScore(PlayerManager.Instance.LocalPlayer.Ranked, Constants.LEADERBOARD_RANKEDMATCH_ID);

        // Example: a level of 2.7 before and 3.1 after gives 3 > 2 and queues the level-up popup;
        // a move from 2.1 to 2.9 does not.
        if (Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level) > prevLevel)
        {
            PopupScript.Instance.EnqueueShow(new PopupItem(
                Strings.Get(StringsKeys.Title_LevelUp),
                string.Format(Strings.Get(StringsKeys.Text_LevelUp), Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level)),
                StringsKeys.Button_Ok,
                () => { },
                () => { }));
        }
    }

    public override void Reset()
    {
        ScoreTeamA = 0;
        ScoreTeamB = 0;
        KicksToGo = 3;

        Multiplier_GoalSequence[(int)Teams.TeamA] = 0;
        Multiplier_GoalSequence[(int)Teams.TeamB] = 0;

        Multiplier_Curve[(int)Teams.TeamA] = 1;
        Multiplier_Curve[(int)Teams.TeamB] = 1;

        Bonus_GoalSpot[(int)Teams.TeamA] = 0;
        Bonus_GoalSpot[(int)Teams.TeamB] = 0;

        HasScored = false;
        curveAux = 0;
        multiplier = 1;
        IsDraw = false;
        EndOfMatch = false;

        IsPlayerInversed = false;

        SoccerBall.OnBallCurling -= HandleOnBallCurling;
        SceneFadeInOut.onFadeClearEnd -= HandleonFadeClearEnd;
	}

    public override void Quit()
    {
        Reset();
        GameObjectPool.Instance.AimCameraScript.Reset();
        GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(MenuState.Instance);
        GameObjectPool.Instance.EntityGameManager.CurrentPanel = PanelsMenu.OnlineModeSelection;
        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_OnlineModeSelection");
    }

    /// <summary>
    /// True only when the match has ended; otherwise the state machine has already been sent to the
    /// next turn's state and false comes back.
    /// </summary>
    public override bool OnPlayEnd()
    {
        Multiplier_Curve[(int)Teams.TeamA] = 1;
        Multiplier_Curve[(int)Teams.TeamB] = 1;
        multiplier = 1;
        curveAux = 0;
        if (CurrentTurn == Teams.TeamA)
        {
            Bonus_GoalSpot[(int)Teams.TeamA] = 0;
            // A play without a goal ends the streak, so the sequence multiplier drops to 0 and the
            // next goal counts from 1 again.
            if (!HasScored)
            {
                Multiplier_GoalSequence[(int)Teams.TeamA] = 0;
            }
        }
        else if (CurrentTurn == Teams.TeamB)
        {
            Bonus_GoalSpot[(int)Teams.TeamB] = 0;
            if (!HasScored)
            {
                Multiplier_GoalSequence[(int)Teams.TeamB] = 0;
            }
        }
        HasScored = false;

        if (SwitchTurn())
        {
            SetGameToState();

            return false;
        }

        EndOfMatch = true;
        return true;
    }

    public override void ScoreGoal(int bonus)
    {
        Debug.Log("GOL");
        HasScored = true;
        if (CurrentTurn == Teams.TeamA)
        {
            // The first goal lifts the sequence from 0 to 1; each further goal in a row doubles
            // it, giving 1, 2, 4, 8.
            if (Multiplier_GoalSequence[(int)Teams.TeamA] == 0)
            {
                Multiplier_GoalSequence[(int)Teams.TeamA] = 1;
            }
            else
            {
                Multiplier_GoalSequence[(int)Teams.TeamA] *= 2;
            }
            Bonus_GoalSpot[(int)Teams.TeamA] = bonus;
            // For example, curve 2, sequence 4 (third goal in a row) and spot bonus 1 add 2 × 4 ×
            // 1 = 8 points.
            ScoreTeamA += (Multiplier_Curve[(int)Teams.TeamA] * Multiplier_GoalSequence[(int)Teams.TeamA] * Bonus_GoalSpot[(int)Teams.TeamA]);
        
            Debug.Log(string.Format("Score Team A (Curve {0} x Sequence {1}) x Bonus {2} = {3}",
                      Multiplier_Curve[(int)Teams.TeamA],
                      Multiplier_GoalSequence[(int)Teams.TeamA],
                      Bonus_GoalSpot[(int)Teams.TeamA],
                      ScoreTeamA));
        }
        else if (CurrentTurn == Teams.TeamB)
        {
            if(Multiplier_GoalSequence[(int)Teams.TeamB] == 0)
            {
                Multiplier_GoalSequence[(int)Teams.TeamB] = 1;
            }
            else
            {
                Multiplier_GoalSequence[(int)Teams.TeamB] *= 2;
            }
            Bonus_GoalSpot[(int)Teams.TeamB] = bonus;
            ScoreTeamB += (Multiplier_Curve[(int)Teams.TeamB] * Multiplier_GoalSequence[(int)Teams.TeamB] * Bonus_GoalSpot[(int)Teams.TeamB]);
        }
    }

    public override int[] GetCurrentGoals()
    {
        int[] scores = {ScoreTeamA, ScoreTeamB};
        return scores;
    }

    public override Teams GetCurrentTurn()
    {
        return CurrentTurn;
    }

    void HandleonFadeClearEnd()
    {
        // The handler is attached for the whole match, so it acts only once OnPlayEnd has set
        // EndOfMatch; the ranked result was already passed to View_EndRankedMatch in OnMatchEnd.
        if (EndOfMatch)
        {
            GameObjectPool.Instance.Screen_EndCupMatch.EnableGO(false);
            GameObjectPool.Instance.Screen_EndRankedMatch.EnableGO(true);
        }
    }

    bool IsEndOfMatch()
    {
        if (KicksToGo > 0)
        {
            return false;
        }

        // A tie after the last round adds three more rounds and sets IsDraw; for example, 4 to 4
        // with KicksToGo at 0 resets it to 3 and the match continues.
        if (ScoreTeamA == ScoreTeamB)
        {
            KicksToGo = 3;
            IsDraw = true;
            return false;
        }

        return true;
    }

    bool SwitchTurn()
    {
        if (CurrentTurn == Teams.TeamA)
        {
            MovesRecorder.Instance.RegisterKick(CurrentKick);

            if (IsPlayerInversed)
            {
                KickPointsManager.Instance.SetKickPoint(false);
                if (KicksToGo > 0)
                {
                    KicksToGo--;
                }
            }
            else
            {
                KickPointsManager.Instance.SetKickPoint(true);                
            }
            
            CurrentTurn = Teams.TeamB;

            if (IsEndOfMatch())
            {
                return false;
            }

            return true;
        }
        else if (CurrentTurn == Teams.TeamB)
        {
            MovesRecorder.Instance.RegisterJump(CurrentJump);

            if (IsPlayerInversed)
            {
                KickPointsManager.Instance.SetKickPoint(true);                
            }
            else
            {
                KickPointsManager.Instance.SetKickPoint(false);
                // Without inversion a round ends on TeamB's turn: KicksToGo falls from 3 to 2, 1
                // and then 0, and IsEndOfMatch then decides on the scores.
                if (KicksToGo > 0)
                {
                    KicksToGo--;
                }
            }
            CurrentTurn = Teams.TeamA;

            if (IsEndOfMatch())
            {
                return false;
            }

            return true;
        }
        
        return true;
    }

    void SetGameToState()
    {
        switch (CurrentTurn)
        {
            case Teams.TeamA:
                GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(AimState.Instance);
                break;
            case Teams.TeamB:
                GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(GKState.Instance);
                break;
            default:
                break;
        }
    }

    void HandleOnBallCurling(float curve)
    {
        if (HasScored)
        {
            return;
        }

        // Each report doubles the multiplier at most once. Starting from curveAux 0, a curve of
        // 1.2 gives 1.2 > 1, so multiplier becomes 2 and curveAux 1; a next curve of 1.8 gives 0.8
        // and leaves both unchanged.
        var curveAbs = Mathf.Abs(curveAux - curve);
        if (curveAbs > 1)
        {
            multiplier *= 2;
            curveAux++;
        }

        if (CurrentTurn == Teams.TeamA)
        {
            Multiplier_Curve[(int)Teams.TeamA] = multiplier;
        }
        else if (CurrentTurn == Teams.TeamB)
        {
            Multiplier_Curve[(int)Teams.TeamB] = multiplier;
        }
    }
}
