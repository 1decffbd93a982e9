///<summary>
/// *Game types for RalviDex's game price model. It's being used everywhere in the market build
///</summary>
public enum GamePriceType
{
	/// <summary>
	/// Free version for market build, trial version for others.
	/// </summary>
	Free,
	/// <summary>
	/// Deluxe version, the game is not market build in this version.
	/// </summary>
	Deluxe,
}
