/// <summary>
/// Game's medal types.
/// </summary>
public enum Medal
{
	/// <summary>
	/// None comes last (3), so Gold is 0 and is the default value.
	/// </summary>
	Gold,
	Silver,
	Bronze,
	None
}
