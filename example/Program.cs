// Does the engine's part: loads the menu scene, then reads the user's commands from standard input
// until it ends or the game quits. Debug.Log goes to standard error.
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Load();
            string line;
            while (Application.isPlaying && (line = System.Console.ReadLine()) != null) { Commands.Run(line, System.Console.Out); }
        }
    }
}
