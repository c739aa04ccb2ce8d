/*
 * Reads game commands from standard input, one per line, and drives the game through Player,
 * echoing each command before running it. Main starts the game on a data folder, splits each line
 * into words and passes them to Run, which picks the action from the first word. Malformed
 * arguments are reported as a bad command. An exception thrown inside a script method called by
 * reflection is printed, and the loop goes on until input ends.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game: builds the scenes, runs 1/60 s frames and feeds the commands
/// read from standard input, one a line, printing what the screen would show.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument, if given, is the data folder; otherwise a fixed folder under the
        // system temp path is used.
        string dataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "tiles-example");
        Player.Start(dataPath);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Double-quoted text stays one word with its quotes removed, e.g. friend 1 "Some Name"
            // 500 42 gives five words. A blank line gives no words and is skipped without an echo.
            string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
            if (words.Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                try
                {
                    Run(words);
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
                {
                    // Parse errors, missing words (an index past the end of words) and numbers out
                    // of range all land here.
                    Console.WriteLine("bad command: " + line.Trim());
                }
                catch (TargetInvocationException e)
                {
                    // As in the editor's console: a script's exception is shown and the game goes on.
                    Console.WriteLine(e.InnerException);
                }
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "scene":
                int scene = int.Parse(words[1]);
                // Only the five scene numbers Scenes declares, Home 0 through Tutorial 4, pass
                // this check.
                if (scene < Scenes.Home || scene > Scenes.Tutorial)
                {
                    throw new ArgumentException("no such scene");
                }
                Player.Load(scene);
                break;
            case "seed":
                // Seeding makes later UnityEngine.Random draws repeat from run to run.
                UnityEngine.Random.InitState(int.Parse(words[1]));
                break;
            case "wait":
                // Invariant culture makes a dot the decimal separator whatever the machine's
                // locale.
                Frames.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "drag":
                // Each word after drag is a row,column pair: "drag 0,0 0,1 1,1" gives the cells
                // {0,0}, {0,1} and {1,1}. A word without a comma gives a one-element array, and
                // Player.Drag then throws IndexOutOfRangeException, reported as a bad command.
                int[][] cells = words.Skip(1).Select(w => w.Split(',').Select(int.Parse).ToArray()).ToArray();
                if (cells.Length == 0 || !Player.Drag(cells))
                {
                    // Printed for a drag with no cells, or when the first cell holds no tile, in
                    // which case nothing was sent to the game.
                    Console.WriteLine("no tile at " + (cells.Length == 0 ? "(none)" : words[1]));
                }
                break;
            case "click":
                // The argument must have the form Type.Method, e.g. MainUiScript.ShowPause.
                string[] parts = words[1].Split('.');
                if (parts.Length != 2 || !Player.Click(parts[0], parts[1]))
                {
                    Console.WriteLine("nothing to click: " + words[1]);
                }
                break;
            case "key":
                // Enum.Parse takes a KeyCode member name such as Escape; an unknown name throws
                // ArgumentException.
                Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "board":
                Console.Write(Player.Board());
                break;
            case "friend":
                // The words are rank, name, score and id, in that order.
                Console.WriteLine(Player.Friend(int.Parse(words[1]), words[2], long.Parse(words[3]), words[4]));
                break;
            case "leaderboard":
                GameCenterClass.CreateInstance().ShowLeaderboard();
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
    }
}
