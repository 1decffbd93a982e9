/*
 * Names message kinds for goalkeeper states, quitting the game, starting a tournament, and mouse
 * button input.
 */
using UnityEngine;

public enum Messages
{
	GK_Idle,
	GK_Jumping,
	GK_Falling,
	QuitGame,
	StartTournament,
	MouseButtonDown,
	MouseButtonUp,
}
