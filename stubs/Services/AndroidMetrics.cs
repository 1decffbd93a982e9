// Stands in for the AndroidMetrics plugin (Android's DisplayMetrics): the figures come from Screen.
using UnityEngine;

/// <summary>
/// The display's figures. Density is dpi / 160, as on Android; text is not scaled beyond it.
/// </summary>
public class AndroidMetrics
{
    public static float Density { get { return Screen.dpi / 160f; } }
    public static int DensityDPI { get { return Mathf.RoundToInt(Screen.dpi); } }
    public static float ScaledDensity { get { return Density; } }
    public static int HeightPixels { get { return Screen.height; } }
    public static int WidthPixels { get { return Screen.width; } }
    public static float XDPI { get { return Screen.dpi; } }
    public static float YDPI { get { return Screen.dpi; } }
}
