/*
 * Runs a quick match as a game mode. Start picks a random opponent, sets up the kick points and
 * cameras, zeroes the scoring tables, hooks the curling and fade handlers and chooses who acts
 * first. After each play, OnPlayEnd clears the per-play multipliers, calls SwitchTurn and either
 * moves the state machine to the next turn's state or marks the match over. The fade handler then
 * turns that mark into the end screen. Quit calls Reset, which unhooks both handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using RalviDex.Utils;

public class QuickMatch : IGameMode
{
    /// <summary>
    /// Counts the rounds still to play; IsEndOfMatch puts it back to 3 when it reaches 0 with the
    /// scores level.
    /// </summary>
    int KicksToGo = 3;
    int ScoreTeamA = 0;
    int ScoreTeamB = 0;
    int multiplier = 1;
    int KickNumber = 0;
    int Goals = 0;
    bool PreviousGoal = false;
    Teams CurrentTurn;
    bool win = false;
    bool HasScored = false;
    bool EndOfMatch = false;
    int curveAux = 0;

    public override void Start(IList<Opponent> opponents)
    {
        // Random.Range with int bounds excludes the upper bound, so the index fits a non-empty
        // list; an empty list fails at the indexer.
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

        // These are static events; Reset takes the handlers off again, so a match holds one of
        // each.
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
        // Range(0, 10) yields 0 to 9, so 6 to 9 (four values in ten) make the player inversed and
        // give TeamB the first turn.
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
        GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(EndMatchState.Instance);

        // win is true only when TeamA's score is strictly higher, unless Constants.AlwaysWin
        // forces it; the fade handler later passes it to the end screen.
        win = (ScoreTeamA > ScoreTeamB) ? true : false;

        if (Constants.AlwaysWin)
        {
            win = true;
        }
    }

    public override void Reset()
    {
        ScoreTeamA = 0;
        ScoreTeamB = 0;
        KickNumber = 0;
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
        GameObjectPool.Instance.EntityGameManager.CurrentPanel = PanelsMenu.ModeSelection;
        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_ModeSelection");
    }

    /// <summary>
    /// Returns true only when the match is over; otherwise it has already moved the state machine
    /// to the next turn's state and returns false.
    /// </summary>
    public override bool OnPlayEnd()
    {
        // Curve multipliers go back to 1 for both teams after every play, so a curve counts only
        // on the play where it happened.
        Multiplier_Curve[(int)Teams.TeamA] = 1;
        Multiplier_Curve[(int)Teams.TeamB] = 1;
        multiplier = 1;
        curveAux = 0;
        if (CurrentTurn == Teams.TeamA)
        {
            Bonus_GoalSpot[(int)Teams.TeamA] = 0;
            // A miss breaks the goal streak: the sequence multiplier returns to 0, so the next
            // goal starts again at 1.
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
            // The sequence goes from 0 to 1 on the first goal and doubles on each later goal while
            // the team keeps scoring: 1, 2, 4, 8.
            if (Multiplier_GoalSequence[(int)Teams.TeamA] == 0)
            {
                Multiplier_GoalSequence[(int)Teams.TeamA] = 1;
            }
            else
            {
                Multiplier_GoalSequence[(int)Teams.TeamA] *= 2;
            }
            Bonus_GoalSpot[(int)Teams.TeamA] = bonus;
            // Example: a curve multiplier of 2, a second goal in a row (sequence 2) and a spot
            // bonus of 3 add 2 × 2 × 3 = 12 points.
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
        // The handler stays subscribed for the whole match, so it checks EndOfMatch and acts only
        // after OnPlayEnd has marked the match over.
        if (EndOfMatch)
        {
            GameObjectPool.Instance.Screen_EndCupMatch.EnableGO(true);
            GameObjectPool.Instance.Screen_EndRankedMatch.EnableGO(false);
            GameObjectPool.Instance.View_EndCupMatch.PrintResult(win);
            GameObjectPool.Instance.View_EndCupMatch.SetupButtons(GameModeType.QuickMatch);
        }
    }

    bool IsEndOfMatch()
    {
        if (KicksToGo > 0)
        {
            return false;
        }

        // Level scores after the last round give another three rounds and set IsDraw; for example,
        // 6 to 6 with KicksToGo at 0 sets it back to 3 and play goes on.
        if (ScoreTeamA == ScoreTeamB)
        {
            KicksToGo = 3;
            IsDraw = true;
            return false;
        }

        return true;
    }

    /// <summary>
    /// TeamA's kick is recorded, then TeamB's jump. KicksToGo counts down after the second of the
    /// pair (TeamB, or TeamA when IsPlayerInversed), so one round is a kick plus a save.
    /// </summary>
    bool SwitchTurn()
    {
        if (CurrentTurn == Teams.TeamA)
        {
            // Every TeamA turn is recorded as a kick and every TeamB turn as a jump, whichever
            // side the player is on.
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
            }
            
            CurrentTurn = Teams.TeamA;
            KickNumber++;
            // Example without inversion: KicksToGo falls from 3 to 2, 1 and then 0 after the third
            // TeamB turn, and IsEndOfMatch then decides on the scores.
            if (!IsPlayerInversed && KicksToGo > 0)
            {
                KicksToGo--;
            }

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
        // Once a goal is in, later curl reports in the same play leave the multiplier unchanged.
        if (HasScored)
        {
            return;
        }

        // Each report adds at most one doubling. With curveAux at 0, a curve of 1.5 gives 1.5 > 1,
        // so multiplier becomes 2 and curveAux 1. A following 1.5 gives 0.5 and changes nothing;
        // 2.5 then gives 1.5, so multiplier becomes 4.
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
