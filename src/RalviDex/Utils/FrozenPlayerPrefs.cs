using UnityEngine;

/// <summary>
/// PlayerPrefs for the game's saves: each value set is written to disk at once, so it survives
/// the app being killed.
/// </summary>
public static class FrozenPlayerPrefs
{
    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
}
