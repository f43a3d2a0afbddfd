using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: loads MainScene and plays the input lines (from the file named by the first
/// argument, else standard input) as the user's input; each frame prints what the game logs.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        UnityEngine.Random.InitState(7);
        MainScene.Load();
        Host.MouseMove(Screen.width / 2f, Screen.height / 2f);

        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
            {
                Console.WriteLine("> " + line.Trim());
            }
            if (!Host.Command(line))
            {
                Console.Error.WriteLine("Unknown input: " + line);
                return 1;
            }
        }
        return 0;
    }
}
