/*
 * Picks the scene builder named by the only argument, builds that scene and runs the host on
 * standard input; any other arguments print the usage and return exit code 2.
 */
using System;
using System.Collections.Generic;

public static class Program
{
    public static int Main(string[] args)
    {
        var scenes = new Dictionary<string, Action> { { "main", Scenes.Main }, { "sample", Scenes.Sample }, { "gallery", Scenes.Gallery } };
        Action build;
        if (args.Length != 1 || !scenes.TryGetValue(args[0], out build))
        {
            Console.Error.WriteLine("Usage: dotnet run --project example -- main|sample|gallery");
            return 2;
        }
        build();
        Host.Run(Console.In);
        return 0;
    }
}
