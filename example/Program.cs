// Starts the game at the main menu and reads the host's commands, one a line, printing the status
// line after each (see Game.cs and the README).
using System;

public static class Program
{
    public static void Main()
    {
        Game.Start();
        Console.WriteLine(Game.Status());
        string line;
        while (!UnityEngine.Engine.Quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(Game.Do(line));
        if (UnityEngine.Engine.Quitting) Console.WriteLine("the game has quit");
    }
}
