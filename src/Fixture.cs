using UnityEngine;

/// <summary>
/// One cup match between two entrants. Cup simulates every fixture except the player's own.
/// </summary>
public class Fixture
{
    public Opponent Home { get; private set; }
    public Opponent Away { get; private set; }

    public Fixture(Opponent home, Opponent away)
    {
        Home = home;
        Away = away;
    }

    /// <summary>
    /// Returns {winner, loser}. Each side wins in proportion to its level, e.g. levels 3 and 1
    /// give the first side three chances in four.
    /// </summary>
    public Opponent[] Simulate()
    {
        if (Random.Range(0f, Home.Level + Away.Level) < Home.Level)
        {
            return new Opponent[] { Home, Away };
        }
        return new Opponent[] { Away, Home };
    }
}
