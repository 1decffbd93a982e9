using Xunit;
using static HostCommands;

/// <summary>
/// Play through host/ with taps only. On the 800x480 screen the goal's areas lie at x 356 (left),
/// 400, 444 (right) and y 251 (top), 229 (bottom), seen alike by the aim and the keeper's camera;
/// the ball sits at 400 240 in the kick camera.
/// </summary>
public class PlayTests
{
    [Fact]
    public void QuickMatchPlayedWithTapsEndsOnTheEndScreenWithRetryAndMenu()
    {
        using (var host = new HostProcess("--seed", "3"))
        {
            // Seed 3: Luca kicks first. A dive the wrong way, a goal top left, a dive, a kick into
            // the barrier, the save, and the player's third kick, over the bar.
            string output = host.Run(NewPlayer, ToQuickMatch, Turns(1, "356 251"),
                "tap 356 251", "wait 0.92", "tap 400 240", "wait 3", "show", "wait 1.5",
                Turns(1, "356 229"), Turns(1, "400 200"), Turns(1, "356 229"), Turns(1, "400 320"), "show",
                "press btn_Retry", "wait 1", "show", Turns(12, "444 251"), "show", "press QuitMatch", "show");
            string[] shows = Shows(output);

            Assert.Contains("Play end: goal", output);
            Assert.Contains("Play end: barrier", output);
            Assert.Contains("Play end: saved", output);
            Assert.Contains("multiplier_GoalSpot_01: x 100", shows[0]);
            Assert.Contains("multiplier_Curve_01: x 1", shows[0]);

            foreach (string end in new[] { shows[1], shows[3] })
            {
                Assert.StartsWith("EndMatchState", end);
                Assert.Matches("sprite_Result: YOU (WIN|LOSE)!", end);
                Assert.Contains("EndOfMatch_RETRY: RETRY", end);
                Assert.Contains("Button_Menu: Menu", end);
                Assert.Contains("txt_PlayerName_Home: Tester", end);
            }
            Assert.Contains("sprite_Result: YOU LOSE!", shows[1]);
            Assert.Contains("txt_Score_Home: 100", shows[1]);
            Assert.DoesNotContain("EndOfMatch_RETRY", shows[2]);
            Assert.Contains("score_01: 0", shows[2]);
            Assert.Contains("panel: Panel_ModeSelection", shows[4]);
        }
    }

    [Fact]
    public void EscapePausesThePlayStatesButNotWhileAPlayIsChecked()
    {
        using (var host = new HostProcess("--seed", "3"))
        {
            string[] shows = Shows(host.Run(NewPlayer, ToQuickMatch,
                "key Escape", "tap 356 251", "show", "press Resume", "wait 1", "show",
                "tap 356 251", "wait 0.7", "key Escape", "show",
                "wait 4", "key Escape", "show", "press QuitMatch", "show"));

            Assert.StartsWith("GKState", shows[0]);
            Assert.Contains("Pause_ResumeButton: Resume", shows[0]);
            Assert.Contains("Pause_QuitButton: Quit", shows[0]);
            // The tap under the pause screen never reached the keeper's turn.
            Assert.StartsWith("GKState", shows[1]);
            Assert.DoesNotContain("Pause_PauseLabel", shows[1]);
            Assert.StartsWith("PreJumpState", shows[2]);
            Assert.DoesNotContain("Pause_PauseLabel", shows[2]);
            Assert.StartsWith("AimState", shows[3]);
            Assert.Contains("Pause_PauseLabel: Pause", shows[3]);
            Assert.StartsWith("MenuState", shows[4]);
            Assert.Contains("panel: Panel_ModeSelection", shows[4]);
        }
    }

    [Fact]
    public void EscapeInTheMenusAsksToQuitOnTheMainMenuAndGoesBackElsewhere()
    {
        using (var host = new HostProcess())
        {
            string output = host.Run("key Escape", "show", NewPlayer,
                "press To_Panel_ModeSelection", "key Escape", "show", "key Escape", "show", "press Popup_Button1");
            string[] shows = Shows(output);

            Assert.Contains("panel: Panel_SelectPlayerName", shows[0]);
            Assert.DoesNotContain("Popup_Text", shows[0]);
            Assert.Contains("panel: Panel_MainMenu", shows[1]);
            Assert.DoesNotContain("Popup_Text", shows[1]);
            Assert.Contains("Popup_Text: " + Strings.Get(StringsKeys.Popup_QuitGame), shows[2]);
            Assert.Contains("Application.Quit", output);
        }
    }
}
