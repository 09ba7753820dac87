using System;
using UnityEngine;

namespace Example
{
    // The start: does the host's part that Unity's player would, in the game scene, one typed command
    // a line. The first argument, if any, is the folder for the saved game info.
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Application.persistentDataPath = args[0];
            }
            Scenes.Install();
            Console.WriteLine(Commands.Help);
            Console.WriteLine(Commands.Run("game"));
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                Console.WriteLine(Commands.Run(line));
            }
        }
    }
}
