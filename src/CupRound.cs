/// <summary>
/// *Cup round types
/// </summary>
public enum CupRound
{
	/// <summary>
	/// Round of 8
	/// </summary>
	RoundOf8,
	/// <summary>
	/// Quarter Final
	/// </summary>
	QuarterFinal,
	/// <summary>
	/// Semi Final
	/// </summary>
	SemiFinal,
	/// <summary>
	/// Final
	/// </summary>
	Final,
}
