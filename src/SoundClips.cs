/*
 * Names sound clips for music, ball bounces, kicks, server replies, goals and match or cup
 * results.
 */
using UnityEngine;

public enum SoundClips
{
	/// <summary>
	/// Values count from zero in declared order, so reordering members changes their numbers.
	/// </summary>
	sfx_ThemeTrack,
	sfx_ServerTrack,
	sfx_BallBounceOnGrass,
	sfx_BallBounceOnBar,
	sfx_StadiumEnvironment,
	sfx_Kick,
	sfx_ServerError,
	sfx_ServerResponseOK,
	sfx_GoalScored,
	sfx_GoalMissed,
	sfx_AimClick,
	sfx_GKDefenseWin,
	sfx_PopupOnShow,
	sfx_ClickOnBall,
	sfx_CupWin,
	sfx_CupLose,
	sfx_MatchWin,
	sfx_MatchLose,
}
