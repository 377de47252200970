using System;
using UnityEngine;

namespace Example
{
    // The start. It does Unity's part and no more: builds the boot scene and each scene the game
    // loads (Host), runs frames, and reads typed lines from standard input, printing after each
    // what the screen shows (ScreenPrinter). Ends at the end of input or when the game quits.
    public static class Program
    {
        public static void Main()
        {
            string saveDir = Environment.GetEnvironmentVariable("SAVE_DIR");
            if (!string.IsNullOrEmpty(saveDir)) Application.persistentDataPath = saveDir;
            Console.WriteLine("commands: click PATH | down PATH | up PATH | drag PATH DX | key KEYCODE | wait SECONDS | focus off|on | official | sdk METHOD [MESSAGE]");
            Host.Boot();
            var screen = new ScreenPrinter();
            screen.Print();
            string line;
            while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line);
                try { Host.Run(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
                screen.Print();
            }
            // The end of input closes the game, as the host does.
            Application.Quit();
            Console.WriteLine("game closed");
        }
    }
}
