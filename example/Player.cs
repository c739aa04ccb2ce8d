using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the person's part: touches tiles as FingerGestures reports them, presses buttons and keys,
/// and reads back what the screen shows.
/// </summary>
public static class Player
{
    /// <summary>A start of the program on a data folder; like a Unity build it opens scene 0.</summary>
    public static void Start(string dataPath)
    {
        Frames.NewStart(dataPath);
        Scenes.Register();
        Load(Scenes.Home);
    }

    /// <summary>Loads a scene and runs the frame in which its scripts start.</summary>
    public static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Frames.Step();
        Frames.Step();
    }

    /// <summary>The live tile at a cell, or null.</summary>
    public static GameObject Tile(int row, int column)
    {
        return Tiles().FirstOrDefault(b => b.SpriteRow == row && b.SpriteCloum == column)?.gameObject;
    }

    static IEnumerable<BlockMode> Tiles()
    {
        return Frames.SceneObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<BlockMode>()).Where(b => b != null);
    }

    /// <summary>
    /// Touches the first cell, drags over each following one in turn and lifts the finger, a frame
    /// apart. False, with nothing sent, when the first cell is empty.
    /// </summary>
    public static bool Drag(params int[][] cells)
    {
        GameObject first = Tile(cells[0][0], cells[0][1]);
        if (first == null)
        {
            return false;
        }
        Vector3 origin = first.transform.position - new Vector3(cells[0][1] * 0.6f, cells[0][0] * 0.6f);
        GameObject touch = Frames.SceneObjects.First(go => go.name == "Touch");
        GameObject last = first;
        Vector2 position = ScreenPoint(first.transform.position);
        touch.SendMessage("OnFingerDown", new FingerDownEvent { Selection = first, Position = position });
        Frames.Step();
        foreach (int[] cell in cells)
        {
            last = Tile(cell[0], cell[1]);
            position = ScreenPoint(origin + new Vector3(cell[1] * 0.6f, cell[0] * 0.6f));
            touch.SendMessage("OnDrag", new DragGesture { Selection = last, Position = position });
            Frames.Step();
        }
        touch.SendMessage("OnFingerUp", new FingerUpEvent { Selection = last, Position = position });
        Frames.Step();
        return true;
    }

    static Vector2 ScreenPoint(Vector3 world)
    {
        return Camera.main.WorldToScreenPoint(world);
    }

    /// <summary>Calls a public method without arguments on an active component, as a button does.</summary>
    public static bool Click(string type, string method)
    {
        Type scriptType = typeof(GameMain).Assembly.GetType(type);
        Component target = scriptType == null ? null : Frames.SceneObjects.Where(go => go.activeInHierarchy)
            .Select(go => go.GetComponent(scriptType)).FirstOrDefault(c => c != null);
        var m = target?.GetType().GetMethod(method, Type.EmptyTypes);
        if (m == null)
        {
            return false;
        }
        m.Invoke(target, null);
        Frames.Step();
        return true;
    }

    /// <summary>Holds a key down for one frame.</summary>
    public static void Key(KeyCode key)
    {
        Frames.PressKey(key);
        Frames.Step();
    }

    /// <summary>
    /// The live tiles (a type digit a cell, '.' for empty, top row first), each active text as
    /// "name: text", and the active panels and alerts.
    /// </summary>
    public static string Board()
    {
        var text = new StringBuilder();
        Component main = Frames.SceneObjects.SelectMany(go => go.GetComponents<Component>()).FirstOrDefault(c => c.GetType().GetField("Colum") != null);
        if (main != null)
        {
            int rows = (int)main.GetType().GetField("Row").GetValue(main);
            int columns = (int)main.GetType().GetField("Colum").GetValue(main);
            var tiles = Tiles().ToList();
            for (int r = rows - 1; r >= 0; r--)
            {
                for (int c = 0; c < columns; c++)
                {
                    BlockMode tile = tiles.FirstOrDefault(b => b.SpriteRow == r && b.SpriteCloum == c);
                    text.Append(tile == null ? '.' : (char)('0' + tile.BlockType));
                }
                text.AppendLine();
            }
        }
        foreach (GameObject go in Frames.SceneObjects.Where(go => go.activeInHierarchy))
        {
            if (go.GetComponent<Text>() != null)
            {
                text.AppendLine(go.name + ": " + go.GetComponent<Text>().text);
            }
        }
        var shown = Frames.SceneObjects.Where(go => go.activeInHierarchy && (go.name.EndsWith("Panel") || go.name.EndsWith("Alert"))).Select(go => go.name);
        text.AppendLine("shown: " + string.Join(", ", shown));
        return text.ToString();
    }

    /// <summary>Fills the friend score row from a score entry as the Graph API gives it, and reads the row back.</summary>
    public static string Friend(int rank, string name, long score, string id)
    {
        GameObject row = Frames.SceneObjects.First(go => go.GetComponent<FriendScoreUi>() != null);
        var user = new Dictionary<string, object> { { "name", name }, { "id", id } };
        row.GetComponent<FriendScoreUi>().SetupFriendScore(rank, new Dictionary<string, object> { { "score", score }, { "user", user } });
        Sprite picture = GameObject.Find("Picture").GetComponent<Image>().sprite;
        return string.Join(" ", new[] { "Rank", "Name", "FriendScore" }.Select(n => GameObject.Find(n).GetComponent<Text>().text))
            + " picture: " + (picture == null ? "none" : picture.texture.width + "x" + picture.texture.height);
    }
}
