// Stands in for the Unity engine: Application, SystemLanguage, RuntimePlatform, Debug, Gizmos, AddComponentMenu.
using System;

namespace UnityEngine;

public static class Application
{
    public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
    /// <summary>
    /// Always Android here, whatever the host; Unity reports the platform the player actually runs
    /// on.
    /// </summary>
    public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

    // Own API: true once the game asked to quit; host/ ends then.
    public static bool QuitRequested { get; private set; }

    public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

    /// <summary>
    /// Here this only sets QuitRequested and prints; Unity's Quit ends the running player and is
    /// ignored in the editor.
    /// </summary>
    public static void Quit()
    {
        QuitRequested = true;
        Console.WriteLine("Application.Quit");
    }
}

public enum RuntimePlatform
{
    OSXEditor = 0,
    OSXPlayer = 1,
    WindowsPlayer = 2,
    WindowsEditor = 7,
    IPhonePlayer = 8,
    Android = 11,
    LinuxPlayer = 13,
    LinuxEditor = 16,
    WebGLPlayer = 17
}

public enum SystemLanguage
{
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
    Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
    Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
    Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
    ChineseTraditional, Unknown
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    public static void LogException(Exception exception) { LogError(exception); }

    // Editor-only drawing: nothing to see without the editor.
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
}

// Editor-only drawing: nothing to see without the editor.
public static class Gizmos
{
    public static Color color { get; set; } = Color.white;
    public static void DrawLine(Vector3 from, Vector3 to) { }
    public static void DrawSphere(Vector3 center, float radius) { }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName) { }
}
