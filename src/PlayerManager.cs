using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using Procurios.Public;
using RalviDex.Network;

/// <summary>
/// Holds the local player and talks to the game server: the profile, the recorded moves, the
/// opponents and the rankings. Requests run in coroutines; their answers come back in callbacks.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance { get; private set; }

    public Player LocalPlayer { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        LocalPlayer = new Player();
    }

    public void SavePlayer()
    {
        LocalPlayer.SavePlayer();
    }

    #region Points
    /// <summary>
    /// Every 1000 skilled points is a whole level.
    /// </summary>
    public void AddSkilled(int points)
    {
        LocalPlayer.Skilled += points;
        LocalPlayer.Level = 1 + LocalPlayer.Skilled / 1000f;
    }

    public void AddGold(int count)
    {
        LocalPlayer.Gold += count;
    }

    public void AddSilver(int count)
    {
        LocalPlayer.Silver += count;
    }

    public void AddBronze(int count)
    {
        LocalPlayer.Bronze += count;
    }

    public void AddRanked(int points)
    {
        LocalPlayer.Ranked += points;
    }
    #endregion

    #region Server
    /// <summary>
    /// The server answers with its announcement, which is shown when there is one.
    /// </summary>
    public void SendPlayer()
    {
        WWWForm form = new WWWForm();
        form.AddField("Name", LocalPlayer.PlayerName);
        form.AddField("Flag", LocalPlayer.Flag);
        form.AddField("Level", LocalPlayer.Level.ToString(CultureInfo.InvariantCulture));
        form.AddField("Gold", LocalPlayer.Gold);
        form.AddField("Silver", LocalPlayer.Silver);
        form.AddField("Bronze", LocalPlayer.Bronze);
        form.AddField("Ranked", LocalPlayer.Ranked);
        form.AddField("Skilled", LocalPlayer.Skilled);
        form.AddField("Device", Application.platform.ToString().ToLower());

        StartCoroutine(Request("player", form, delegate(string message)
        {
            if (!string.IsNullOrEmpty(message))
                GameObjectPool.Instance.View_ServerMessages.Show(message);
        }, null));
    }

    public void SendGame(string json)
    {
        WWWForm form = new WWWForm();
        form.AddField("Name", LocalPlayer.PlayerName);
        form.AddField("Json", json);

        StartCoroutine(Request("game", form, null, null));
    }

    /// <summary>
    /// Up to count random players that have moves; null when the request fails.
    /// </summary>
    public void GetOpponents(int count, Action<ArrayList> callback)
    {
        GetList("opponents?count=" + count, callback);
    }

    public void GetRanking(Player.Type type, Player.Mode mode, Player.Period period, Action<ArrayList> callback)
    {
        GetList("ranking?type=" + type + "&mode=" + mode + "&period=" + period, callback);
    }

    /// <summary>
    /// The player's position and the mode's fields; nothing is called back when the request fails.
    /// </summary>
    public void GetUserRanking(Player.Mode mode, Player.Period period, Action<Hashtable> callback)
    {
        string query = "userranking?name=" + Uri.EscapeDataString(LocalPlayer.PlayerName) + "&mode=" + mode + "&period=" + period;

        StartCoroutine(Request(query, null, delegate(string answer)
        {
            Hashtable ht = JSON.JsonDecode(answer) as Hashtable;
            if (ht != null)
                callback(ht);
        }, null));
    }

    void GetList(string query, Action<ArrayList> callback)
    {
        StartCoroutine(Request(query, null, delegate(string answer)
        {
            callback(JSON.JsonDecode(answer) as ArrayList);
        }, delegate()
        {
            callback(null);
        }));
    }

    /// <summary>
    /// A POST when form is set, else a GET. A failed request is logged and calls onError, if any.
    /// </summary>
    IEnumerator Request(string path, WWWForm form, Action<string> onAnswer, Action onError)
    {
        WWW www = form != null ? new WWW(Constants.ServerUrl + path, form) : new WWW(Constants.ServerUrl + path);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Server request " + path + " failed: " + www.error);
            if (onError != null)
                onError();
        }
        else if (onAnswer != null)
        {
            onAnswer(www.text);
        }
    }
    #endregion
}
