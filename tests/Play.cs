/*
 * Builds an isolated game session for each test. A snapshot of the game assembly's writable
 * statics is taken once and restored on every construction. Settings and cache go to a new temp
 * folder, and the host starts writing to a shared buffer. An optional scene is loaded and run for
 * one frame. Do returns only what its commands printed, and Dispose resets the engine and deletes
 * the folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh player for each test: its own saved settings and cache, the game's statics as at launch,
// the host's scenes, and the host's commands.
public class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    int mark;

    // The game's statics as the program starts.
    static readonly Dictionary<FieldInfo, object> launch = new Dictionary<FieldInfo, object>();

    static Play()
    {
        foreach (Type t in typeof(GameButClick).Assembly.GetTypes())
        {
            // Open generic types are skipped, since their static fields cannot be read without
            // type arguments.
            if (t.ContainsGenericParameters) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Constants, readonly fields and delegate-typed fields are left out of the
                // snapshot.
                if (!f.IsLiteral && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)) launch[f] = f.GetValue(null);
            }
        }
    }

    public Play(string scene = null, Dictionary<string, int> prefs = null)
    {
        Directory.CreateDirectory(folder);
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> f in launch) f.Key.SetValue(null, f.Value);
        AMEvents.Ad.Banner.adDisabled = false;
        Application.networkSwitch = true;
        Screen.width = 1280;
        Screen.height = 720;
        // Settings and cache are redirected before prefs are seeded, so SetInt writes into this
        // test's own file.
        PlayerPrefs.FilePath = Path.Combine(folder, "prefs.txt");
        Caching.FolderPath = Path.Combine(folder, "cache");
        if (prefs != null)
        {
            foreach (KeyValuePair<string, int> p in prefs) PlayerPrefs.SetInt(p.Key, p.Value);
        }
        Host.Start(output);
        if (scene != null)
        {
            Engine.LoadScene(scene);
            Engine.Frame();
        }
    }

    public string Log { get { return output.ToString(); } }

    // What was printed since the last call.
    public string Since()
    {
        string all = output.ToString();
        // mark is the length already returned. For example, with output "abc" and mark 1, this
        // returns "bc" and sets mark to 3.
        string part = all.Substring(mark);
        mark = all.Length;
        return part;
    }

    public string Do(params string[] commands)
    {
        // Discards earlier output so the result holds only these commands' prints.
        Since();
        foreach (string c in commands) Host.Execute(c);
        return Since();
    }

    public GameObject Get(string name) { return Engine.FindAny(name); }

    public T Get<T>(string name) where T : class { return Engine.FindAny(name).GetComponent<T>(); }

    public string Folder { get { return folder; } }

    public void Dispose()
    {
        Engine.Reset();
        // Only IOException is swallowed; a folder that cannot be deleted is left behind without
        // failing the test.
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
