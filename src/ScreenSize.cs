using UnityEngine;

/// <summary>
/// The UI is laid out for 720 x 480 (3:2) and scaled to the screen's height, so a wider screen, such
/// as the 800 x 480 one, shows more UI units across than the layout uses.
/// </summary>
public class ScreenSize
{
    private const float DesignWidth = 720f;
    private const float DesignHeight = 480f;

    private static readonly ScreenSize _instance = new ScreenSize();

    private ScreenSize()
    {
    }

    public static ScreenSize Instance
    {
        get
        {
            return _instance;
        }
    }

    public float Width
    {
        get
        {
            return DesignWidth;
        }
    }

    /// <summary>
    /// The screen's width in UI units, e.g. 1000 for a 1000 x 480 screen or 1200 for 1600 x 640.
    /// </summary>
    public float WorkingWidth
    {
        get
        {
            return Screen.width * DesignHeight / Screen.height;
        }
    }
}
