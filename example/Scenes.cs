/*
 * Builds the game's five scenes from code and sets the public fields their scripts read. Register
 * pairs each scene number with its builder for Frames. Each builder makes a camera and a canvas,
 * then objects carrying the scripts, and sets their fields by name through Wire, so a renamed
 * field fails with MissingFieldException while the scene is built. Board, Parts and Panels hold
 * the pieces the play modes share, and Ui and Label make RectTransform objects under a parent with
 * a chosen active state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the Unity editor would have laid them out, and fills every
/// public field that the scripts read. There is no art: textures, sprites and clips are blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program accepts any number from Home to Tutorial, so these values run from 0 to 4 with no
    /// gap.
    /// </summary>
    public const int Home = 0, Classic = 1, TimeMode = 2, StepMode = 3, Tutorial = 4;

    public static void Register()
    {
        Frames.Register(Home, BuildHome);
        Frames.Register(Classic, BuildClassic);
        Frames.Register(TimeMode, BuildTimeMode);
        Frames.Register(StepMode, BuildStepMode);
        Frames.Register(Tutorial, BuildTutorial);
    }

    static void BuildHome()
    {
        GameObject canvas = Canvas();
        // The loading panel and the no-ads alert start hidden; the alert carries AlertBase so that
        // it can slide in.
        GameObject iap = new GameObject("Iap");
        Wire(iap.AddComponent<IapGameManager>(),
            "loadPanel", Ui("LoadingPanel", canvas, false),
            "Al", Ui("NoAdsAlert", canvas, false, typeof(AlertBase)));

        // Player.Friend finds the Rank, Name, FriendScore and Picture objects through
        // GameObject.Find, which sees only active objects, so the panel and the row must stay
        // active and those names unique.
        GameObject facebook = Ui("FacebookPanel", canvas, true, typeof(FacebookUiScript));
        GameObject row = Ui("FriendRow", facebook, true, typeof(FriendScoreUi));
        Wire(row.GetComponent<FriendScoreUi>(),
            "RankText", Label("Rank", row, ""),
            "UsernameText", Label("Name", row, ""),
            "UserScoreText", Label("FriendScore", row, ""),
            "UserImage", Ui("Picture", row, true, typeof(Image)));

        // Five hidden images, Foot0 to Foot4, fill FootAm's array in index order.
        GameObject foot = Ui("Foot", canvas, true, typeof(FootAm));
        Wire(foot.GetComponent<FootAm>(), "FootArrGameobj",
            Enumerable.Range(0, 5).Select(i => Ui("Foot" + i, foot, false, typeof(Image))).ToArray());
    }

    static void BuildClassic()
    {
        GameObject canvas = Canvas();
        GameObject scripts = new GameObject("Scripts");
        // GameMain and MainUiScript both go on the Scripts object, because MainUiScript.Start
        // looks up GameMain on its own GameObject.
        Board(scripts.AddComponent<GameMain>(), canvas);
        Wire(scripts.GetComponent<GameMain>(), "TagerText", Label("Target", canvas, "0"), "LevelText", Label("Level", canvas, "1"));
        Panels(scripts.AddComponent<MainUiScript>(), canvas);
        // The object must be named Touch, because Player.Drag finds it by that name and sends the
        // finger messages to it; the other modes follow the same rule.
        new GameObject("Touch", typeof(FingerEventScript));
    }

    static void BuildTimeMode()
    {
        GameObject canvas = Canvas();
        GameObject icon = new GameObject("TimeIcon", typeof(TimeModeAm));
        GameObject iconImage = new GameObject("TimeIconImage", typeof(SpriteRenderer));
        iconImage.transform.SetParent(icon.transform);
        Wire(icon.GetComponent<TimeModeAm>(), "im", iconImage);
        // FullTime is boxed as a float, so the field must be a float for SetValue to accept it;
        // the Time label starts at the matching 60.
        Wire(new GameObject("TimeModeManage").AddComponent<TimeModeManage>(),
            "FullTime", 60f,
            "TimeText", Label("Time", canvas, "60"),
            "AddTimeText", Label("AddTime", canvas, "", false),
            "TimeAm", icon);

        GameObject scripts = new GameObject("Scripts");
        Board(scripts.AddComponent<TimeModeMain>(), canvas);
        Panels(scripts.AddComponent<TimeModeUiScript>(), canvas);
        new GameObject("Touch", typeof(TimeModeFingerEventScript));
    }

    static void BuildStepMode()
    {
        GameObject canvas = Canvas();
        GameObject scripts = new GameObject("Scripts");
        Board(scripts.AddComponent<StapFiveMain>(), canvas);
        Wire(scripts.GetComponent<StapFiveMain>(),
            "TagerText", Label("Target", canvas, "0"),
            "LevelText", Label("Level", canvas, "1"),
            "SpetText", Label("Steps", canvas, "5"));
        // Panels returns the continue panel so that ContinueAlert can sit inside it, active, and
        // show whenever the panel does.
        GameObject continuePanel = Panels(scripts.AddComponent<StapUiScript>(), canvas);
        Wire(scripts.GetComponent<StapUiScript>(),
            "ContinueAlert", Ui("ContinueAlert", continuePanel, true),
            "HelpPanel", Ui("HelpPanel", canvas, false));
        new GameObject("Touch", typeof(StapFingerEventScript));
    }

    static void BuildTutorial()
    {
        GameObject canvas = Canvas();
        GameObject help = new GameObject("Help");
        HelpScript script = help.AddComponent<HelpScript>();
        // The tutorial has no Board, so it only gets the tile prefabs, textures and audio; its
        // four messages start hidden.
        Parts(script);
        Wire(script,
            "bg", new GameObject("Background", typeof(SpriteRenderer)),
            "HardGameObject", new GameObject("Hand", typeof(SpriteRenderer)),
            "oneAlert", Label("FirstMessage", canvas, "Connect the two tiles", false, typeof(MessageEffeor)),
            "twoAlert", Label("SecondMessage", canvas, "Connect tiles of one colour", false, typeof(MessageEffeor)),
            "threeAlert", Label("ThirdMessage", canvas, "Lines may turn corners", false, typeof(MessageEffeor)),
            "fourAlert", Label("LastMessage", canvas, "Well done! Let's play", false, typeof(MessageEffeor)));
        new GameObject("Touch", typeof(HelpFingerEventSctipt));
    }

    /// <summary>What every board needs: its parts and the score labels on the canvas.</summary>
    static void Board(MonoBehaviour main, GameObject canvas)
    {
        Parts(main);
        // The one-score group starts hidden with its image and label inside it, so activating the
        // group shows both.
        GameObject oneScore = Ui("OneScore", canvas, false);
        Wire(main,
            "uicav", canvas,
            "oneScoreUI", oneScore,
            "oneScoreImage", Ui("OneScoreImage", oneScore, true, typeof(Image)),
            "OneScoreLable", Label("OneScoreLabel", oneScore, ""),
            "Sorcetext", Label("Score", canvas, "0"),
            "BLabel", Label("Remaining", canvas, "", false),
            "Blable1", Label("Bonus", canvas, "", false));
    }

    /// <summary>Tile and effect prefabs, textures and the audio object.</summary>
    static void Parts(MonoBehaviour main)
    {
        // Each clip is blank and mono: 4410 samples at 44100 Hz last 0.1 s. There are eight select
        // clips, and AudioManage.PlaySelect keeps playing the eighth for longer chains.
        GameObject audio = new GameObject("Audio", typeof(AudioSource));
        Wire(audio.AddComponent<AudioManage>(),
            "SelectClips", Enumerable.Range(1, 8).Select(i => AudioClip.Create("select" + i, 4410, 1, 44100, false)).ToArray(),
            "ClearClip", AudioClip.Create("clear", 4410, 1, 44100, false));
        // CAm carries its own SpriteRenderer, so ClearMM.CreateAm uses that one and never falls
        // back to a child.
        GameObject cam = Frames.Prefab(new GameObject("CAm", typeof(SpriteRenderer), typeof(ClearMM)));
        // Prefab i has BlockType i, giving the four types 0 to 3, which Player.Board prints as
        // digits.
        Wire(main,
            "BlocksGameObject", Enumerable.Range(0, 4).Select(Block).ToArray(),
            "lineTex", new Texture2D(32, 32),
            "capTex", new Texture2D(32, 32),
            "DotTex", new Texture2D(32, 32),
            "Am", Frames.Prefab(new GameObject("Am", typeof(ClearAm))),
            "CAm", cam,
            "audioGameObject", audio);
    }

    /// <summary>A tile prefab: BlockMode of the type, its sprite on the first child.</summary>
    static GameObject Block(int type)
    {
        GameObject block = new GameObject("Block" + type, typeof(BlockMode));
        block.GetComponent<BlockMode>().BlockType = type;
        // The sprite becomes the tile's first and only child.
        new GameObject("Sprite", typeof(SpriteRenderer)).transform.SetParent(block.transform);
        return Frames.Prefab(block);
    }

    /// <summary>The continue, pause and game-over panels of a mode; returns the continue panel.</summary>
    static GameObject Panels(MonoBehaviour ui, GameObject canvas)
    {
        GameObject continuePanel = Ui("ContinuePanel", canvas, false);
        GameObject pausePanel = Ui("PausePanel", canvas, false);
        GameObject pauseAlert = Ui("PauseAlert", pausePanel, true);
        // This anchored Y of -100 matches the place that MainUiScript.PauseEndOnComplete restores
        // after each slide-out, so the two values must agree.
        pauseAlert.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
        GameObject gameOverPanel = Ui("GameOverPanel", canvas, false);
        Wire(ui,
            "ContinuePanel", continuePanel,
            "PausePanel", pausePanel,
            "PauseAlert", pauseAlert,
            "GameOverPanel", gameOverPanel,
            "GameOverCurrScoreText", Label("GameOverScore", gameOverPanel, "0"),
            "GameOverBestScoreText", Label("GameOverBest", gameOverPanel, "0"));
        return continuePanel;
    }

    static GameObject Canvas()
    {
        // The camera sits at z -10, so objects on the z 0 plane are in front of it.
        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        return new GameObject("Canvas", typeof(RectTransform));
    }

    static GameObject Ui(string name, GameObject parent, bool active, params Type[] components)
    {
        // RectTransform always comes first, e.g. Ui("X", p, true, typeof(Image)) creates a
        // RectTransform and then an Image.
        GameObject go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent.transform, false);
        // A child set active under an inactive parent is still not activeInHierarchy, and that is
        // the test Player uses for what is shown.
        go.SetActive(active);
        return go;
    }

    static GameObject Label(string name, GameObject parent, string text, bool active = true, params Type[] components)
    {
        // Text is added before any extra components, such as MessageEffeor.
        GameObject go = Ui(name, parent, active, components.Prepend(typeof(Text)).ToArray());
        go.GetComponent<Text>().text = text;
        return go;
    }

    /// <summary>Sets public fields by name, as the editor's inspector does; a wrong name is an error.</summary>
    static void Wire(Component target, params object[] namesAndValues)
    {
        // The arguments alternate name and value: Wire(x, "FullTime", 60f) sets FullTime to 60.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            // GetField with only a name finds public fields only, the same ones the inspector
            // shows.
            var field = target.GetType().GetField((string)namesAndValues[i]);
            if (field == null)
            {
                throw new MissingFieldException(target.GetType().Name, (string)namesAndValues[i]);
            }
            // SetValue throws ArgumentException when the value's type does not fit the field, e.g.
            // an int given for a float.
            field.SetValue(target, namesAndValues[i + 1]);
        }
    }
}
