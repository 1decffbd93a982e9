/// <summary>
/// Identifies one of two sides, with TeamA as 0 and TeamB as 1.
/// </summary>
public enum Teams
{
	TeamA,
	TeamB,
}
