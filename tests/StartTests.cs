using Xunit;
using static HostCommands;

/// <summary>
/// The start through host/: a new player gives a name and a country; the next start goes straight
/// to the main menu with the saved profile.
/// </summary>
public class StartTests
{
    [Fact]
    public void FirstStartAsksNameAndCountryAndNextStartOpensTheMainMenu()
    {
        using (var host = new HostProcess())
        {
            string[] shows = Shows(host.Run("show", "type Name A", "press OkEvent", "show",
                "type Name Striker", "press OkEvent", "show", "press CountryItem(Clone)", "press OkEvent", "show"));

            Assert.Contains("panel: Panel_SelectPlayerName", shows[0]);
            Assert.Contains("panel: Panel_SelectPlayerName", shows[1]);
            Assert.Contains("_txt_Title: " + Strings.Get(StringsKeys.Login_InvalidName), shows[1]);
            Assert.Contains("panel: Panel_SelectCountry", shows[2]);
            Assert.Contains("panel: Panel_MainMenu", shows[3]);

            string next = host.Run("show", "press To_Panel_Profile", "show");
            Assert.Contains("Player Name: Striker", next);
            Assert.Contains("panel: Panel_MainMenu", Shows(next)[0]);
            Assert.Contains("_lbl_Name: Tickets: 3\n_lbl_Gold: 0\n_lbl_Silver: 0\n_lbl_Bronze: 0\n", Shows(next)[1]);
        }
    }
}
