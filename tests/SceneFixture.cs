using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One scene built in this test process, shared by the tests of the "Scene" collection: the game's
/// singletons and static events live as long as the process, as in the engine. The player has a
/// name and a country, so the scene stands at the main menu.
/// </summary>
public sealed class SceneFixture : IDisposable
{
    public const string Collection = "Scene";

    private readonly string _prefs = Path.Combine(Path.GetTempPath(), "fk-scene-" + Guid.NewGuid().ToString("N") + ".txt");

    public SceneFixture()
    {
        PlayerPrefs.Path = _prefs;
        UnityEngine.Random.InitState(1);
        Constants.ServerUrl = "http://localhost:" + HostProcess.FreePort() + "/";
        Scene.Build();
        Program.Frames(Program.FramesPerCommand);
        Run(HostCommands.NewPlayer);
    }

    /// <summary>
    /// Runs host commands in this process and returns what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Execute(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public void Dispose()
    {
        File.Delete(_prefs);
    }
}

[CollectionDefinition(SceneFixture.Collection)]
public class SceneCollection : ICollectionFixture<SceneFixture>
{
}
