// Stands in for the Unity engine: PlayerPrefs (kept in a JSON file), Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs
{
    private sealed class Store
    {
        public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
    }

    private static Store _store = new Store();
    private static string _path;

    // Own API: the file the preferences live in; setting it reads the file (none: empty).
    public static string Path
    {
        get { return _path; }
        set
        {
            _path = value;
            // Unlike Unity, which keeps preferences per application without any path, nothing is
            // read until Path is set, and with no Path, Save writes nothing.
            _store = value != null && File.Exists(value) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(value)) : new Store();
        }
    }

    public static int GetInt(string key) { return GetInt(key, 0); }
    public static int GetInt(string key, int defaultValue) { return _store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
    public static string GetString(string key, string defaultValue) { return _store.Strings.TryGetValue(key, out string v) ? v : defaultValue; }

    public static void SetInt(string key, int value)
    {
        DeleteKey(key);
        _store.Ints[key] = value;
    }

    public static void SetString(string key, string value)
    {
        DeleteKey(key);
        _store.Strings[key] = value;
    }

    public static void DeleteKey(string key)
    {
        _store.Ints.Remove(key);
        _store.Strings.Remove(key);
    }

    public static void DeleteAll() { _store = new Store(); }

    public static void Save()
    {
        if (_path != null)
        {
            File.WriteAllText(_path, JsonSerializer.Serialize(_store));
        }
    }
}

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }

    public string text { get; }
}

// Loads text assets from the Resources folder beside the program (.json or .txt).
public static class Resources
{
    private static readonly string[] Extensions = { ".json", ".txt" };

    private static string Root { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"); } }

    public static Object Load(string path)
    {
        // Only .json and .txt files are found, the .json one first when both exist. Unity also
        // loads other asset types and extensions.
        string file = Extensions.Select(e => System.IO.Path.Combine(Root, path) + e).FirstOrDefault(File.Exists);
        return file == null ? null : Read(file);
    }

    public static Object[] LoadAll(string path)
    {
        string dir = System.IO.Path.Combine(Root, path);
        if (!Directory.Exists(dir))
        {
            return new Object[0];
        }
        return Directory.GetFiles(dir).Where(f => Extensions.Contains(System.IO.Path.GetExtension(f))).OrderBy(f => f, StringComparer.Ordinal).Select(Read).ToArray();
    }


    private static Object Read(string file)
    {
        return new TextAsset(File.ReadAllText(file)) { name = System.IO.Path.GetFileNameWithoutExtension(file) };
    }
}
