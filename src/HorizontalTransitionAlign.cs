/*
 * Applies the same half-gap x offset as HorizontalAlign to the object's position and to both
 * vectors of every animation parameter in the sibling UIPanel's transitions, so the transitions
 * run between the shifted positions.
 */
using UnityEngine;

[AddComponentMenu("RalviDex/Sprites/HorizontalTransitionAlign")]
public class HorizontalTransitionAlign : MonoBehaviour {
    public HorizontalAlignType _horizontalAlignType;

    private void Start() {
        var panel = gameObject.GetComponent<UIPanel>();
        // This runs once at Start; running it again would shift the stored vectors a second time.
        foreach(var transition in panel.Transitions.list) {
            foreach(var param in transition.animParams) {
                param.vec = GetAdjusted(param.vec);
                param.vec2 = GetAdjusted(param.vec2);
            }
        }
        transform.position = GetAdjusted(transform.position);
    }

    private Vector3 GetAdjusted(Vector3 v) {
        var x = v.x;
        switch(_horizontalAlignType) {
            case HorizontalAlignType.Left:
                x += (ScreenSize.Instance.WorkingWidth - ScreenSize.Instance.Width) / 2.0f;
                break;
            case HorizontalAlignType.Right:
                x -= (ScreenSize.Instance.WorkingWidth - ScreenSize.Instance.Width) / 2.0f;
                break;
        }
        return new Vector3(x, v.y, v.z);
    }
}
