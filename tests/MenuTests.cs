/*
 * Drives the game as a separate host process with scripted commands such as press, tap, wait and
 * show, and checks the screen dumps it prints. The assertions index shows[i] as the dump of the
 * i-th show command. Cup and ranked tests first start a server process holding bot games so an
 * opponent search succeeds. Several tests call Run more than once on the same host to see what a
 * new start keeps from its prefs file.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static HostCommands;

/// <summary>
/// The menus' jobs through host/: the cup, tickets, practice, sound, store, rating, links and
/// languages. Each run starts a fresh game on the test's prefs file.
/// </summary>
public class MenuTests
{
    [Fact]
    public void CupShowsEachRoundUpToTheMedalAndBackLeavesIt()
    {
        using (ServerProcess server = ServerWithBots())
        using (var host = new HostProcess("--server", server.Url, "--seed", "1"))
        {
            // The same list is passed four times, one cup match per copy: start, ten turns tapping
            // 356 251, a dump of the result popup, closing it, returning to the bracket and a
            // second dump.
            var match = new List<string> { "press StartCup" };
            match.AddRange(Turns(10, "356 251"));
            match.AddRange(new[] { "show", "press Popup_Button1", "press GoToCupPanel", "show" });
            // With the first dump plus two per match, shows[0], [2], [4] and [6] are the brackets
            // before each round, shows[7] the champion popup, shows[8] the bracket after the
            // final, shows[9] the screen after quitting and shows[10] a new cup.
            string[] shows = Shows(host.Run(NewPlayer, ToOnlineModes, "press SetupCup", "wait 2", "show", match, match, match, match,
                "press QuitMatch", "show", "press SetupCup", "wait 2", "show"));

            string[] rounds = { "RoundOf8", "QuarterFinal", "SemiFinal", "Final" };
            for (int i = 0; i < 4; i++)
            {
                Assert.Contains("txt_Round: " + rounds[i], shows[i * 2]);
                // Contains matches a prefix, so any of the bots may be the drawn opponent.
                Assert.Contains("txt_Fixtures_0: Tester vs Bot", shows[i * 2]);
                Assert.Contains("Button_Play", shows[i * 2]);
            }
            Assert.Contains("Popup_Title: " + Strings.Get(StringsKeys.CupResult_Champion_Title), shows[7]);
            Assert.DoesNotContain("Button_Play", shows[8]);
            Assert.Contains("panel: Panel_OnlineModeSelection", shows[9]);
            Assert.Contains("txt_Round: RoundOf8", shows[10]);
        }
    }

    [Fact]
    public void WithoutTicketsTheAdIsNotReadySoOneTicketIsGiven()
    {
        using (ServerProcess server = ServerWithBots())
        using (var host = new HostProcess("--server", server.Url))
        {
            // The assertions expect three cup entries that are quit at once to use up the tickets.
            string[] leaveCup = { "press SetupCup", "wait 1", "press QuitMatch" };
            // On the fourth entry shows[0] is the buy popup, its first button reports the failed
            // ad (shows[1]), and the profile then holds the one ticket given instead (shows[2]).
            string[] shows = Shows(host.Run(NewPlayer, ToOnlineModes, leaveCup, leaveCup, leaveCup,
                "press SetupCup", "show", "press Popup_Button1", "show", "press Popup_Button1", "press BtnBackToMenu", "press To_Panel_Profile", "show"));

            Assert.Contains("Popup_Title: " + Strings.Get(StringsKeys.Buy_Credits_Title), shows[0]);
            Assert.Contains("Popup_Title: " + Strings.Get(StringsKeys.Buy_Credits_Failed_Title), shows[1]);
            Assert.Contains("Tickets: 1", shows[2]);
        }
    }

    [Fact]
    public void PracticeGivesHintsThenTheScoreAndGoesBackToTheMainMenu()
    {
        using (var host = new HostProcess("--seed", "1"))
        {
            // One practice kick is two taps on the ball's spot with waits of 6 and 0.9 seconds;
            // three of them end the practice before the score dump (shows[2]).
            string[] kick = { "tap 400 240", "wait 6", "tap 400 240", "wait 0.9" };
            string[] shows = Shows(host.Run(NewPlayer, "press To_Panel_ModeSelection", "press PlayTutorial", "wait 1", "show", "tap 400 240", "wait 0.9", "show",
                kick, kick, kick, "show", "press BackToMainMenu", "show",
                "press To_Panel_ModeSelection", "press PlayTutorial", "wait 1", "tap 400 240", "wait 0.9", "tap 400 240", "wait 6", "show"));

            Assert.Contains("txt_Tutorial: " + Strings.Get(StringsKeys.Tutorial_TouchTheScreen), shows[0]);
            Assert.Contains("txt_Tutorial: " + Strings.Get(StringsKeys.Tutorial_TouchTheBall), shows[1]);
            Assert.Matches("text_Score: Score: [1-9][0-9]*", shows[2]);
            Assert.Contains("panel: Panel_MainMenu", shows[3]);
            // A second practice starts again from its first of three kicks.
            Assert.StartsWith("AimState", shows[4]);
        }
    }

    [Fact]
    public void SoundOffFromMenuOrHudIsRememberedAtTheNextStart()
    {
        using (var host = new HostProcess())
        {
            string[] first = Shows(host.Run(NewPlayer, "show", "press ToogleSound", "show"));
            // A second Run is a new start on the same prefs, so next[0] shows sound staying off;
            // after turning it on in the menu and off from the match HUD, next[2] must show it off
            // after quitting.
            string[] next = Shows(host.Run("show", "press ToogleSound", "show", ToQuickMatch, "press ToogleSound", "press Pause", "press QuitMatch", "show"));

            Assert.Contains("sounds: sfx_ThemeTrack", first[0]);
            Assert.DoesNotContain("sfx_ThemeTrack", first[1]);
            Assert.DoesNotContain("sfx_ThemeTrack", next[0]);
            Assert.Contains("sounds: sfx_ThemeTrack", next[1]);
            Assert.Contains("panel: Panel_ModeSelection", next[2]);
            Assert.DoesNotContain("sfx_ThemeTrack", next[2]);
        }
    }

    [Fact]
    public void NoAdsUnpaidFailsAndARankedMatchEndTriesEveryAdNetwork()
    {
        using (ServerProcess server = ServerWithBots())
        using (var host = new HostProcess("--server", server.Url, "--seed", "1"))
        {
            // shows[0] follows the unpaid no-ads purchase, shows[1] a ten-turn ranked match
            // against a bot.
            string output = host.Run(NewPlayer, "press Btn_Clik_BuyNoAds", "show", "press Popup_Button1", ToOnlineModes,
                "press RankedMatch", "wait 2", Turns(10, "356 251"), "show");
            string[] shows = Shows(output);

            Assert.Contains("Popup_Title: " + Strings.Get(StringsKeys.Store_PurchaseFailed_Title), shows[0]);
            Assert.Contains("MainMenu_NoAdsButton", shows[0]);
            Assert.StartsWith("EndMatchState", shows[1]);
            // Each network name is matched with its trailing newline, so only a whole line counts.
            Assert.All(new[] { "ShowAdmob\n", "ShowUnityAds\n", "ShowADC\n" }, network => Assert.Contains(network, output));
        }
    }

    [Fact]
    public void RatingIsAskedEveryFourthStartAndLinksOpenTheirAddresses()
    {
        using (var host = new HostProcess())
        {
            // The first Run creates the player; none of these three starts may show the rating
            // popup, while the fourth Run on the same prefs must.
            var starts = new List<string> { host.Run(NewPlayer), host.Run(), host.Run() };
            string fourth = host.Run("show", "press Popup_Button2", "press RateEvent", "press MoreGames", "press LikeFacebook", "press FollowTwitter");

            Assert.All(starts, output => Assert.DoesNotContain(Strings.Get(StringsKeys.Rating_Title), output));
            Assert.Contains("Popup_Title: " + Strings.Get(StringsKeys.Rating_Title), fourth);
            // Five presses follow the popup and exactly four must print an OpenURL line, one of
            // them the rating address.
            Assert.Equal(4, fourth.Split('\n').Count(line => line.StartsWith("OpenURL: ")));
            Assert.Contains("OpenURL: " + Constants.RateUrl, fourth);
        }
    }

    /// <summary>
    /// Portuguese has its own play label while German falls back to English; the mode selection
    /// label is expected in English under both.
    /// </summary>
    [Theory]
    [InlineData("Portuguese", "Jogar")]
    [InlineData("German", "Play")]
    public void LabelsAreInThePlayersLanguageOrEnglish(string language, string play)
    {
        using (var host = new HostProcess("--language", language))
        {
            string[] shows = Shows(host.Run(NewPlayer, "show", "press To_Panel_ModeSelection", "show"));

            Assert.Contains("MainMenu_PlayButton: " + play, shows[0]);
            Assert.Contains("ModeSelec_ModeSelectionLabel: Select Mode", shows[1]);
        }
    }

    /// <summary>
    /// Posts sixteen games named Bot0 to Bot15; the caller owns and disposes the returned server.
    /// </summary>
    static ServerProcess ServerWithBots()
    {
        var server = new ServerProcess();
        for (int i = 0; i < 16; i++)
        {
            server.PostGame("Bot" + i);
        }
        return server;
    }
}
