using System;

/// <summary>
/// One popup for PopupScript's queue: title and text already translated, the button labels as keys.
/// Closed runs after either button, once the popup is hidden.
/// </summary>
public class PopupItem
{
    public string Title { get; private set; }
    public string Text { get; private set; }

    public StringsKeys Button1 { get; private set; }
    public Action Action1 { get; private set; }

    // Null for a popup with a single button.
    public StringsKeys? Button2 { get; private set; }
    public Action Action2 { get; private set; }

    public Action Closed { get; private set; }

    public PopupItem(string title, string text, StringsKeys button, Action action, Action closed)
    {
        Title = title;
        Text = text;
        Button1 = button;
        Action1 = action;
        Closed = closed;
    }

    public PopupItem(string title, string text, StringsKeys button1, Action action1, StringsKeys button2, Action action2, Action closed)
        : this(title, text, button1, action1, closed)
    {
        Button2 = button2;
        Action2 = action2;
    }
}
