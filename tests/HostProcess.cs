using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// The command lists the host tests share, and the reading of what the host printed.
/// </summary>
public static class HostCommands
{
    /// <summary>
    /// The game's strings are loaded once, before tests on several threads read them.
    /// </summary>
    [ModuleInitializer]
    internal static void LoadStrings()
    {
        Strings.Get(StringsKeys.Button_Ok);
    }

    public static readonly string[] NewPlayer = { "type Name Tester", "press OkEvent", "press CountryItem(Clone)", "press OkEvent" };
    public static readonly string[] ToQuickMatch = { "press To_Panel_ModeSelection", "press QuickMatch", "wait 1" };
    public static readonly string[] ToOnlineModes = { "press To_Panel_ModeSelection", "press To_Panel_OnlineModeSelection" };

    /// <summary>
    /// Turns that work in either role: on a kick the first tap aims at the spot and the second hits
    /// the ball at half power, so it lands there; on a save the first tap dives to the spot.
    /// </summary>
    public static string[] Turns(int count, string spot)
    {
        return Enumerable.Repeat(new[] { "tap " + spot, "wait 0.92", "tap 400 240", "wait 4.5" }, count).SelectMany(t => t).ToArray();
    }

    /// <summary>
    /// The output of each show, in order.
    /// </summary>
    public static string[] Shows(string output)
    {
        return output.Split("state: ").Skip(1).ToArray();
    }
}

/// <summary>
/// Starts the built host/ as its own process, so each run is a fresh game as on a device: commands
/// go in on standard input, standard output comes back. The prefs file lives as long as this object.
/// </summary>
public sealed class HostProcess : IDisposable
{
    public string PrefsPath { get; } = Path.Combine(Path.GetTempPath(), "fk-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    private readonly string[] _args;

    /// <summary>
    /// Without --server the game talks to a closed loopback port, so no test reaches a server
    /// another test started.
    /// </summary>
    public HostProcess(params string[] args)
    {
        _args = Array.IndexOf(args, "--server") >= 0 ? args : Concat(args, "--server", "http://localhost:" + FreePort() + "/");
    }

    /// <summary>
    /// Sends the commands (each a command or a list of them), then quit, and returns everything
    /// the host printed.
    /// </summary>
    public string Run(params object[] commands)
    {
        var output = new StringBuilder();
        using (Process process = Start("Host.dll", Concat(_args, "--prefs", PrefsPath), output))
        {
            foreach (string command in commands.SelectMany(c => c as IEnumerable<string> ?? new[] { (string)c }))
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.WriteLine("quit");
            process.StandardInput.Close();
            Stop(process, 60000);
        }
        lock (output)
        {
            return output.ToString();
        }
    }

    public void Dispose()
    {
        File.Delete(PrefsPath);
    }

    internal static Process Start(string dll, string[] args, StringBuilder output)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
        foreach (string arg in args)
        {
            info.ArgumentList.Add(arg);
        }
        var process = new Process { StartInfo = info };
        DataReceivedEventHandler append = (sender, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        process.OutputDataReceived += append;
        process.ErrorDataReceived += append;
        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    internal static void Stop(Process process, int timeoutMs)
    {
        if (!process.WaitForExit(timeoutMs))
        {
            process.Kill(true);
            throw new TimeoutException(process.StartInfo.ArgumentList[0] + " did not end in " + timeoutMs + " ms");
        }
        // Waits for the output readers to reach the end.
        process.WaitForExit();
    }

    internal static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    internal static string[] Concat(string[] first, params string[] second)
    {
        var all = new string[first.Length + second.Length];
        first.CopyTo(all, 0);
        second.CopyTo(all, first.Length);
        return all;
    }
}

/// <summary>
/// The server stand-in (stubs/GameServer) on a free loopback port, for the tests of the online
/// modes; pass Url to the host as --server.
/// </summary>
public sealed class ServerProcess : IDisposable
{
    private static readonly HttpClient Http = new HttpClient();
    private readonly Process _process;
    private readonly StringBuilder _output = new StringBuilder();
    public int Port { get; } = HostProcess.FreePort();
    public string Url { get { return "http://localhost:" + Port + "/"; } }

    public ServerProcess(params string[] args)
    {
        _process = HostProcess.Start("GameServer.dll", HostProcess.Concat(new[] { "--port", Port.ToString() }, args), _output);
        // Ready once it says so: a connection made while HttpListener.Start runs can crash the server.
        for (int i = 0; !Output.Contains("GameServer on "); i++)
        {
            if (i == 200 || _process.HasExited)
            {
                Dispose();
                throw new InvalidOperationException("GameServer did not start: " + Output);
            }
            Thread.Sleep(50);
        }
    }

    public string Output { get { lock (_output) return _output.ToString(); } }

    /// <summary>
    /// Posts a form of field names and values to the path, as the game does.
    /// </summary>
    public void Post(string path, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            form[fields[i]] = fields[i + 1];
        }
        Http.PostAsync(Url + path, new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Posts a game of the player with these moves, by default the first bundled opponent's
    /// recorded moves (src/Resources/moves.json).
    /// </summary>
    public void PostGame(string name, string moves = null)
    {
        if (moves == null)
        {
            string bundled = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "moves.json"));
            moves = JsonDocument.Parse(bundled).RootElement[0].GetProperty("json")[0].GetRawText();
        }
        Post("game", "Name", name, "Json", moves);
    }

    public string Get(string pathAndQuery)
    {
        return Http.GetStringAsync(Url + pathAndQuery).Result;
    }

    public void Dispose()
    {
        if (!_process.HasExited)
        {
            _process.Kill(true);
        }
        _process.WaitForExit();
        _process.Dispose();
    }
}
