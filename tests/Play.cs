using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the example does, on a data folder of the test's own and a fixed seed,
/// and reads the screen back: the tiles, the texts, what is shown, what was printed.
/// </summary>
static class Play
{
    public static string Folder;
    static StringWriter log;

    /// <summary>A fresh program on a new data folder.</summary>
    public static void Start(int seed = 7)
    {
        Folder = Path.Combine(Path.GetTempPath(), "tiles-test-" + Guid.NewGuid().ToString("N"));
        Again(seed);
    }

    /// <summary>
    /// A new start on the same data folder: a new process would begin with the game's singletons
    /// unset, so they are unset here too.
    /// </summary>
    public static void Again(int seed = 7)
    {
        foreach (FieldInfo f in typeof(GameMain).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsInitOnly && !f.IsLiteral && !f.FieldType.IsValueType))
        {
            f.SetValue(null, null);
        }
        Console.SetOut(log = new StringWriter());
        Player.Start(Folder);
        UnityEngine.Random.InitState(seed);
    }

    public static string Log
    {
        get { return log.ToString(); }
    }

    /// <summary>The board as the example prints it, top row first.</summary>
    public static string[] Grid()
    {
        return Player.Board().Split(Environment.NewLine).TakeWhile(l => l.Length > 0 && !l.Contains(':')).ToArray();
    }

    public static int Tiles()
    {
        return Grid().Sum(row => row.Count(char.IsDigit));
    }

    public static string Text(string name)
    {
        return GameObject.Find(name)?.GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static MainViewModel State
    {
        get { return MainViewModel.CreateInstance(); }
    }

    /// <summary>A saved board from rows written top row first, '.' for empty.</summary>
    public static List<SaveBlockMode> Board(params string[] rows)
    {
        var blocks = new List<SaveBlockMode>();
        for (int i = 0; i < rows.Length; i++)
        {
            for (int c = 0; c < rows[i].Length; c++)
            {
                if (rows[i][c] != '.')
                {
                    blocks.Add(new SaveBlockMode { BlockType = rows[i][c] - '0', SpriteRow = rows.Length - 1 - i, SpriteCloum = c });
                }
            }
        }
        return blocks;
    }

    /// <summary>A path of touching tiles of one colour with the given length, read off the board; null if none.</summary>
    public static int[][] Chain(int length)
    {
        string[] grid = Grid();
        int rows = grid.Length;
        char At(int r, int c) => r < 0 || r >= rows || c < 0 || c >= grid[0].Length ? '.' : grid[rows - 1 - r][c];
        var path = new List<int[]>();
        bool Walk(int r, int c)
        {
            path.Add(new[] { r, c });
            if (path.Count == length)
            {
                return true;
            }
            foreach (var d in new[] { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
            {
                int nr = r + d[0], nc = c + d[1];
                if (At(nr, nc) == At(r, c) && !path.Any(p => p[0] == nr && p[1] == nc) && Walk(nr, nc))
                {
                    return true;
                }
            }
            path.RemoveAt(path.Count - 1);
            return false;
        }
        for (int r = 0; r < rows; r++)
        {
            for (int c = 0; c < grid[0].Length; c++)
            {
                if (At(r, c) != '.' && Walk(r, c))
                {
                    return path.ToArray();
                }
            }
        }
        return null;
    }
}
