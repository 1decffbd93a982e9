// Stands in for the Unity engine's Advertisements service: no ad is ever ready.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult
{
    Failed,
    Skipped,
    Finished
}

public class ShowOptions
{
    public Action<ShowResult> resultCallback { get; set; }
}

public static class Advertisement
{
    public static bool IsReady() { return IsReady(null); }
    public static bool IsReady(string placementId) { return false; }
    public static void Show() { Show(null, null); }

    // With no ad ready, showing fails, as the ads library answers then.
    public static void Show(string placementId, ShowOptions options)
    {
        if (!IsReady(placementId))
        {
            options?.resultCallback?.Invoke(ShowResult.Failed);
        }
    }
}
