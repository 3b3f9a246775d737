// The Unity player's part: creates the scene's one object, runs frames of 20 ms and reads commands
// from standard input (see README.md). Every command runs one frame after it.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Drives the player from standard input: builds the GameManager object, runs one frame, then for
/// each command line calls the matching EnginePlayer method, prints any error text it returns and
/// runs one more frame, until quit, end of input or EnginePlayer.Quitting.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        new GameObject("GameManager").AddComponent<GameManager>();
        EnginePlayer.Frame();
        string line;
        while (!EnginePlayer.Quitting && (line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without running a frame.
            if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
            string arg = parts.Length > 1 ? parts[1].Trim() : null;
            string error = null;
            switch (parts[0])
            {
                case "wait": EnginePlayer.Wait(int.Parse(arg)); break;
                case "click": error = EnginePlayer.Click(arg); break;
                case "toggle":
                    // The last space splits name from state, so names may hold spaces: "Sound Btn
                    // on" gives "Sound Btn" and true, and any other state word gives false.
                    int at = arg.LastIndexOf(' ');
                    error = EnginePlayer.Toggle(arg.Substring(0, at), arg.Substring(at + 1) == "on");
                    break;
                case "slide":
                    int sp = arg.LastIndexOf(' ');
                    error = EnginePlayer.Slide(arg.Substring(0, sp), float.Parse(arg.Substring(sp + 1), CultureInfo.InvariantCulture));
                    break;
                case "key": EnginePlayer.Key(arg); break;
                case "show": Console.Write(EnginePlayer.Show(arg)); break;
                // Returns at once, with no frame after it.
                case "quit": return;
                default: error = "unknown command: " + parts[0]; break;
            }
            if (error != null) Console.WriteLine(error);
            EnginePlayer.Frame();
        }
    }
}
