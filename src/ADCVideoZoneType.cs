/// <summary>
/// Video zone kinds with explicit numeric values: None is 0, Interstitial 1, V4VC 2.
/// </summary>
public enum ADCVideoZoneType{
	None = 0,
	Interstitial = 1,
	V4VC = 2
}
