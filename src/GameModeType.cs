/// <summary>
/// *Game mode types
/// </summary>
public enum GameModeType
{
	/// <summary>
	/// Cup game mode
	/// </summary>
	Cup,
	/// <summary>
	/// Ranked Match game mode
	/// </summary>
	RankedMatch,
	/// <summary>
	/// Quick Match game mode
	/// </summary>
	QuickMatch,
	/// <summary>
	/// Practice game mode
	/// </summary>
	PracticeMode,
}
