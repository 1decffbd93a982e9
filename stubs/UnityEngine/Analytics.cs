// Stands in for the Unity engine's Analytics service: custom events are printed.
using System;

namespace UnityEngine.Analytics;

public enum AnalyticsResult
{
    Ok,
    NotInitialized,
    AnalyticsDisabled
}

public static class Analytics
{
    public static AnalyticsResult CustomEvent(string customEventName)
    {
        Console.WriteLine("Analytics: " + customEventName);
        return AnalyticsResult.Ok;
    }
}
