// Stands in for EZGUI's panels: UIPanelManager, UIPanel and their transitions.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Its child objects holding a UIPanel are its panels; one is in at a time.
/// </summary>
public class UIPanelManager : MonoBehaviour
{
    public UIPanel CurrentPanel { get; private set; }

    /// <summary>
    /// Brings in the panel named panelName and takes the others out. An unknown name changes
    /// nothing.
    /// </summary>
    public void BringIn(string panelName)
    {
        List<UIPanel> panels = new List<UIPanel>();
        foreach (Transform child in transform)
        {
            UIPanel panel = child.GetComponent<UIPanel>();
            if (panel != null)
            {
                panels.Add(panel);
            }
        }
        UIPanel target = panels.Find(p => p.name == panelName);
        if (target == null)
        {
            return;
        }
        foreach (UIPanel panel in panels)
        {
            if (panel != target)
            {
                panel.gameObject.SetActive(false);
            }
        }
        target.gameObject.SetActive(true);
        CurrentPanel = target;
    }
}

/// <summary>
/// A panel with its transitions (bring in / dismiss, forward / back).
/// </summary>
public class UIPanel : MonoBehaviour
{
    public EZTransitionList Transitions = new EZTransitionList();
}

/// <summary>
/// The transitions of a panel.
/// </summary>
public class EZTransitionList
{
    public EZTransition[] list = new EZTransition[0];
}

/// <summary>
/// One transition: the animations it plays.
/// </summary>
public class EZTransition
{
    public AnimParams[] animParams = new AnimParams[0];
}

/// <summary>
/// An animation's parameters: vec is where it starts, vec2 where it ends.
/// </summary>
public class AnimParams
{
    public Vector3 vec;
    public Vector3 vec2;
}
