// Stands in for EZGUI's UIManager and POINTER_INFO: the input poll that feeds non-UI taps.
using UnityEngine;

public delegate void PointerInfoDelegate(POINTER_INFO ptr);

/// <summary>
/// What the pointer did this frame.
/// </summary>
public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        TAP
    }

    public INPUT_EVENT evt;
}

/// <summary>
/// Polls the engine's input each frame. Controls are pressed by name here, so every tap hits no
/// UI and goes to the non-UI hit delegates, unless blockInput is set.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance { get; private set; }

    public bool blockInput;

    private PointerInfoDelegate _nonUIHitDelegates;

    private void Awake()
    {
        instance = this;
    }

    public void AddNonUIHitDelegate(PointerInfoDelegate del)
    {
        _nonUIHitDelegates += del;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && !blockInput && _nonUIHitDelegates != null)
        {
            _nonUIHitDelegates(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
        }
    }
}
