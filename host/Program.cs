/*
 * Runs the game without a window. It reads option pairs from the command line, builds the scene
 * and runs a few opening frames. It then reads one command per line from standard input until
 * input ends, a quit command arrives or the game asks to quit. Execute turns each line into an
 * input or a query. Commands that act on the game are followed by FramesPerCommand frames, wait
 * runs its own frame count and show only prints. Preferences are saved whenever the command loop
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. Builds the scene, runs frames of 1/60 s and takes the
/// player's input as typed commands, one a line, from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Frames run after each command, so its effects land before the next one is read.
    /// </summary>
    public const int FramesPerCommand = 5;

    public static int Main(string[] args)
    {
        // Options come as flag and value pairs. Because the loop needs i + 1 inside the array, a
        // trailing flag with no value is silently ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs":
                    PlayerPrefs.Path = args[i + 1];
                    break;
                case "--seed":
                    // A value that is not an integer throws from int.Parse here, before the scene
                    // exists.
                    UnityEngine.Random.InitState(int.Parse(args[i + 1]));
                    break;
                case "--language":
                    // Parsing ignores case, so "english" and "English" pick the same member.
                    Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1], true);
                    break;
                case "--server":
                    Constants.ServerUrl = args[i + 1];
                    break;
                default:
                    Console.Error.WriteLine("usage: Host [--prefs FILE] [--seed N] [--language NAME] [--server URL]");
                    // Exit code 2 means an unknown flag; nothing has been built yet, so no
                    // preferences are saved.
                    return 2;
            }
        }

        Scene.Build();
        // These opening frames let the scene's start-up run before the first command is read.
        Frames(FramesPerCommand);

        string line;
        // All the work is in the condition. It stops on a quit request, on end of input (ReadLine
        // gives null) or when Execute returns false.
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null && Execute(line))
        {
        }

        PlayerPrefs.Save();
        return 0;
    }

    public static void Frames(int count)
    {
        // Stops early if a frame requested quit, so no further frames run after it.
        for (int i = 0; i < count && !Application.QuitRequested; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Runs one command line; false at quit.
    /// </summary>
    public static bool Execute(string line)
    {
        // The line splits into at most three pieces, so the last argument keeps its inner spaces:
        // "type Name Ann Lee" gives "type", "Name" and "Ann Lee".
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }

        // The key joins the verb and its argument count: "tap 10 20" becomes "tap/2". A known verb
        // with the wrong count reaches the default branch.
        switch (words[0] + "/" + (words.Length - 1))
        {
            case "tap/2":
                Input.Tap(new Vector3(Number(words[1]), Number(words[2]), 0));
                break;
            case "press/1":
                UIControl control = Active<UIControl>(words[1]);
                if (control != null) control.Press();
                break;
            case "type/2":
                UITextField field = Active<UITextField>(words[1]);
                if (field != null) field.Text = words[2];
                break;
            case "key/1":
                Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "wait/1":
                // Seconds become frames at 60 per second: "wait 0.5" runs 30 frames. It returns
                // early so the usual extra frames are not added.
                Frames(Mathf.RoundToInt(Number(words[1]) * 60));
                return true;
            case "show/0":
                Show();
                return true;
            case "quit/0":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                return true;
        }

        // Reached by tap, press, type and key, even when press or type found no object.
        Frames(FramesPerCommand);
        return true;
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static T Active<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        T component = go == null ? null : go.GetComponent<T>();
        if (component == null)
        {
            Console.WriteLine("no active " + typeof(T).Name + " named " + name);
        }
        return component;
    }

    /// <summary>
    /// What a player would see: state, menu panel, cameras, texts and sounds.
    /// </summary>
    public static void Show()
    {
        GameObjectPool pool = GameObjectPool.Instance;
        // The state machine can be missing early on, so it is checked before CurrentState is read.
        var state = pool.EntityGameManager.GetFSM() == null ? null : pool.EntityGameManager.GetFSM().CurrentState;
        UIPanel panel = pool.PanelManager_Menu.CurrentPanel;

        Console.WriteLine("state: " + (state == null ? "none" : state.GetType().Name));
        Console.WriteLine("panel: " + (panel == null ? "none" : panel.name));
        Console.WriteLine("cameras: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Camera>().Select(c => c.name)));
        foreach (SpriteText text in UnityEngine.Object.FindObjectsOfType<SpriteText>())
        {
            // Labels with empty text are skipped to keep the listing short.
            if (!string.IsNullOrEmpty(text.Text))
            {
                Console.WriteLine(text.name + ": " + text.Text);
            }
        }
        IEnumerable<string> sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.clip != null).Select(s => s.clip.name);
        Console.WriteLine("sounds: " + string.Join(" ", sounds));
    }
}
