/*
 * Starts the game's scene (or, with "text TEXT", the text scene), runs one second of frames, then
 * reads a player's commands from standard input and prints the screen after each.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "text")
        {
            Scene.BuildText(args[1]);
        }
        else
        {
            Scene.Build();
        }
        Scene.Wait(1);
        Console.Write(Scene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Scene.Run(line.Trim());
                Console.WriteLine();
                Console.Write(Scene.Screen());
            }
        }
    }
}
