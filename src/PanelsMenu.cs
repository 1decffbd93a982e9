/// <summary>
/// Menu panel types
/// </summary>
public enum PanelsMenu
{
	/// <summary>
	/// MainMenu is 0, so it is the value of any unassigned field of this type.
	/// </summary>
	MainMenu,
	ModeSelection,
	OnlineModeSelection,
	Ranking,
	Profile,
	Credits,
}
