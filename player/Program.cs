/*
 * Builds the scene named by the first argument, or "game", prints it, then runs each input line
 * until input ends or quit is asked.
 */
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Player.Setup(args.Length > 0 ? args[0] : "game");
        Console.Write(Engine.Render());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Player.Execute(line);
        return 0;
    }
}
