/// <summary>
/// Goal area types
/// </summary>
public enum GoalArea{
	/// <summary>
	/// Values follow declaration order (0 to 5), so reordering changes every stored or compared
	/// integer.
	/// </summary>
	TopCorner_Left,
	TopCorner_Right,
	Top_Middle,
	Bottom_Left,
	Bottom_Right,
	Bottom_Middle
}
