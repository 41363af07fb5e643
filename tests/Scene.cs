// Loads src/Assets/Main.scene for a test and drives it with the example's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so this constructor reloads the scene in a 1280x720
/// window before every test of every derived class.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// Found once, when the class is first used, and shared by all tests.
    /// </summary>
    static readonly string scene = FindScene();

    protected SceneTest()
    {
        Screen.SetResolution(1280, 720, false);
        Host.Load(scene);
    }

    static string FindScene()
    {
        // Walks up from the test binary's folder toward the file-system root and takes the first
        // src/Assets/Main.scene found; reaching the root without one throws.
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            string p = Path.Combine(d.FullName, "src", "Assets", "Main.scene");
            if (File.Exists(p)) return p;
        }
        throw new FileNotFoundException("src/Assets/Main.scene");
    }

    /// <summary>Runs example commands, one a line.</summary>
    protected static void Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Host.Run(line);
    }

    protected static GameObject Obj(string path)
    {
        GameObject go = Host.Resolve(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }

    protected static T Get<T>(string path) where T : class { return Obj(path).GetComponent<T>(); }

    /// <summary>
    /// Keeps only external-call log lines and cuts the 14-character "ExternalCall: " prefix, so
    /// "ExternalCall: GetListRoute()" gives "GetListRoute()".
    /// </summary>
    protected static string[] Calls() { return Host.Lines.Where(l => l.StartsWith("ExternalCall: ")).Select(l => l.Substring(14)).ToArray(); }

    /// <summary>No exception or error was logged.</summary>
    protected static void NoErrors()
    {
        // A line with any of the three prefixes fails the test, with all matching lines in the
        // message.
        string[] bad = Host.Lines.Where(l => l.StartsWith("Log: Exception") || l.StartsWith("Log: Error") || l.StartsWith("Error")).ToArray();
        Assert.True(bad.Length == 0, string.Join("\n", bad));
    }
}
