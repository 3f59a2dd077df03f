using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the engine's host part: loads the scene over the saved PlayerPrefs, starts it, and turns
/// each typed line into what a player does, running a frame and printing the screen after each.
/// </summary>
public static class Program
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double lastFrame;

    public static void Main(string[] args)
    {
        PlayerPrefs.Load(args.Length > 0 ? args[0] : "playerprefs.txt");
        var scene = new Scene();
        scene.Start();
        Frame(scene);
        Console.WriteLine(scene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var command = line.Trim();
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            {
                var end = clock.Elapsed.TotalSeconds + seconds;
                while (clock.Elapsed.TotalSeconds < end)
                {
                    Thread.Sleep(33);
                    Frame(scene);
                }
            }
            else if (command == "pause")
            {
                scene.Send("OnApplicationPause", true);
                PlayerPrefs.Save();
            }
            else if (command == "resume")
            {
                scene.Send("OnApplicationPause", false);
            }
            else if (!scene.Press(command))
            {
                Console.WriteLine("unknown command: " + command);
            }
            Frame(scene);
            Console.WriteLine(scene.Screen());
        }
        PlayerPrefs.Save();
    }

    /// <summary>A frame whose deltaTime is the real time since the last, at most 1/3 s as in Unity.</summary>
    static void Frame(Scene scene)
    {
        var now = clock.Elapsed.TotalSeconds;
        scene.Frame((float)Math.Min(now - lastFrame, 1 / 3.0));
        lastFrame = now;
    }
}
