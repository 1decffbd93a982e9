/// <summary>
/// Goal color fx types
/// </summary>
public enum GoalColorFX{
	/// <summary>
	/// Green is 0, so it is the value of any unassigned field of this type.
	/// </summary>
	Green,
	Red,
	Blue,
}
