using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The cup's rules through Cup's own code in the shared scene: a match is won with one goal and
/// lost with none (0-0: a tie counts as a loss).
/// </summary>
[Collection(SceneFixture.Collection)]
public class CupTests
{
    public CupTests(SceneFixture scene)
    {
    }

    /// <summary>
    /// Rounds as "round:other fixtures", "x" once the player plays for third place. Champion and
    /// third: "me", "opp" (the player's last opponent), "other" (a side of the other fixture).
    /// </summary>
    [Theory]
    [InlineData("WWWW", "RoundOf8:7 QuarterFinal:3 SemiFinal:1 Final:1", Medal.Gold, 3, "me", "other")]
    [InlineData("WWWL", "RoundOf8:7 QuarterFinal:3 SemiFinal:1 Final:1", Medal.Silver, 2, "opp", "other")]
    [InlineData("WWLW", "RoundOf8:7 QuarterFinal:3 SemiFinal:1 Final:1x", Medal.Bronze, 1, "other", "me")]
    [InlineData("WWLL", "RoundOf8:7 QuarterFinal:3 SemiFinal:1 Final:1x", Medal.None, 0, "other", "opp")]
    [InlineData("WL", "RoundOf8:7 QuarterFinal:3", Medal.None, 0, null, null)]
    public void ResultsLeadThroughTheRoundsToTheMedal(string results, string rounds, Medal medal, int tickets, string champion, string third)
    {
        var seen = new List<string>();
        Fixture last = null;
        IList<Fixture> others = null;
        Cup.NextRoundHandler onRound = (round, player, list, eliminated) =>
        {
            seen.Add(round + ":" + list.Count + (eliminated ? "x" : ""));
            last = player;
            others = list.ToList();
        };
        var won = new List<Medal>();
        Opponent[] podium = null;
        Cup.EndOfCupHandler onEnd = (m, first, bronze) => { won.Add(m); podium = new[] { first, bronze }; };
        Cup.OnNextRound += onRound;
        Cup.OnCupEnd += onEnd;
        try
        {
            var player = PlayerManager.Instance.LocalPlayer;
            int ticketsBefore = player.Tickets;
            int[] medalsBefore = { player.Gold, player.Silver, player.Bronze };
            OpponentManager.Instance.Reset();
            for (int i = 1; i <= 15; i++)
            {
                OpponentManager.Instance.AddOpponent(new Opponent("Opp" + i, 98 + i, i));
            }
            MatchManager.Instance.PlayGameMode(GameModeType.Cup);
            var cup = (Cup)MatchManager.Instance.CurrentGameMode;

            foreach (char result in results)
            {
                Assert.False(cup.Exit());
                // The bracket state readies each match; the player kicks first here.
                do
                {
                    cup.PrepareForNextMatch();
                } while (cup.GetCurrentTurn() != Teams.TeamA);
                if (result == 'W')
                {
                    cup.ScoreGoal(10);
                }
                cup.OnMatchEnd();
            }

            Assert.Equal(rounds, string.Join(" ", seen));
            Assert.True(cup.Exit());
            Assert.Equal(new[] { medal }, won);
            Assert.Equal(tickets, player.Tickets - ticketsBefore);
            int[] medalsAfter = { player.Gold, player.Silver, player.Bronze };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(medalsBefore[i] + ((int)medal == i ? 1 : 0), medalsAfter[i]);
            }
            string[] expected = { champion, third };
            for (int i = 0; i < 2 && champion != null; i++)
            {
                string[] names = expected[i] == "me" ? new[] { player.PlayerName }
                    : expected[i] == "opp" ? new[] { last.Away.Name }
                    : new[] { others[0].Home.Name, others[0].Away.Name };
                Assert.Contains(podium[i].Name, names);
            }
        }
        finally
        {
            // Leaving resets the cup for the next case.
            MatchManager.Instance.QuitMatch();
            Cup.OnNextRound -= onRound;
            Cup.OnCupEnd -= onEnd;
        }
    }
}
