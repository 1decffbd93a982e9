/*
 * Checks the online features by running the host as a process against a server process. Data is
 * arranged beforehand, either by posting players and games to the server or by writing the host's
 * prefs file directly. Assertions read the host's printed output and, for ranked points and
 * uploaded moves, what the server returns afterwards. PostPlayer, SaveProfile and Moves build
 * these inputs: a ranking record, a prefs file with a Strings map, and a moves JSON with one kick
 * and one jump per kick point.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;
using static HostCommands;

/// <summary>
/// The online jobs, each through host/ as its own process, with the server stand-in as another
/// holding the data the test posts or plays first.
/// </summary>
public class ProfileServerTests
{
    static void PostPlayer(ServerProcess server, string name, int flag, string device, int gold, int bronze, int ranked, int skilled)
    {
        // Level and Silver are fixed at 1.5 and 0, so the ranking tests vary only flag, device,
        // gold, bronze and the two scores.
        server.Post("player", "Name", name, "Flag", flag.ToString(), "Level", "1.5", "Gold", gold.ToString(), "Silver", "0",
            "Bronze", bronze.ToString(), "Ranked", ranked.ToString(), "Skilled", skilled.ToString(), "Device", device);
    }

    /// <summary>
    /// A prefs file as the game leaves it after saving this profile under the given keys.
    /// </summary>
    static void SaveProfile(HostProcess host, params string[] keysAndJson)
    {
        var strings = new Dictionary<string, string>();
        // keysAndJson alternates key and value: an odd count makes keysAndJson[i + 1] throw, and a
        // repeated key keeps its last value.
        for (int i = 0; i < keysAndJson.Length; i += 2)
        {
            strings[keysAndJson[i]] = keysAndJson[i + 1];
        }
        // Overwrites the prefs file with a Strings object, so it must be written before the Run
        // whose game should load it.
        File.WriteAllText(host.PrefsPath, JsonSerializer.Serialize(new { Strings = strings }));
    }

    /// <summary>
    /// One kick and one jump for each kick point: the keeper dives bottom right, and the kick from
    /// point i, hit at the back of the ball, flies along directions[i].
    /// </summary>
    static string Moves(params string[] directions)
    {
        // balls[i] is the ball position for kick point i, so at most three directions fit; Jumps
        // always lists points 0 to 2, so Moves("a", "b") yields kicks for 0 and 1 but jumps for 0,
        // 1 and 2.
        string[] balls = { "0,0.244,-0.268", "-7.102,0.244,2.752", "7.102,0.244,2.752" };
        string jump = "[{\"Position\":[2.44,0.61,19.9],\"Animation\":[\"jump_bottom_right\"]}]";
        var kicks = directions.Select((direction, i) => "\"" + i + "\":[{\"BallKickPoint\":[" + balls[i] + "],\"Direction\":[" + direction + "],\"Force\":0.5}]");
        return "{\"Kicks\":{" + string.Join(",", kicks) + "},\"Jumps\":{\"0\":" + jump + ",\"1\":" + jump + ",\"2\":" + jump + "}}";
    }

    /// <summary>
    /// Bea starts with 25 ranked points and level 2.5, the figures the status view and the ranked
    /// theory build on.
    /// </summary>
    const string Saved = "{\"Name\":\"Bea\",\"Flag\":100,\"Level\":2.5,\"Tickets\":4,\"Gold\":2,\"Silver\":1,\"Bronze\":0,\"Ranked\":25,\"Skilled\":1500}";

    [Fact]
    public void DamagedSaveFallsBackToTheBackup()
    {
        using (var host = new HostProcess())
        {
            // PlayerSave is cut short and cannot parse, so the name can only come from
            // PlayerSaveBackup.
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

            // Skilled 1500 prints as 1K and Level 2.5 as 2; the labels and their order are matched
            // as one block.
            Assert.Contains("_lbl_Name: Tickets: 4\n_lbl_Gold: 2\n_lbl_Silver: 1\n_lbl_Bronze: 0\n_lbl_Ranked: 25\n_lbl_Skilled: 1K\n_lbl_Level: 2\n", output);
        }
    }

    [Fact]
    public void AnnouncementIsShownAndHidden()
    {
        using (var server = new ServerProcess("--message", "Cup weekend"))
        using (var host = new HostProcess("--server", server.Url))
        {
            string[] shows = Shows(host.Run(NewPlayer, "press To_Panel_Ranking", "show", "press Hide", "show"));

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
            // Bob leads on gold and skilled score, Cid on bronze and ranked score; both share flag
            // 100 but not the device.
            PostPlayer(server, "Bob", 100, "iphone", 2, 0, 30, 1500);
            PostPlayer(server, "Cid", 100, "android", 0, 1, 50, 100);
            string[] shows = Shows(host.Run(NewPlayer, "press To_Panel_Ranking", "show", "press rd_Flag", "show", "press rd_Device", "show",
                "press rd_Ranked", "show", "press rd_User", "show", "press rd_Skilled", "show"));

            // Dumps follow the button order: default, flag, device, ranked, user, skilled. With
            // two players posted besides the new one, the own row's first field is expected to
            // read 3.
            Assert.Contains("_lbl_Name: Bob\n_lbl_Gold: 2", shows[0]);
            Assert.Contains("_lbl_UserDatas_0: 3\n", shows[0]);
            // The shared flag sums both players to gold 2 and bronze 1, while the device grouping
            // keeps a row with only Bob's medals first (shows[2]).
            Assert.Contains("_lbl_Position: 1\n_lbl_Gold: 2\n_lbl_Silver: 0\n_lbl_Bronze: 1\n", shows[1]);
            Assert.Contains("_lbl_Titles_1: OS\n", shows[2]);
            Assert.Contains("_lbl_Position: 1\n_lbl_Gold: 2\n_lbl_Silver: 0\n_lbl_Bronze: 0\n", shows[2]);
            Assert.Contains("_lbl_Position: 1\n_lbl_Bronze: 50\n", shows[3]);
            // Cid's 50 beats Bob's 30 in the user grouping; Bob's 1500 shortens to 1K in the
            // skilled view (shows[5]).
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
            // Seventeen games, the first under the new player's own name Tester; the search
            // reports all seventeen and then 16 with that one left out.
            for (int i = 0; i < 17; i++)
            {
                server.PostGame(i == 0 ? "Tester" : "P" + i);
            }
            string output = host.Run(NewPlayer, ToOnlineModes, "press SetupCup", "wait 1", "show");

            Assert.Contains("Retrieved 17 opponents\n16\n", output);
            Assert.Contains("state: CupBracketState\npanel: Panel_Cup\n", output);
        }
    }

    /// <summary>
    /// The opponent kicks wide and the player scores top left; or the opponent scores from each
    /// kick point and the player kicks bottom right, where the opponent's keeper dives.
    /// </summary>
    [Theory]
    [InlineData("0.8,0.3,0.5 0.8,0.3,0.5 0.8,0.3,0.5", "356 251", 15, 40)]
    [InlineData("-0.111,0.395,0.912 0.243,0.345,0.907 -0.449,0.381,0.808", "444 229", -10, 15)]
    public void RankedMatchIsFoundAndItsEndCountsPointsAndLevel(string opponentKicks, string spot, int earned, int total)
    {
        using (var server = new ServerProcess())
        using (var host = new HostProcess("--server", server.Url, "--seed", "3"))
        {
            // The opponent's three directions are split on spaces, one per kick point.
            server.PostGame("Bob", Moves(opponentKicks.Split(' ')));
            SaveProfile(host, "PlayerSave", Saved);
            string output = host.Run(ToOnlineModes, "press RankedMatch", "wait 2", Turns(6, spot), "show");

            Assert.Contains("txt_PlayerName_Away: Bob", output);
            // From Bea's 25 points, the first row expects +15 to 40 and the second -10 to 15.
            Assert.Contains("txt_PointsEarned: " + earned + "\ntxt_PointsTotal: " + total + "\n", output);
            // The popup for reaching level 3 must appear exactly when points were earned.
            Assert.Equal(earned > 0, output.Contains("Popup_Text: " + string.Format(Strings.Get(StringsKeys.Text_LevelUp), 3)));
            // Both are expected: the host prints this not-reported line, and the server's ranking
            // for Bea holds the new total.
            Assert.Contains("score " + total + " not reported", output);
            Assert.Contains("\"Ranked\":" + total, server.Get("userranking?name=Bea&mode=ranked"));
        }
    }

    /// <summary>
    /// The first start's match records kick points 0 and 1 only; its retry records point 2 and is
    /// quit. The next start's match records 0 and 1 again and then has every kick point.
    /// </summary>
    [Fact]
    public void MovesAreUploadedOnceEveryKickPointHasAKickAndAJumpThenOffered()
    {
        using (var server = new ServerProcess())
        using (var host = new HostProcess("--server", server.Url, "--seed", "1"))
        {
            string output = host.Run(NewPlayer, ToQuickMatch, Turns(6, "356 251"), "press btn_Retry", "wait 2", Turns(2, "356 251"));
            host.Run(ToQuickMatch, Turns(6, "356 251"));

            Assert.Contains("There's no Kicks in Point2", output);
            // RootElement[0] is taken as the offered entry, so Tester must come first; no other
            // games are posted here.
            JsonElement offered = JsonDocument.Parse(server.Get("opponents?count=5")).RootElement[0];
            Assert.Equal("Tester", offered.GetProperty("Name").GetString());
            JsonElement moves = JsonDocument.Parse(offered.GetProperty("Json").GetString()).RootElement;
            // Names are sorted before comparing, so the key order in the uploaded JSON does not
            // matter.
            Assert.Equal(new[] { "0", "1", "2" }, moves.GetProperty("Kicks").EnumerateObject().Select(p => p.Name).OrderBy(n => n));
            Assert.Equal(new[] { "0", "1", "2" }, moves.GetProperty("Jumps").EnumerateObject().Select(p => p.Name).OrderBy(n => n));
        }
    }

    [Fact]
    public void WithTheServerStoppedTheSearchesEndInTheErrorPopup()
    {
        using (var host = new HostProcess())
        {
            // No server process is started for this host; shows[0] and [2] are the error popups of
            // the ranked and cup searches, and shows[1] and [3] the mode selection each dismissal
            // returns to.
            string output = host.Run(NewPlayer, ToOnlineModes, "press RankedMatch", "show", "press Popup_Button1", "show",
                "press SetupCup", "show", "press Popup_Button1", "show", "press BtnBackToMenu", "press To_Panel_Ranking", "wait 1", "press rd_Ranked", "wait 1");
            string[] shows = Shows(output);

            Assert.Contains("Popup_Text: " + Strings.Get(StringsKeys.ServerMsg_Error), shows[0]);
            Assert.Contains("panel: Panel_OnlineModeSelection", shows[1]);
            Assert.Contains("Popup_Text: " + Strings.Get(StringsKeys.ServerMsg_Error), shows[2]);
            Assert.Contains("panel: Panel_OnlineModeSelection", shows[3]);
            // The failed ranking leaves the selection free, so another mode asks again.
            Assert.Contains("Server request ranking?type=user&mode=ranked", output);
        }
    }
}
