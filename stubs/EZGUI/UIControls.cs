// Stands in for EZGUI's controls: UIButton, UIStateToggleBtn, UIRadioBtn, UIBtnChangePanel, UITextField.
using System;
using UnityEngine;

/// <summary>
/// Own base of the pressable controls. The stand-in has no touch hit test: the host presses a
/// control by its object's name, and a press calls the method named by methodToInvoke on
/// scriptWithMethodToInvoke, private ones too, as EZGUI's Invoke does.
/// </summary>
public class UIControl : MonoBehaviour
{
    public bool controlIsEnabled = true;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;

    public virtual void Press()
    {
        if (controlIsEnabled && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
        {
            Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
        }
    }
}

/// <summary>
/// A plain button.
/// </summary>
public class UIButton : UIControl
{
}

/// <summary>
/// A button that steps through its named states on each press, then calls its method.
/// </summary>
public class UIStateToggleBtn : UIControl
{
    public string[] states = { "On", "Off" };

    public int StateNum { get; private set; }

    public void SetToggleState(int s)
    {
        StateNum = s;
    }

    /// <summary>
    /// An unknown name leaves the state as it is.
    /// </summary>
    public void SetToggleState(string stateName)
    {
        int s = Array.IndexOf(states, stateName);
        if (s >= 0)
        {
            SetToggleState(s);
        }
    }

    public void ToggleState()
    {
        SetToggleState((StateNum + 1) % states.Length);
    }

    public override void Press()
    {
        if (controlIsEnabled)
        {
            ToggleState();
            base.Press();
        }
    }
}

/// <summary>
/// One of a group of buttons of which only one is on: the group is the buttons under the same
/// parent that have the same group name.
/// </summary>
public class UIRadioBtn : UIControl
{
    public string group = "";

    private bool _value;

    public bool Value
    {
        get { return _value; }
        set
        {
            _value = value;
            if (value && transform.parent != null)
            {
                foreach (Transform sibling in transform.parent)
                {
                    UIRadioBtn other = sibling.GetComponent<UIRadioBtn>();
                    if (other != null && other != this && other.group == group)
                    {
                        other._value = false;
                    }
                }
            }
        }
    }

    public override void Press()
    {
        if (controlIsEnabled)
        {
            Value = true;
            base.Press();
        }
    }
}

/// <summary>
/// A button that brings in a panel of its panel manager, then calls its method.
/// </summary>
public class UIBtnChangePanel : UIButton
{
    public UIPanelManager panelManager;
    public string panel;

    public override void Press()
    {
        if (controlIsEnabled && panelManager != null && !string.IsNullOrEmpty(panel))
        {
            panelManager.BringIn(panel);
        }
        base.Press();
    }
}

/// <summary>
/// A text input; the host types into it by setting Text.
/// </summary>
public class UITextField : UIControl
{
    public string Text { get; set; } = "";
}
