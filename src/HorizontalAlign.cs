/*
 * Moves this object once at Start by half of WorkingWidth minus Width from ScreenSize.Instance,
 * adding it to x for Left and subtracting it for Right; any other type keeps x.
 */
using UnityEngine;

[AddComponentMenu("RalviDex/Sprites/HorizontalAlign")]
public class HorizontalAlign : MonoBehaviour {
    public HorizontalAlignType _horizontalAlignType;

    private void Start() {
        var x = transform.position.x;
        switch(_horizontalAlignType) {
            case HorizontalAlignType.Left:
                // For example, a WorkingWidth of 1000 and a Width of 800 move x by +100.
                x += (ScreenSize.Instance.WorkingWidth - ScreenSize.Instance.Width) / 2.0f;
                break;
            case HorizontalAlignType.Right:
                x -= (ScreenSize.Instance.WorkingWidth - ScreenSize.Instance.Width) / 2.0f;
                break;
        }
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }
}
