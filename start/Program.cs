using System;
using UnityEngine;

/// <summary>
/// Runs the game headless: builds the scene, then takes one command per line from standard
/// input until quit or the end of input. With no input at all it shows the login screen for a
/// few seconds.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Engine.Reset();
        GameScene.Build();
        bool anyInput = false;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            anyInput = true;
            if (line == "quit")
            {
                break;
            }
            string output = GameScene.Execute(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        if (!anyInput)
        {
            Engine.Run(3f);
            Console.WriteLine(GameScene.Execute("show"));
        }
        return 0;
    }
}
