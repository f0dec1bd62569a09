using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, as Unity does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs, repeatable draws and English, and plays a scene through the host's commands.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    /// <summary>Builds the scene and runs its first frame, as the host program does.</summary>
    protected static void Start(Action scene)
    {
        scene();
        Host.Frame();
    }

    protected static void Click(params string[] names)
    {
        foreach (var name in names)
        {
            // Each click must return null; the first that does not fails the test, and the
            // remaining names are never clicked.
            Assert.Null(Host.Click(name));
        }
    }

    protected static List<string> Screen
    {
        get { return Host.Show(); }
    }

    protected static int Count(string line)
    {
        // Only whole-line matches count, against a fresh Host.Show() result.
        return Screen.Count(l => l == line);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Printed(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so that a throwing action does not leave later tests printing
            // into this discarded writer.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
