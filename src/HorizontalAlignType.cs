/// <summary>
/// Horizontal align types
/// </summary>
public enum HorizontalAlignType
{
	/// <summary>
	/// Left is 0, so it is the default value of any unassigned field of this type.
	/// </summary>
	Left,
	Right,
}
