// Stands in for the sign-in and leaderboard service (Game Center / Play Games): no user is ever signed in.
using UnityEngine;

/// <summary>
/// Own API. With no signed-in user, scores are not reported and no leaderboard is shown; each
/// call prints that.
/// </summary>
public class SocialPlatform
{
    public static readonly SocialPlatform Instance = new SocialPlatform();

    public void ReportScore(long score, string leaderboardId)
    {
        Debug.Log("SocialPlatform: no user signed in, score " + score + " not reported to " + leaderboardId);
    }

    public void ShowLeaderboardUI()
    {
        Debug.Log("SocialPlatform: no user signed in, leaderboard not shown");
    }
}
