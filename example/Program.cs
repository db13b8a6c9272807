// The host: plays the engine's part for the game's scripts. It builds scene 0, steps the game
// clock, and passes taps and button presses in from standard input, one command a line. An
// optional argument names the device language (for example: Russian).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        SystemLanguage language = args.Length > 0 ? Enum.Parse<SystemLanguage>(args[0], true) : SystemLanguage.English;
        GameScene.Start(language);
        Host.Wait(1.5f);
        Console.WriteLine(Commands.Usage);
        Console.WriteLine(Commands.State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("$ " + line.Trim());
            string error = Commands.Run(line);
            if (error != null)
            {
                Console.WriteLine(error);
            }
            Console.WriteLine(Commands.State());
        }
    }
}
