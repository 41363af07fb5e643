// The example host: loads the scene, then reads commands from standard input, one a line (see README.md),
// and prints what the program does: "ExternalCall: …" for each call to the page, "Log: …", and the answers of show/tree.
using System;
using System.IO;
using UnityEngine;

public static class Example
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        string scene = args.Length > 0 ? args[0] : FindScene();
        Host.Output += Console.WriteLine;
        Host.Load(scene);
        string line;
        while ((line = Console.ReadLine()) != null) Host.Run(line);
        return 0;
    }

    /// <summary>src/Assets/Main.scene, from here or a folder above.</summary>
    static string FindScene()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "src", "Assets", "Main.scene");
                if (File.Exists(p)) return p;
            }
        }
        throw new FileNotFoundException("src/Assets/Main.scene not found");
    }
}
