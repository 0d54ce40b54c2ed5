// The start: plays Unity's part for the game's scripts. Makes the global objects and the main menu, then runs
// the frames and the player's commands from standard input, one a line, to the end of input or "quit".
using System;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            var host = GameHost.Start();
            string line;
            while (!host.Ended && (line = Console.ReadLine()) != null)
                host.Execute(line);
        }
    }
}
