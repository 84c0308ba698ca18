// The start of the program: plays the engine's part for the game. Usage:
//   Player [Scene] [--seed N] [--prefs FILE] [--old-lens]
// then one command a line on standard input (see CommandRunner).
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = null, prefs = "PlayerPrefs.txt";
            int? seed = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--seed" && i + 1 < args.Length)
                    seed = int.Parse(args[++i]);
                else if (args[i] == "--prefs" && i + 1 < args.Length)
                    prefs = args[++i];
                else if (args[i] == "--old-lens")
                    SceneSetups.OldLensChoice = true;
                else
                    scene = args[i];
            }
            var runner = new CommandRunner(prefs, seed);
            runner.Printed += Console.WriteLine;
            runner.Start(scene);
            string line;
            while (!runner.HasQuit && (line = Console.ReadLine()) != null)
                runner.Execute(line);
            if (!runner.HasQuit)
                runner.Execute("quit");
            return 0;
        }
    }
}
