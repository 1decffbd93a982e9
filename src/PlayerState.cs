/// <summary>
/// Player's current state.
/// </summary>
public enum PlayerState
{
	/// <summary>
	/// Goalkeeper (not player's turn).
	/// </summary>
	Kick,
	/// <summary>
	/// Player (player's turn).
	/// </summary>
	Defense
}
