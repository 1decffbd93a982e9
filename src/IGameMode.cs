/*
 * Abstract base for a game mode: it keeps state shared across a match, namely draw and inversion
 * flags, the current opponent, kick and jump, and two-entry multiplier and bonus arrays.
 * Subclasses supply the match lifecycle and the turn and goal queries. CurrentOpponent must be set
 * before AssignKick or AssignJump is called.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class IGameMode {
	public bool IsDraw { get; set; }
	public bool IsPlayerInversed { get; set; }
	public Kick CurrentKick { get; set; }
	public Jump CurrentJump { get; set; }
	public Opponent CurrentOpponent { get; set; }

	public int[] Multiplier_Curve { get; set; }
	public int[] Multiplier_GoalSequence { get; set; }
	public int[] Bonus_GoalSpot { get; set; }

	public IGameMode(){
		Debug.Log ("Constructor IGameMode");

		Multiplier_Curve = new int[2];
		// The goal-sequence multipliers start at one per entry, while the curve multipliers and
		// spot bonuses start at zero.
		Multiplier_GoalSequence = new int[]{1,1};
		Bonus_GoalSpot = new int[2];
	}

	public abstract void Start(IList<Opponent> opponents);
	public abstract bool OnPlayEnd();
	public abstract void ScoreGoal(int bonus);
	public abstract void OnMatchEnd ();
	public abstract void Reset ();
	public abstract void Quit();
	public abstract int[] GetCurrentGoals ();
	public abstract Teams GetCurrentTurn();

	public void AssignKick(int id)
	{
		var tmp = CurrentOpponent.GetKick (id);
		// When the opponent returns null, the previous kick is kept.
		if (tmp != null) {
			CurrentKick = tmp;
		}
	}

	public void AssignJump()
	{
		var tmp = CurrentOpponent.GetJump ();
		if (tmp != null) {
			CurrentJump = tmp;
		}
	}

}
