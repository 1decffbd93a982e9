/*
 * Plays a goal effect at the collider position when the scored area belongs to this instance's
 * colour group. The handler is subscribed in Start after the Animator is fetched, and unsubscribed
 * in OnDestroy.
 */
using UnityEngine;

public class FX_ScoreGoal : MonoBehaviour 
{
	//Reference Animator
	Animator anim;

	public GoalColorFX colorFX;

	// Use this for initialization
	void Start () 
	{
		//Get Animator
		anim = GetComponent<Animator>();

		MatchManager.onGoalScored += HandleonGoalScored;
	}

	void OnDestroy()
	{
		MatchManager.onGoalScored -= HandleonGoalScored;
	}
		
	void HandleonGoalScored (GoalArea areaType, int bonus, Vector3 colliderPos, Teams team, int[] score, int[] curve, int[] goalsequence, int[] goalspot)
	{
		// Green covers bottom left, bottom right and top middle; red covers both top corners; blue
		// covers bottom middle.
		switch(colorFX)
		{
		case GoalColorFX.Green:
			if(areaType == GoalArea.Bottom_Left || areaType == GoalArea.Bottom_Right || areaType == GoalArea.Top_Middle)
			{
				transform.position = colliderPos;
				anim.Play("scoregoal");
			}
			break;
		case GoalColorFX.Red:
			if(areaType == GoalArea.TopCorner_Left || areaType == GoalArea.TopCorner_Right)
			{
				transform.position = colliderPos;
				anim.Play("scoregoal");
			}
			break;
		case GoalColorFX.Blue:
			if(areaType == GoalArea.Bottom_Middle)
			{
				transform.position = colliderPos;
				anim.Play("scoregoal");
			}
			break;
		}
	}
}
