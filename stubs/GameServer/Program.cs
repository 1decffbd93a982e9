// Stands in for the game's server: the protocol the game speaks (POST player and game, GET
// opponents, ranking and userranking) on http://localhost:PORT/, data kept in memory, ranking
// periods ignored.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;

/// <summary>
/// One player as the server keeps it; Json holds the latest moves they sent.
/// </summary>
internal class PlayerRecord
{
    public string Name { get; set; }
    public int Flag { get; set; }
    public string Device { get; set; }
    public int Gold { get; set; }
    public int Silver { get; set; }
    public int Bronze { get; set; }
    public int Ranked { get; set; }
    public int Skilled { get; set; }
    [JsonIgnore] public float Level { get; set; }
    [JsonIgnore] public string Json { get; set; }
}

internal static class Program
{
    private static readonly List<PlayerRecord> Players = new List<PlayerRecord>();
    private static string Message = string.Empty;

    public static int Main(string[] args)
    {
        int port = 8085;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port":
                    port = int.Parse(args[i + 1]);
                    break;
                case "--message":
                    Message = args[i + 1];
                    break;
                default:
                    Console.Error.WriteLine("usage: GameServer [--port N] [--message TEXT]");
                    return 2;
            }
        }

        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer on http://localhost:" + port + "/");

        // One request at a time, so the lists need no locking.
        while (true)
        {
            Answer(listener.GetContext());
        }
    }

    /// <summary>
    /// Fields come from the form of a POST or the query of a GET. Unknown paths and players get 404,
    /// bad fields 400.
    /// </summary>
    private static void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string route = request.HttpMethod + " " + request.Url.AbsolutePath.Trim('/');
        Console.WriteLine(route);

        string answer;
        try
        {
            NameValueCollection fields = request.HttpMethod == "POST"
                ? HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())
                : request.QueryString;
            switch (route)
            {
                case "POST player":
                    answer = PostPlayer(fields);
                    break;
                case "POST game":
                    Find(fields["Name"]).Json = fields["Json"];
                    answer = string.Empty;
                    break;
                case "GET opponents":
                    answer = Opponents(int.Parse(fields["count"]));
                    break;
                case "GET ranking":
                    answer = Ranking(fields["type"], fields["mode"]);
                    break;
                case "GET userranking":
                    answer = UserRanking(fields["name"], fields["mode"]);
                    break;
                default:
                    answer = null;
                    break;
            }
            context.Response.StatusCode = answer == null ? 404 : 200;
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException)
        {
            answer = e.Message;
            context.Response.StatusCode = 400;
        }

        byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    /// <summary>
    /// Adds or updates the player by name; the answer is the announcement, empty when there is none.
    /// </summary>
    private static string PostPlayer(NameValueCollection form)
    {
        PlayerRecord player = Find(form["Name"]);
        player.Flag = int.Parse(form["Flag"]);
        player.Level = float.Parse(form["Level"], CultureInfo.InvariantCulture);
        player.Gold = int.Parse(form["Gold"]);
        player.Silver = int.Parse(form["Silver"]);
        player.Bronze = int.Parse(form["Bronze"]);
        player.Ranked = int.Parse(form["Ranked"]);
        player.Skilled = int.Parse(form["Skilled"]);
        player.Device = form["Device"];
        return Message;
    }

    private static PlayerRecord Find(string name)
    {
        PlayerRecord player = Players.Find(p => p.Name == name);
        if (player == null)
        {
            player = new PlayerRecord { Name = name, Device = string.Empty, Level = 1 };
            Players.Add(player);
        }
        return player;
    }

    /// <summary>
    /// Up to count players that have moves, in random order.
    /// </summary>
    private static string Opponents(int count)
    {
        var chosen = Players.Where(p => p.Json != null).OrderBy(p => Random.Shared.Next()).Take(count);
        return JsonSerializer.Serialize(chosen.Select(p => new { p.Name, p.Flag, p.Level, p.Json }));
    }

    /// <summary>
    /// One row per player, or the sums per flag or per device, best first.
    /// </summary>
    private static string Ranking(string type, string mode)
    {
        IEnumerable<PlayerRecord> rows;
        switch (type)
        {
            case "user":
                rows = Players;
                break;
            case "flag":
                rows = Players.GroupBy(p => p.Flag).Select(g => Sum(g, g.Key, string.Empty));
                break;
            case "device":
                rows = Players.GroupBy(p => p.Device).Select(g => Sum(g, 0, g.Key));
                break;
            default:
                throw new ArgumentException("unknown type " + type);
        }
        return JsonSerializer.Serialize(Best(rows, mode));
    }

    private static PlayerRecord Sum(IEnumerable<PlayerRecord> group, int flag, string device)
    {
        return new PlayerRecord
        {
            Name = string.Empty,
            Flag = flag,
            Device = device,
            Gold = group.Sum(p => p.Gold),
            Silver = group.Sum(p => p.Silver),
            Bronze = group.Sum(p => p.Bronze),
            Ranked = group.Sum(p => p.Ranked),
            Skilled = group.Sum(p => p.Skilled)
        };
    }

    /// <summary>
    /// The player's 1-based position among all players and only the mode's fields.
    /// </summary>
    private static string UserRanking(string name, string mode)
    {
        List<PlayerRecord> ranking = Best(Players, mode).ToList();
        int index = ranking.FindIndex(p => p.Name == name);
        if (index < 0)
        {
            return null;
        }

        PlayerRecord player = ranking[index];
        var answer = new Dictionary<string, object> { { "Position", index + 1 } };
        if (mode == "cup")
        {
            answer["Gold"] = player.Gold;
            answer["Silver"] = player.Silver;
            answer["Bronze"] = player.Bronze;
        }
        else if (mode == "ranked")
        {
            answer["Ranked"] = player.Ranked;
        }
        else
        {
            answer["Skilled"] = player.Skilled;
        }
        return JsonSerializer.Serialize(answer);
    }

    /// <summary>
    /// Cup ranks by gold, then silver, then bronze; ranked and skilled by their points.
    /// </summary>
    private static IEnumerable<PlayerRecord> Best(IEnumerable<PlayerRecord> rows, string mode)
    {
        switch (mode)
        {
            case "cup":
                return rows.OrderByDescending(p => p.Gold).ThenByDescending(p => p.Silver).ThenByDescending(p => p.Bronze);
            case "ranked":
                return rows.OrderByDescending(p => p.Ranked);
            case "skilled":
                return rows.OrderByDescending(p => p.Skilled);
            default:
                throw new ArgumentException("unknown mode " + mode);
        }
    }
}
