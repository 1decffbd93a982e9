using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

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
    /// Sends the commands, then quit, and returns everything the host printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        var output = new StringBuilder();
        using (Process process = Start("Host.dll", Concat(_args, "--prefs", PrefsPath), output))
        {
            foreach (string command in commands)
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
    private readonly Process _process;
    private readonly StringBuilder _output = new StringBuilder();
    public int Port { get; } = HostProcess.FreePort();
    public string Url { get { return "http://localhost:" + Port + "/"; } }

    public ServerProcess(params string[] args)
    {
        _process = HostProcess.Start("GameServer.dll", HostProcess.Concat(new[] { "--port", Port.ToString() }, args), _output);
        // Ready once the port takes a connection.
        for (int i = 0; ; i++)
        {
            try
            {
                using (new TcpClient("localhost", Port)) { }
                return;
            }
            catch (SocketException)
            {
                if (i == 100 || _process.HasExited)
                {
                    Dispose();
                    throw new InvalidOperationException("GameServer did not start: " + Output);
                }
                Thread.Sleep(100);
            }
        }
    }

    public string Output { get { lock (_output) return _output.ToString(); } }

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
