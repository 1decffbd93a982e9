/// <summary>
/// Build switches, store and service ids, and the game server's address. The ids are placeholders
/// to be filled in for a release, like the ad unit ids in the states.
/// </summary>
public static class Constants
{
    // Debug switches: AlwaysWin counts every match as won, IsDebug keeps the reset button.
    public const bool AlwaysWin = false;
    public const bool IsDebug = false;

    // With Game Center the menu keeps its leaderboard button instead of the rate button.
    public const bool UseGameCenter = false;

    // Store
    public const string NoAds = "YOUR_NOADS_PRODUCT_ID";

    public const string RateUrl = "YOUR_RATE_URL";

    // Chartboost
    public const string CHARTBOOST_ID_ANDROID = "YOUR_CHARTBOOST_ANDROID_APP_ID";
    public const string CHARTBOOST_SIGNATURE_ANDROID = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";
    public const string CHARTBOOST_ID_IOS = "YOUR_CHARTBOOST_IOS_APP_ID";
    public const string CHARTBOOST_SIGNATURE_IOS = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";

    // Leaderboards
    public const string LEADERBOARD_RANKEDMATCH_ID = "YOUR_LEADERBOARD_RANKEDMATCH_ID";

    /// <summary>
    /// Base address of the game server, ending in a slash; the host's --server sets it.
    /// </summary>
    public static string ServerUrl = "http://localhost:8085/";
}
