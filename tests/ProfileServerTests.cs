using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Procurios.Public;
using Xunit;

/// <summary>
/// The online jobs, each through host/ as its own process, with the server stand-in as another
/// holding the data the test posts or plays first.
/// </summary>
public class ProfileServerTests
{
    static readonly HttpClient Http = new HttpClient();
    static readonly string[] NewPlayer = { "type Name Ann", "press OkEvent", "press CountryItem(Clone)", "press OkEvent" };
    static readonly string[] ToOnline = { "press To_Panel_ModeSelection", "press To_Panel_OnlineModeSelection" };

    static string[] Commands(params object[] parts)
    {
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }

    /// <summary>
    /// The output of each show, in order.
    /// </summary>
    static string[] Shows(string output)
    {
        return output.Split("state: ").Skip(1).ToArray();
    }

    static void Post(ServerProcess server, string path, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            form[fields[i]] = fields[i + 1];
        }
        Http.PostAsync(server.Url + path, new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
    }

    static void PostPlayer(ServerProcess server, string name, int flag, string device, int gold, int bronze, int ranked, int skilled)
    {
        Post(server, "player", "Name", name, "Flag", flag.ToString(), "Level", "1.5", "Gold", gold.ToString(), "Silver", "0",
            "Bronze", bronze.ToString(), "Ranked", ranked.ToString(), "Skilled", skilled.ToString(), "Device", device);
    }

    /// <summary>
    /// The first bundled opponent's recorded moves.
    /// </summary>
    static string BundledMoves()
    {
        var opponents = (ArrayList)JSON.JsonDecode(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "moves.json")));
        return JSON.JsonEncode(((ArrayList)((Hashtable)opponents[0])["json"])[0]);
    }

    /// <summary>
    /// A prefs file as the game leaves it after saving this profile under the given keys.
    /// </summary>
    static void SaveProfile(HostProcess host, params string[] keysAndJson)
    {
        var strings = new Dictionary<string, string>();
        for (int i = 0; i < keysAndJson.Length; i += 2)
        {
            strings[keysAndJson[i]] = keysAndJson[i + 1];
        }
        File.WriteAllText(host.PrefsPath, JsonSerializer.Serialize(new { Strings = strings }));
    }

    /// <summary>
    /// Every turn, whoever plays it: the first tap dives the keeper to the top left or aims there,
    /// the second kicks the ball.
    /// </summary>
    static string[] Turns(int count)
    {
        return Enumerable.Repeat(new[] { "tap 360 250", "wait 1", "tap 400 240", "wait 6" }, count).SelectMany(t => t).ToArray();
    }

    /// <summary>
    /// Moves that kick wide from every kick point, so that opponent never scores.
    /// </summary>
    static string WideMoves()
    {
        string kick = "[{\"BallKickPoint\":[0,0.24,-0.27],\"Direction\":[0.8,0.3,0.5],\"Force\":0.5}]";
        string jump = "[{\"Position\":[2.44,0.61,19.9],\"Animation\":[\"jump_bottom_right\"]}]";
        return "{\"Kicks\":{\"0\":@k,\"1\":@k,\"2\":@k},\"Jumps\":{\"0\":@j,\"1\":@j,\"2\":@j}}".Replace("@k", kick).Replace("@j", jump);
    }

    const string Saved = "{\"Name\":\"Bea\",\"Flag\":100,\"Level\":2.5,\"Tickets\":4,\"Gold\":2,\"Silver\":1,\"Bronze\":0,\"Ranked\":25,\"Skilled\":1500}";

    [Fact]
    public void ProfileIsSavedAndReloaded()
    {
        using (var host = new HostProcess())
        {
            host.Run(NewPlayer);
            string output = host.Run("press To_Panel_Profile", "show");

            Assert.Contains("Player Name: Ann", output);
            Assert.Contains("panel: Panel_Profile", output);
            Assert.Contains("_lbl_Name: Tickets: 3", output);
        }
    }

    [Fact]
    public void DamagedSaveFallsBackToTheBackup()
    {
        using (var host = new HostProcess())
        {
            SaveProfile(host, "PlayerSave", "{\"Name\":", "PlayerSaveBackup", Saved);

            Assert.Contains("Player Name: Bea", host.Run("show"));
        }
    }

    [Fact]
    public void StatusViewShowsTheFiguresWithThousandsAsK()
    {
        using (var host = new HostProcess())
        {
            SaveProfile(host, "PlayerSave", Saved);
            string output = host.Run("press To_Panel_Profile", "show");

            Assert.Contains("_lbl_Name: Tickets: 4\n_lbl_Gold: 2\n_lbl_Silver: 1\n_lbl_Bronze: 0\n_lbl_Ranked: 25\n_lbl_Skilled: 1K\n_lbl_Level: 2\n", output);
        }
    }

    [Fact]
    public void AnnouncementIsShownAndHidden()
    {
        using (var server = new ServerProcess("--message", "Cup weekend"))
        using (var host = new HostProcess("--server", server.Url))
        {
            string[] shows = Shows(host.Run(Commands(NewPlayer, "press To_Panel_Ranking", "show", "press Hide", "show")));

            Assert.Contains("txt_Messgae: Cup weekend", shows[0]);
            Assert.DoesNotContain("Cup weekend", shows[1]);
        }
    }

    [Fact]
    public void RankingsShowEveryModeAndGroupingWithTheOwnRow()
    {
        using (var server = new ServerProcess())
        using (var host = new HostProcess("--server", server.Url))
        {
            PostPlayer(server, "Bob", 100, "iphone", 2, 0, 30, 1500);
            PostPlayer(server, "Cid", 100, "android", 0, 1, 50, 100);
            string[] shows = Shows(host.Run(Commands(NewPlayer, "press To_Panel_Ranking", "show", "press rd_Flag", "show", "press rd_Device", "show",
                "press rd_Ranked", "show", "press rd_User", "show", "press rd_Skilled", "show")));

            Assert.Contains("_lbl_Name: Bob\n_lbl_Gold: 2", shows[0]);
            Assert.Contains("_lbl_UserDatas_0: 3\n", shows[0]);
            Assert.Contains("_lbl_Position: 1\n_lbl_Gold: 2\n_lbl_Silver: 0\n_lbl_Bronze: 1\n", shows[1]);
            Assert.Contains("_lbl_Titles_1: OS\n", shows[2]);
            Assert.Contains("_lbl_Position: 1\n_lbl_Gold: 2\n_lbl_Silver: 0\n_lbl_Bronze: 0\n", shows[2]);
            Assert.Contains("_lbl_Position: 1\n_lbl_Bronze: 50\n", shows[3]);
            Assert.Contains("_lbl_Position: 1\n_lbl_Name: Cid\n_lbl_Score: 50\n", shows[4]);
            Assert.Contains("_lbl_UserDatas_3: 0\n", shows[4]);
            Assert.Contains("_lbl_Name: Bob\n_lbl_Score: 1K\n", shows[5]);
        }
    }

    [Fact]
    public void CupSearchFindsSixteenPlayersWithMovesSkippingTheOwnName()
    {
        using (var server = new ServerProcess())
        using (var host = new HostProcess("--server", server.Url))
        {
            string moves = BundledMoves();
            for (int i = 0; i < 17; i++)
            {
                Post(server, "game", "Name", i == 0 ? "Ann" : "P" + i, "Json", moves);
            }
            string output = host.Run(Commands(NewPlayer, ToOnline, "press SetupCup", "wait 1", "show"));

            Assert.Contains("Retrieved 17 opponents\n16\n", output);
            Assert.Contains("state: CupBracketState\npanel: Panel_Cup\n", output);
        }
    }

    [Fact]
    public void RankedMatchIsFoundAndItsEndCountsPointsAndLevel()
    {
        using (var server = new ServerProcess())
        using (var host = new HostProcess("--server", server.Url, "--seed", "3"))
        {
            Post(server, "game", "Name", "Bob", "Json", WideMoves());
            SaveProfile(host, "PlayerSave", Saved);
            string output = host.Run(Commands(ToOnline, "press RankedMatch", "wait 2", Turns(6), "show"));

            Assert.Contains("txt_PlayerName_Away: Bob", output);
            Assert.Contains("txt_PointsEarned: 15\ntxt_PointsTotal: 40\n", output);
            Assert.Contains("Popup_Text: " + string.Format(Strings.Get(StringsKeys.Text_LevelUp), 3), output);
            Assert.Contains("score 40 not reported", output);
            Assert.Contains("\"Ranked\":40", Http.GetStringAsync(server.Url + "userranking?name=Bea&mode=ranked").Result);
        }
    }

    [Fact]
    public void MovesAreUploadedOnceEveryKickPointHasAKickAndAJumpThenOffered()
    {
        using (var server = new ServerProcess())
        using (var host = new HostProcess("--server", server.Url, "--seed", "1"))
        {
            string output = host.Run(Commands(NewPlayer, "press To_Panel_ModeSelection", "press QuickMatch", "wait 2", Turns(6),
                "press btn_Retry", "wait 2", Turns(6)));

            Assert.Contains("There's no Kicks in Point2", output);
            Assert.Contains("\"Name\":\"Ann\"", Http.GetStringAsync(server.Url + "opponents?count=5").Result);
        }
    }

    [Fact]
    public void WithTheServerStoppedTheSearchesEndInTheErrorPopup()
    {
        using (var host = new HostProcess())
        {
            string[] shows = Shows(host.Run(Commands(NewPlayer, ToOnline, "press RankedMatch", "show", "press Popup_Button1", "show",
                "press SetupCup", "show", "press Popup_Button1", "show")));

            Assert.Contains("Popup_Text: " + Strings.Get(StringsKeys.ServerMsg_Error), shows[0]);
            Assert.Contains("panel: Panel_OnlineModeSelection", shows[1]);
            Assert.Contains("Popup_Text: " + Strings.Get(StringsKeys.ServerMsg_Error), shows[2]);
            Assert.Contains("panel: Panel_OnlineModeSelection", shows[3]);
        }
    }
}
