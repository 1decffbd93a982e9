// Stands in for the Google Analytics plugin (Google.analytics): page views and events are printed.
using UnityEngine;

/// <summary>
/// The analytics tracker; it prints each hit instead of sending it.
/// </summary>
public class Google
{
    public static readonly Google analytics = new Google();

    public void logPageView(string page)
    {
        Debug.Log("Analytics page view: " + page);
    }

    public void logEvent(string category, string action, string label)
    {
        Debug.Log("Analytics event: " + category + " / " + action + " / " + label);
    }
}
