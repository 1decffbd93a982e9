/*
 * Runs a three-kick practice session against the first opponent given, with the turn always on
 * TeamA. Points come from GoalAreaScoreDetector events rather than ScoreGoal. Only the first area
 * reported in a kick counts, and the total is reported as TeamA's goals with TeamB at 0. OnPlayEnd
 * returns play to the pre-match state until the third kick, and Reset removes the area handler
 * that Start adds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RalviDex.Utils;
using RalviDex.FiniteStateMachine;

public class PracticeMode : IGameMode {

	int score;
	/// <summary>
	/// Counts the kick in progress: starting at 1, OnPlayEnd continues after kicks 1 and 2 and ends
	/// the mode after kick 3.
	/// </summary>
	int numKicks = 1;
	bool HasScored = false;
	
	public override void Start (IList<Opponent> opponents)
	{
		CurrentOpponent = opponents[0];

		KickPointsManager.Instance.SetKickPoint(GameObjectPool.Instance.AimCamera.gameObject,
		                                        GameObjectPool.Instance.KickCamera.gameObject,
		                                        GameObjectPool.Instance.CameraWatchKick.gameObject,
		                                        GameObjectPool.Instance.Arrow.gameObject,
		                                        GameObjectPool.Instance.SoccerBall.gameObject,
		                                        GameObjectPool.Instance.PlayersBarrier.gameObject, false);

		GoalAreaScoreDetector.onGoalScoredAreaType += HandleGoalAreaScoreDetectoronGoalScoredAreaType;

		FrozenHelper.EnableGO(GameObjectPool.Instance.CameraScoreDefault.gameObject, true);
		FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndCupMatch, false);
		FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndRankedMatch, false);
	}

	void HandleGoalAreaScoreDetectoronGoalScoredAreaType (GoalArea type, Vector3 colliderPos)
	{
		// HasScored stops later area hits in the same kick from adding points; OnPlayEnd and Reset
		// clear it.
		if(!HasScored)
		{
			HasScored = true;
			Debug.Log("Goal on: "+ type);
			// Top corners give 100, bottom right 10 and the other listed areas 25; an unlisted
			// area adds nothing but still marks the kick as scored.
			switch(type)
			{
			case GoalArea.Bottom_Left:
				score += 25;
				break;
			case GoalArea.Bottom_Middle:
				score += 25;
				break;
			case GoalArea.Bottom_Right:
				score += 10;
				break;
			case GoalArea.TopCorner_Left:
				score += 100;
				break;
			case GoalArea.TopCorner_Right:
				score += 100;
				break;
			case GoalArea.Top_Middle:
				score += 25;
				break;
			}
		}
	}
	
	//1º a 3º chute
	public override bool OnPlayEnd()
	{
		if(numKicks < 3)
		{
			numKicks++;
			GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(PreMatchState.Instance);

			KickPointsManager.Instance.SetKickPoint(false);

			HasScored = false;
			return false;
		}
		else
		{
			Debug.Log("End Mode");
			return true;
		}
	}
	
	/// <summary>
	/// The passed bonus is ignored; points come only from the goal-area handler.
	/// </summary>
	public override void ScoreGoal(int bonus)
	{
		Debug.Log("GOOLL");
	}

	public override void OnMatchEnd()
	{
		FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndCupMatch, false);
		FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndRankedMatch, false);
	}
	
	public override void Reset ()
	{
		score = 0;
		numKicks = 1;

		Multiplier_Curve[0] = 1;
		Multiplier_Curve[1] = 1;
		
		// Here the sequence and spot arrays reset to 1, whereas Cup resets them to 0.
		Multiplier_GoalSequence[0] = 1;
		Multiplier_GoalSequence[1] = 1;
		
		Bonus_GoalSpot[0] = 1;
		Bonus_GoalSpot[1] = 1;

		HasScored = false;

		GoalAreaScoreDetector.onGoalScoredAreaType -= HandleGoalAreaScoreDetectoronGoalScoredAreaType;
	}

	public override void Quit()
	{
		Reset();
		GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(MenuState.Instance);
		MatchManager.Instance.Reset(); //FixFor: Bug when quit in first time
	}
	
	public override int[] GetCurrentGoals()
	{
		int[] res = new int[]{score, 0};
		return res;
	}
	
	public override Teams GetCurrentTurn ()
	{
		return Teams.TeamA;
	}
}
