/*
 * Runs the timed connect-the-blocks board: a grid (8 by 8 by default) of randomly typed block
 * objects that the player links by dragging through orthogonally adjacent blocks of one type,
 * drawn as a Vectrosity line with dots at the ends and corners. Touch handlers build the path in
 * SelList, with touchStartObject as its moving tail. On release, CheckClear scores a path of two
 * or more blocks, removes them, drops the blocks above, refills the gaps from above and may start
 * TimeModeManage.AddFiveSecond. The isDrag flag is cleared only by the delayed end coroutine, so a
 * new path cannot start until the previous one has settled. When IsEnd finds no adjacent same-type
 * pair left, GameEnd adds a bonus and then either deals a fresh board, if score has reached
 * target, or shows game over and submits the best score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using Vectrosity;

/// <summary>
/// Only one instance is expected in the scene; CreateInstance finds and caches it.
/// </summary>
public class TimeModeMain : MonoBehaviour
{
    /// <summary>
    /// Block prefabs indexed by block type. CreateNewBlocks and AddNewBoxs index it with
    /// Random.Range(0, 4), so indices 0 to 3 must exist.
    /// </summary>
    public GameObject[] BlocksGameObject;

    /// <summary>
    /// Grid cells indexed [row, column]. Row 0 is the bottom row because rows are placed at
    /// increasing y. Null marks an empty cell, left by ClearBlockAndLine until AddNewBoxs refills
    /// it.
    /// </summary>
    private GameObject[,] myGameObject;
    /// <summary>
    /// Row and Colum size the grid and every scan over it; ClearBlockAndLine shifts columns up to a
    /// fixed top index of 7, which matches the default Row of 8.
    /// </summary>
    public int Row = 8;
	public int Colum = 8;
    /// <summary>
    /// Cell pitch is DotSize plus DotSpace, 0.6 world units, so column 7 sits 4.2 units right of
    /// column 0.
    /// </summary>
    float DotSize = 0.5f;
    float DotSpace = 0.1f;
    /// <summary>
    /// World position of the cell at row 0, column 0. Cell (i, j) is at (StartPoint.x + 0.6 j,
    /// StartPoint.y + 0.6 i), for example (2.1, 0.8) for row 7, column 7.
    /// </summary>
    Vector2 StartPoint = new Vector2(-2.1f, -3.4f);
    /// <summary>
    /// Blocks of the path being dragged, start first and tail last. It is null when no path is
    /// pending, which TouchDragFun checks before starting a new drag; checkedClear also uses it as
    /// scratch space and leaves it null.
    /// </summary>
    private List<GameObject> SelList;
    /// <summary>
    /// One fifth of Screen.width in pixels, computed with integer division in Start;
    /// changeLineWidth scales the line width from it.
    /// </summary>
    private float oneunit;

    public Texture2D lineTex;
    public Texture2D capTex;
    public Texture2D DotTex;

    public GameObject oneScoreUI;
    public GameObject uicav;
    public GameObject OneScoreLable;
    public GameObject Am;
    
    /// <summary>
    /// Shared view model holding the time-mode scores and the flag that guards end-cap
    /// registration.
    /// </summary>
    private MainViewModel mvm = MainViewModel.CreateInstance();
    private AdManage adManage = AdManage.CreateInstance();
    public GameObject Sorcetext;
    public GameObject BLabel;
    public GameObject Blable1;
    public GameObject oneScoreImage;

    public int Level = 1;
    /// <summary>
    /// Score needed at GameEnd to get a fresh board instead of game over.
    /// </summary>
    public int target = 400;
    private int score;
    /// <summary>
    /// While true, Update steps the displayed score toward score; UpdateUi clears it and snaps the
    /// text.
    /// </summary>
    private bool changeSorce = false;
    private TimeModeUiScript mainUiScript;
    /// <summary>
    /// CheckTimeRewards fires only for clears strictly larger than this, that is 8 or more blocks.
    /// </summary>
    private int _rewardCount = 7;

    public GameObject CAm;
    public GameObject audioGameObject;
    private AudioManage audioManage;
    public GameObject GameTouchAm;

	/// <summary>
	/// A private constructor keeps code outside the class from using new; the instance lives in the
	/// scene and is reached through CreateInstance.
	/// </summary>
	private TimeModeMain() { }

    /// <summary>
    /// Colour of the current path, set from the start block's type in beginDrag and reused by
    /// CreateAm for the clear effect.
    /// </summary>
    private Color lineColor = Color.black;
    /// <summary>
    /// Pixel width for the path lines and clear effects; changeLineWidth recomputes it during a
    /// drag.
    /// </summary>
    int lineWidth = 20;

    /// <summary>
    /// Type-to-colour table used by beginDrag and createAmEnd: type 0 is ColorGreen, 1 is
    /// ColorWhite, 2 is ColorRad and 3 is ColorYellow.
    /// </summary>
    private static Color ColorGreen = new Color(61f / 255f, 195f / 255f, 142f / 255f);
    private static Color ColorYellow = new Color(255f / 255f, 183f / 255f, 84f / 255f);
    private static Color ColorWhite = new Color(57f / 255f, 151f / 255f, 180f / 255f);
    private static Color ColorRad = new Color(217f / 255f, 66f / 255f, 69f / 255f);
    /// <summary>
    /// World point where every clear-effect line ends; it is converted to screen space each time an
    /// effect is built.
    /// </summary>
    private static Vector3 endAmPostion = new Vector3(0, 2.5f);

    /// <summary>
    /// Steps used by GetAround. Up is row + 1 and Down is row - 1, which are higher and lower on
    /// screen because the row index grows with y. Left and Right change the column by one, and Null
    /// means start a search at a cell.
    /// </summary>
    public enum Direction
    {
        Null = 0,
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4
    }

    private static TimeModeMain _instance = null;
    private static readonly object lockHelper = new object();

    /// <summary>
    /// Returns the cached instance, searching the scene on first use or once the cached object has
    /// been destroyed; it returns null if the scene has none.
    /// </summary>
    public static TimeModeMain CreateInstance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                _instance = FindObjectOfType(typeof(TimeModeMain)) as TimeModeMain;
            }
        }
        return _instance;
    }

    void Start()
    {
        mainUiScript = GetComponent<TimeModeUiScript>();
        // Screen.width / 5 is integer division, so a 1080-pixel-wide screen gives 216, and so does
        // a 1082-pixel one.
        oneunit = Screen.width / 5;
        // Registers the rounded end cap from lineTex and capTex only while the view model's flag
        // is unset, then sets the flag; beginDrag assigns that cap by name to each new line.
        if (!mvm.IsSetEndCap)
        {
            VectorLine.SetEndCap("rounded", EndCap.Mirror, new Texture2D[] { lineTex, capTex });
            mvm.IsSetEndCap = true;
        }
        CreateNewOrContinue();
        audioManage = audioGameObject.GetComponent<AudioManage>();
    }

	void OnDestroy() {
		Debug.Log ("destroy");
	}

    // Update is called once per frame
    void Update()
    {
        // Counts the displayed score up by 10 per frame until it is within 10 of score, then snaps
        // to it. For example, showing 120 with score 145 goes 130, 140, 145. The text is parsed
        // every frame, so Sorcetext must always hold a plain integer.
        if (changeSorce)
        {
            int number = int.Parse(Sorcetext.GetComponent<Text>().text);
            if (number + 10 >= score)
            {
                number = score;
                Sorcetext.GetComponent<Text>().text = score.ToString();
                changeSorce = false;
            }
            else
            {
                number += 10;
                Sorcetext.GetComponent<Text>().text = number.ToString();
            }
        }
    }

    /// <summary>
    /// Builds a full new board: removes both lines, destroys all old blocks, fills every cell with
    /// a random type and starts the timer after a delay. GameEnd also calls this to deal the next
    /// board, and the blocks it only deactivated are destroyed here.
    /// </summary>
    public void CreateNewBlocks()
    {
        if (MyDots != null)
        {
            VectorLine.Destroy(ref MyDots);
        }

        if (Mylines != null)
        {
            VectorLine.Destroy(ref Mylines);
        }

        if (myGameObject != null)
        {
            for (int i = 0; i < Row; i++)
            {
                for (int j = 0; j < Colum; j++)
                {

                    if (myGameObject[i, j] != null)
                    {
                        Destroy(myGameObject[i, j]);
                        myGameObject[i, j] = null;
                    }
                }
            }
        }

        myGameObject = new GameObject[Row, Colum];
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                // Integer Random.Range excludes its upper bound, so type is 0 to 3.
                int type = Random.Range(0, 4);

                GameObject newObj = Instantiate(BlocksGameObject[type],
                                  new Vector3(StartPoint.x + j * (DotSize + DotSpace), StartPoint.y + i * (DotSize + DotSpace), 0), Quaternion.identity);
                newObj.GetComponent<BlockMode>().SpriteCloum = j;
                newObj.GetComponent<BlockMode>().SpriteRow = i;
                // Each block fades in from transparent over 0.5 s after a delay of 0.08 s per row
                // plus 0.01 s per column, so row 7, column 7 starts at 0.63 s.
                newObj.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).From().SetDelay(i * 0.08f + j * 0.01f);

                myGameObject[i, j] = newObj;
            }
        }
        // StarTimeDelay waits this long, then calls TimeModeManage.StartRun.
        StartCoroutine(StarTimeDelay(0.72f));

    }
    public void ContinueBlocks()
    {

    }




    void CreateNewOrContinue()
    {
        CreateNewGame();
    }



    /// <summary>
    /// Resets TimeModeManage, zeroes score and its display (UpdateUi also stops any count-up), then
    /// deals a board, which in turn starts the timer.
    /// </summary>
    void CreateNewGame()
    {
        TimeModeManage.CreateInstance().init();
        
        score = 0;
        UpdateUi();
        CreateNewBlocks();
    }
    public void ResultGame()
    {
        StartCoroutine(res());
    }

    /// <summary>
    /// The short wait moves the restart to a later frame.
    /// </summary>
    IEnumerator res()
    {
        yield return new WaitForSeconds(0.1f);
        CreateNewGame();
    }
    /// <summary>
    /// Runs when no move is left. It adds the remaining-blocks bonus to score at once and shows it
    /// through the count-up, waits 1 s, sends a clear effect from each remaining block and hides
    /// it, waits 1 s more, then branches on target.
    /// </summary>
    IEnumerator GameEnd()
    {
        ShowBonus();
        changeSorce = true;
        yield return new WaitForSeconds(1f);
        audioManage.PlayClear();
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] != null)
                {
                    createAmEnd(myGameObject[i, j].transform.position, myGameObject[i, j].GetComponent<BlockMode>().BlockType);
                    // Blocks are only deactivated and stay in myGameObject, so getConunt still
                    // counts them; CreateNewBlocks destroys them if a new board is dealt.
                    myGameObject[i, j].SetActive(false);
                }
            }
        }
        yield return new WaitForSeconds(1.0f);
        BLabel.SetActive(false);
        Blable1.SetActive(false);
        // In time mode target is only compared here. When score reaches target, a new board is
        // dealt and the clock runs on.
        if (score >= target)
        {
            CreateNewBlocks();
        }
        else
        {
            // Snaps the shown score to its final value and stops the count-up before game over.
            UpdateUi();
            yield return new WaitForSeconds(0.2f);
            GameOver();
        }
    }
    void GameOver()
    {
        ShowGameOverUi();
    }
    public void ShowContinueLevelUi()
    {
        mainUiScript.ShowAlert();
    }
    /// <summary>
    /// Stores this round's score; if it beats the stored best, it saves it and submits it through
    /// GameCenterClass, then shows the game-over UI.
    /// </summary>
    public void ShowGameOverUi()
    {
        SubmitHighScore();
        mainUiScript.ShowGameOverUi();
    }
    private void SubmitHighScore()
    {
        mvm.TimeScore = score;
        // Only a strictly higher score replaces the best, so a tie neither saves nor submits.
        if (mvm.TimeModeBestScore < score)
        {
            mvm.TimeModeBestScore = score;
            StateStorage.SaveTimeBest();
            GameCenterClass.CreateInstance().SubmitTimeMode(score);
        }
    }
    void UpdateUi()
    {
        changeSorce = false;
        Sorcetext.GetComponent<Text>().text = score.ToString();
    }

    /// <summary>
    /// Adds GetReward to score and shows two labels. Because From() is used, each label fades in
    /// over 0.2 s and slides from the given anchored Y to its set position.
    /// </summary>
    public void ShowBonus()
    {
        int reward = GetReward();
        score += reward;
        BLabel.GetComponent<Text>().text = getConunt().ToString() + " blocks remaining.";
        Blable1.GetComponent<Text>().text = "Bonus " + reward.ToString() + "!";
        BLabel.SetActive(true);
        Blable1.SetActive(true);

        BLabel.GetComponent<Text>().DOFade(0f, 0.2f).From();
        Blable1.GetComponent<Text>().DOFade(0f, 0.2f).From();

        BLabel.GetComponent<RectTransform>().DOAnchorPosY(100, 0.2f, false).From();
        Blable1.GetComponent<RectTransform>().DOAnchorPosY(-55, 0.2f, false).From();

    }

    /// <summary>
    /// Round score by level: 0 for level 1, 800 for levels 2 to 4, then 200 more for each further
    /// three levels. For example, level 5 gives 1000 and level 8 gives 1200.
    /// </summary>
    private int GetRoundScore()
    {
        if (Level == 1)
            return 0;
        
        int score = 800;
        for (int i = 4; i < Level; i += 3)
        {
            score += 200;
        }
        return score;
    }

    /// <summary>
    /// End-of-round bonus from the number n of blocks left: 2000 minus n steps of 20, 60, 100 and
    /// so on, which sums to 2000 - 20 n². For example, 0 left gives 2000, 3 give 1820, 9 give 380,
    /// and 10 or more give 0.
    /// </summary>
    private int GetReward()
    {
        int count = getConunt();
        if (count >= 10)
        {
            return 0;
        }

        int increase = 20;
        int score = 2000;
        for (int i = 0; i < count; i++)
        {
            score -= increase;
            increase += 40;
        }
        return score;
    }

    /// <summary>
    /// Counts non-null cells, including blocks that GameEnd has only deactivated.
    /// </summary>
    int getConunt()
    {
        int count = 0;
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] != null)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// During a drag this holds the path's tail, not the first block: DrawLine moves it as blocks
    /// are added or backed out. TouchUpFun resets it to null.
    /// </summary>
    GameObject touchStartObject;
    /// <summary>
    /// Set when a path starts and cleared only by the end coroutine after a delay, so new paths are
    /// blocked until the previous release has had time to play out.
    /// </summary>
    bool isDrag = false;

    /// <summary>
    /// Hides the touched block's inner sprite almost instantly.
    /// </summary>
    void beginDown()
    {
        if (touchStartObject != null)
        {
            touchStartObject.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, 0.001f);

        }
    }

    /// <summary>
    /// On release, restores the inner sprite of every block of the tail's type to opaque white at
    /// sorting order 10. Path blocks all share that type, so this also undoes the hiding done while
    /// dragging.
    /// </summary>
    void EndDown()
    {
        if (touchStartObject != null)
        {
            int blocktype = touchStartObject.GetComponent<BlockMode>().BlockType;
            for (int i = 0; i < Row; i++)
            {
                for (int j = 0; j < Colum; j++)
                {
                    GameObject box = myGameObject[i, j];
                    if (box != null)
                    {
                        if (box.GetComponent<BlockMode>().BlockType == blocktype)
                        {
                            box.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1f,0.0001f);
                            box.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
                            box.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Ignores a touch while a path is active or the previous one is still settling; otherwise it
    /// starts a path at the touched block.
    /// </summary>
    public void TouchDownFun(FingerDownEvent TouchDownEventArgs)
    {
        if (isDrag || touchStartObject != null)
        {
            return;
        }
        isDrag = true;
        touchStartObject = TouchDownEventArgs.Selection;
        beginDrag();
    }

    /// <summary>
    /// Starts a path: resets SelList to the start block, picks lineColor from its type, recreates
    /// both lines and draws the first dot. changeLineWidth must come after both VectorLines exist
    /// because it sets the width of each.
    /// </summary>
    void beginDrag()
    {
        SelList = new List<GameObject>();
        SelList.Add(touchStartObject);

        beginDown();

        if (touchStartObject.GetComponent<BlockMode>().BlockType == 0)
        {
            lineColor = ColorGreen;
        }
        else if (touchStartObject.GetComponent<BlockMode>().BlockType == 1)
        {
            lineColor = ColorWhite;
        }
        else if (touchStartObject.GetComponent<BlockMode>().BlockType == 2)
        {
            lineColor = ColorRad;
        }
        else if (touchStartObject.GetComponent<BlockMode>().BlockType == 3)
        {
            lineColor = ColorYellow;
        }
        // Either branch ends with a new, empty continuous line; an old one is destroyed first.
        if (Mylines == null)
        {
            Mylines = new VectorLine("MyLine", new List<Vector3>(), lineTex, lineWidth);
            Mylines.color = lineColor;
            Mylines.lineType = LineType.Continuous;
        }
        else
        {
            VectorLine.Destroy(ref Mylines);
            Mylines = new VectorLine("MyLine", new List<Vector3>(), lineTex, lineWidth);
            Mylines.color = lineColor;
            Mylines.lineType = LineType.Continuous;
        }

        Mylines.endCap = "rounded";
        Mylines.joins = Joins.None;

        if (MyDots != null)
        {
            VectorLine.Destroy(ref MyDots);
        }
        // The width given here is replaced by changeLineWidth a few steps later.
        MyDots = new VectorLine("MyDots", new List<Vector3>(), DotTex, dotwidth, LineType.Points);
        MyDots.color = lineColor;

        MyDots.points3.Add(touchStartObject.transform.position);
        audioManage.PlaySelect(1);
        createTouchAm(touchStartObject.transform.position);

        changeLineWidth();

        MyDots.Draw3D();
        // Hides the score preview, since a single block scores nothing.
        changeNumber(0);
        oneScoreImage.GetComponent<Image>().color = lineColor;
    }

    public void createTouchAm(Vector3 pos)
    {
        
    }

    /// <summary>
    /// Width in pixels is round(0.15 × u × oneunit). With oneunit at 216 that is 32 at u 1, 39 at
    /// 1.2 and 49 at 1.5.
    /// </summary>
    private void changeLineWidth(float u = 1f)
    {
        float unit = 0.15f;
        lineWidth = Mathf.RoundToInt(unit * u * oneunit);
        Mylines.lineWidth = lineWidth;
        MyDots.lineWidth = lineWidth;
    }

    /// <summary>
    /// Continues an active path, or starts one when the drag is over a block, no path is pending in
    /// SelList, and both touchStartObject and isDrag are clear.
    /// </summary>
    public void TouchDragFun(DragGesture gesture)
    {
        if (!touchStartObject || !isDrag)
        {
            if (gesture.Selection != null && SelList == null)
            {
                if (!touchStartObject && !isDrag)
                {
                    isDrag = true;
                    touchStartObject = gesture.Selection;
                    beginDrag();
                }
            }
        }
        else
        {
            DrawLine(gesture);
        }
    }

    /// <summary>
    /// Ends the touch: restores the sprites, hides the preview, then either hands the path to
    /// CheckClear or, with no path, clears isDrag after 0.03 s. touchStartObject is cleared only
    /// after EndDown has used it.
    /// </summary>
    public void TouchUpFun(FingerUpEvent TouchupEventArgs)
    {
        Debug.Log("end");
        EndDown();
        changeNumber(0);
        if (SelList != null)
        {
            // dotCount fixes the path length for CheckClear, since ClearBlockAndLine later nulls
            // SelList.
            currindex = 0;
            dotCount = SelList.Count;
            CheckClear();
        }
        else
        {
            StartCoroutine(end(0.03f));
        }
        touchStartObject = null;
    }

    /// <summary>
    /// Updates the path from the finger. The line's last point always follows the finger, and the
    /// points before it mirror SelList. The first call seeds the line with the start block and the
    /// finger.
    /// </summary>
    void DrawLine(DragGesture gesture)
    {

        if (Mylines.points3.Count == 0)
        {
            Mylines.points3.Add(touchStartObject.transform.position);
            Mylines.points3.Add(GetWorldPos(gesture.Position));
        }
        else
        {

            // The path changes only when the finger is over a block other than the current tail.
            if (gesture.Selection != null)
            {
                GameObject tmpbox = gesture.Selection;
                if (tmpbox != touchStartObject)
                {
                    // Moving back onto the block before the tail undoes one step. The tail is
                    // unhidden and dropped, the finger point is removed, and the final assignment
                    // below turns the old tail's point into the new finger point.
                    if (SelList.Count >= 2 && tmpbox == SelList[SelList.Count - 2])
                    {
                        SelList[SelList.Count - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1f, 0.001f);
                        SelList.RemoveAt(SelList.Count - 1);
                        Mylines.points3.Remove(Mylines.points3[Mylines.points3.Count - 1]);
                        touchStartObject = SelList[SelList.Count - 1];
                    }
                    else
                    {
                        // A block joins only if it has the path's type, is not already in the
                        // path, and is next to the tail in a row or column. With the same row, a
                        // row step cannot hold, so only a one-column step passes, and the reverse
                        // holds for the same column; diagonal blocks fail the row-or-column test.
                        if (tmpbox.GetComponent<BlockMode>().BlockType == touchStartObject.GetComponent<BlockMode>().BlockType && !SelList.Contains(tmpbox))
                        {

                            if (tmpbox.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow || tmpbox.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum)
                            {
                                if (tmpbox.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow + 1 || tmpbox.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow - 1
                                    || tmpbox.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum + 1 || tmpbox.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum - 1)
                                {
                                    tmpbox.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, 0.001f);
                                    SelList.Add(tmpbox);
                                    touchStartObject = tmpbox;
                                    // The finger point becomes the new block's position and a
                                    // fresh finger point is appended, keeping one line point per
                                    // block plus the finger.
                                    Mylines.points3[Mylines.points3.Count - 1] = tmpbox.transform.position;
                                    Mylines.points3.Add(GetWorldPos(gesture.Position));
                                    // The select sound is passed the current path length.
                                    audioManage.PlaySelect(SelList.Count);
                                    createTouchAm(tmpbox.transform.position);
                                }
                            }
                        }
                    }
                    // The preview shows what releasing now would score.
                    changeNumber(SelList.Count);

                }
                // Dots go on the first block, the last block and each block where the path turns.
                // For x of 2 or more, if blocks x and x - 1 share a column but x - 2 does not, x -
                // 1 is a corner; the same test applies to rows. For example, (0,0) to (0,1) to
                // (1,1) puts a dot on (0,1). Dots use z 1.
                MyDots.points3.Clear();
                for (var x = 0; x < SelList.Count; x++)
                {
                    if (x < 2)
                    {
                        if (x == 0)
                        {
                            MyDots.points3.Add(new Vector3(SelList[x].transform.position.x, SelList[x].transform.position.y, 1));
                        }
                        else if (x == SelList.Count - 1)
                        {
                            MyDots.points3.Add(new Vector3(SelList[x].transform.position.x, SelList[x].transform.position.y, 1));
                        }
                    }
                    else
                    {
                        if (x == SelList.Count - 1)
                        {
                            MyDots.points3.Add(new Vector3(SelList[x].transform.position.x, SelList[x].transform.position.y, 1));
                        }
                        if (SelList[x].GetComponent<BlockMode>().SpriteCloum == SelList[x - 1].GetComponent<BlockMode>().SpriteCloum)
                        {
                            if (SelList[x].GetComponent<BlockMode>().SpriteCloum != SelList[x - 2].GetComponent<BlockMode>().SpriteCloum)
                            {
                                MyDots.points3.Add(new Vector3(SelList[x - 1].transform.position.x, SelList[x - 1].transform.position.y, 1));
                            }
                        }
                        else if (SelList[x].GetComponent<BlockMode>().SpriteRow == SelList[x - 1].GetComponent<BlockMode>().SpriteRow)
                        {
                            if (SelList[x].GetComponent<BlockMode>().SpriteRow != SelList[x - 2].GetComponent<BlockMode>().SpriteRow)
                            {
                                MyDots.points3.Add(new Vector3(SelList[x - 1].transform.position.x, SelList[x - 1].transform.position.y, 1));
                            }
                        }

                    }
                }
            }
            // The last line point tracks the finger on every drag update, even when no block is
            // under it.
            Mylines.points3[Mylines.points3.Count - 1] = GetWorldPos(gesture.Position);
        }
        // Path length widens the line: 1 to 4 blocks use the base width, 5 to 8 use 1.2 times, and
        // 9 or more use 1.5 times.
        if (SelList.Count >= 5 && SelList.Count <= 8)
        {
            changeLineWidth(1.2f);
        }
        else if (SelList.Count > 8)
        {
            changeLineWidth(1.5f);
        }
        else
        {
            changeLineWidth();
        }
        // Keeps the score preview 0.8 world units above the tail.
        getUIPostion(new Vector3(touchStartObject.transform.position.x, touchStartObject.transform.position.y + 0.8f));
        Mylines.layer = 1;
        MyDots.layer = 2;
        Mylines.Draw3D();
        MyDots.Draw3D();
    }

    /// <summary>
    /// Points for a path of count blocks: each block is worth 10 plus 5 for every block beyond 2.
    /// So 2 blocks give 20, 3 give 45, 5 give 125 and 8 give 320.
    /// </summary>
    int getscore(int count)
    {
        int num = 10;

        for (int i = 3; i <= count; i++)
        {
            num += 5;
        }
        return num * count;
    }

    /// <summary>
    /// Shows the preview only for 2 or more blocks, the smallest path CheckClear scores.
    /// </summary>
    void changeNumber(int count)
    {
        if (count < 2)
        {
            oneScoreUI.SetActive(false);
        }
        else
        {
            oneScoreUI.SetActive(true);
            OneScoreLable.GetComponent<Text>().text = getscore(count).ToString();
        }
    }

    /// <summary>
    /// Converts a screen point to the world plane at this object's z distance from the main camera.
    /// </summary>
    Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera lookCam = Camera.main;
        return lookCam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - lookCam.transform.position.z)));
    }

    VectorLine Mylines;
    VectorLine MyDots;

    int dotwidth;
    /// <summary>
    /// Set by TouchUpFun; dotCount is the length of the released path.
    /// </summary>
    int currindex = 0;
    int dotCount = 0;
    List<BlockMode> tempSellist;

    /// <summary>
    /// Resolves a released path. With fewer than 2 blocks it removes the lines if present, clears
    /// isDrag after 0.01 s and drops SelList. Otherwise order matters: the effect position and
    /// CreateAm read SelList before ClearBlockAndLine nulls it, and blocks are cleared and
    /// compacted before AddNewBoxs fills the emptied top cells.
    /// </summary>
    public void CheckClear()
    {
        if (dotCount < 2)
        {
            if (Mylines != null)
            {
                VectorLine.Destroy(ref Mylines);
                VectorLine.Destroy(ref MyDots);
                StartCoroutine(end(0.01f));
            }
            SelList = null;

            return;
        }
        if (MyDots != null)
        {
            VectorLine.Destroy(ref MyDots);
        }
        if (Mylines != null)
        {
            VectorLine.Destroy(ref Mylines);
            // Adds getscore for the path length; changeSorce makes the display count up to the new
            // total.
            score += getscore(dotCount);
            changeSorce = true;

            Vector3 AmPostion = SelList[SelList.Count - 1].transform.position;
            CreateAm(AmPostion);
            audioManage.PlayClear();
            ClearBlockAndLine();
            // Uses the position captured before the blocks were removed.
            CheckTimeRewards(dotCount, AmPostion);
            AddNewBoxs();
            StartCoroutine(end(0.4f));
        }
    }

    /// <summary>
    /// For a clear of more than _rewardCount blocks, maps the clear position from world to
    /// canvas-local coordinates and starts TimeModeManage.AddFiveSecond there at z -10.
    /// </summary>
    private void CheckTimeRewards(int clearNumber, Vector3 ClearPostion)
    {
        if (clearNumber > _rewardCount)
        {
            Vector2 pos = new Vector2();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                uicav.transform as RectTransform,
                RectTransformUtility.WorldToScreenPoint(Camera.main, ClearPostion),
                Camera.main, out pos);
            var p = new Vector3(pos.x, pos.y, -10);
            StartCoroutine(TimeModeManage.CreateInstance().AddFiveSecond(p));
        }
    }

    /// <summary>
    /// Ends the round only when no two orthogonally adjacent blocks share a type; otherwise it
    /// returns without effect.
    /// </summary>
    public void IsEnd()
    {
		var isclear = checkedClear ();
		if (isclear) {
			return;
		}
        StartCoroutine(GameEnd());
    }

    /// <summary>
    /// Sends a coloured line effect from a block to endAmPostion. Integer Random.Range(3, 5) gives
    /// 3 or 4 points, so there are 1 or 2 random intermediate corners. Each of the left and up
    /// choices flips with chance 4 in 10, from the values 6 to 9.
    /// </summary>
    private void createAmEnd(Vector3 startP,int blocktype)
    {
        GameObject AmGameObject = GameObject.Instantiate(Am);
        int cornercount = Random.Range(3, 5);
        bool isleft = true;
        bool isup = true;
        Vector2[] points = new Vector2[cornercount];
        if (Random.Range(0, 10) > 5)
        {
            isleft = false;
        }
        if (Random.Range(0, 10) > 5)
        {
            isup = false;
        }
        Vector3 ScreenPos = Camera.main.WorldToScreenPoint(startP);
        Vector3 AmEndScreenPos = Camera.main.WorldToScreenPoint(endAmPostion);
        // Screen.width / 18 and Screen.height / 32 use integer division. Intermediate point i is
        // offset by i times a unit times a random 1 to 2 in the chosen directions.
        float unitw =  Screen.width/18;
        float unith = Screen.height / 32;
        for (int i = 0; i < cornercount; i++)
        {
            float addx = 0f;
            float addy = 0f;
            if (i == 0)
            {
                points[0] = ScreenPos;
            }
            else if (i == cornercount - 1)
            {
                points[cornercount - 1] = AmEndScreenPos;
            }
            else
            {
                if (isleft)
                {
					addx = -unitw *i * Random.Range(1f,2f);
                }
                else
                {
					addx = unitw *i * Random.Range(1f,2f);
                }
                if (isup)
                {
					addy = unith * (i) * Random.Range(1f,2f);
                }
                else
                {
					addy = -unith * (i) * Random.Range(1f,2f);
                }
                points[i] = new Vector2(ScreenPos.x + addx, ScreenPos.y + addy);
            }
        }
        // Types outside 0 to 3 fall back to black.
        Color tmpColor = Color.black;
        if (blocktype == 0)
        {
            tmpColor = ColorGreen;
        }
        else if (blocktype == 1)
        {
            tmpColor = ColorWhite;
        }
        else if (blocktype == 2)
        {
            tmpColor = ColorRad;
        }
        else if (blocktype == 3)
        {
            tmpColor = ColorYellow;
        }
        AmGameObject.GetComponent<ClearAm>().CreateLine(tmpColor, lineWidth, points);
    }

    /// <summary>
    /// Plays the clear burst at the tail and sends a line effect from it to endAmPostion. Corners
    /// head away from the path: scanning back from the block before the tail, the first block with
    /// a different x decides left or right, and the first with a different y decides up or down.
    /// </summary>
    private void CreateAm(Vector3 startP)
    {
        GameObject AmGameObject = GameObject.Instantiate(Am);
        GameObject cAmGameObject = GameObject.Instantiate(CAm);
        cAmGameObject.transform.position = startP;
        cAmGameObject.GetComponent<ClearMM>().CreateAm(lineColor);
        int cornercount = Random.Range(3, 5);
        bool isleft = true;
        bool isup = true;
        Vector2[] points = new Vector2[cornercount];
        // The column rule (go right when the column is above 3) stands only when every earlier
        // block shares the tail's x; isup likewise stays true when every earlier block shares its
        // y.
        if (SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum > 3)
        {
            isleft = false;
        }
        for (int i = SelList.Count - 2; i >= 0; i--)
        {
            if (SelList[i].transform.position.x > startP.x)
            {
                isleft = true;
                break;
            }
            else if (SelList[i].transform.position.x < startP.x)
            {
                isleft = false;
                break;
            }
        }
        for (int i = SelList.Count - 2; i >= 0; i--)
        {
            if (SelList[i].transform.position.y > startP.y)
            {
                isup = false;
                break;
            }
            else if (SelList[i].transform.position.y < startP.y)
            {
                isup = true;
                break;
            }
        }
        Vector3 ScreenPos = Camera.main.WorldToScreenPoint(startP);
        Vector3 AmEndScreenPos = Camera.main.WorldToScreenPoint(endAmPostion);
        float unitw = Screen.width / 18;
        float unith = Screen.height / 32;
        for (int i = 0; i < cornercount; i++)
        {
            float addx = 0f;
            float addy = 0f;
            if (i == 0)
            {
                points[0] = ScreenPos;
            }
            else if (i == cornercount - 1)
            {
                points[cornercount - 1] = AmEndScreenPos;
            }
            else
            {
                if (isleft)
                {
					addx = -unitw *i * Random.Range(1f,2f);
                }
                else
                {
					addx = unitw *i * Random.Range(1f,2f);
                }
                if (isup)
                {
					addy = unith * (i) * Random.Range(1f,2f);
					 
                }
                else
                {
					addy = -unith * (i) * Random.Range(1f,2f);
                }
                points[i] = new Vector2(ScreenPos.x + addx, ScreenPos.y + addy);
            }
        }
        AmGameObject.GetComponent<ClearAm>().CreateLine(lineColor, lineWidth, points);
    }

    /// <summary>
    /// Removes the path's blocks and compacts their columns. Each block's cell is emptied and every
    /// cell above moves down one with SpriteRow decremented, so later entries in the same column
    /// read their updated row in any order. Finally every block's indices are re-synced to its cell
    /// and it is animated there.
    /// </summary>
    void ClearBlockAndLine()
    {
        SelList.Sort(new ComparableStarInfoY());

        for (var x = 0; x < SelList.Count; x++)
        {
            Debug.Log(SelList.Count);
            int colum = SelList[x].GetComponent<BlockMode>().SpriteCloum;
            int row = SelList[x].GetComponent<BlockMode>().SpriteRow;
            Destroy(SelList[x]);
            myGameObject[row, colum] = null;
            // The loop runs to index 7, moving row 7 down and leaving it empty, which spans the
            // whole column when Row is 8.
            for (int i = row; i < 7; i++)
            {
                myGameObject[i, colum] = myGameObject[i + 1, colum];
                if (myGameObject[i, colum] != null)
                    myGameObject[i, colum].GetComponent<BlockMode>().SpriteRow -= 1;
                myGameObject[i + 1, colum] = null;
            }
        }
        // SelList is nulled here, so callers must read it before this call.
        SelList = null;
        for (var i = 0; i < Row; i++)
        {
            for (var j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] != null)
                {
                    myGameObject[i, j].GetComponent<BlockMode>().SpriteRow = i;
                    myGameObject[i, j].GetComponent<BlockMode>().SpriteCloum = j;
                    SetCubePostion(myGameObject[i, j], i, j);
                }
            }
        }
        StartCoroutine(end(0.4f));
    }

    /// <summary>
    /// Fills each empty cell with a random block spawned 8 units above its slot and dropped into
    /// place over 0.4 s. After ClearBlockAndLine the empty cells are at the top of each column, so
    /// new blocks fall in from above.
    /// </summary>
    void AddNewBoxs()
    {
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] == null)
                {
                    int type = Random.Range(0, 4);
                    float moveY = StartPoint.y + i * (DotSize + DotSpace);
                    GameObject newObj = Instantiate(BlocksGameObject[type],
                        new Vector3(StartPoint.x + j * (DotSize + DotSpace), moveY + 8, 0), Quaternion.identity);
                    newObj.GetComponent<BlockMode>().SpriteCloum = j;
                    newObj.GetComponent<BlockMode>().SpriteRow = i;
                    newObj.transform.DOMoveY(moveY, 0.4f, false);
                    myGameObject[i, j] = newObj;
                }
            }
        }
    }



    /// <summary>
    /// True when a column holds no blocks.
    /// </summary>
    bool ColumIsNull(int colum)
    {
        for (int i = 0; i < Row; i++)
        {
            if (myGameObject[i, colum] != null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Animates a block to its cell: y first over 0.2 s with a bounce, then x over 0.1 s after a
    /// 0.2 s delay. Positions are compared exactly, so only an axis that is off its slot gets a
    /// tween.
    /// </summary>
    void SetCubePostion(GameObject gm, int row, int colum)
    {
        Vector2 newVector = new Vector2(StartPoint.x + colum * (DotSize + DotSpace), StartPoint.y + row * (DotSize + DotSpace));
        if (gm.transform.position.y != newVector.y)
        {
            gm.transform.DOMoveY(StartPoint.y + row * (DotSize + DotSpace), 0.2f, false).SetEase(Ease.OutBounce);
        }
        if (gm.transform.position.x != newVector.x)
        {
            gm.transform.DOMoveX(StartPoint.x + colum * (DotSize + DotSpace), 0.1f, false).SetEase(Ease.OutBounce).SetDelay(0.2f);
        }
    }

    /// <summary>
    /// Projects a world point to the screen and then into the canvas's local space, and places the
    /// score preview there at z -10.
    /// </summary>
    void getUIPostion(Vector3 worldPoint)
    {
        Vector2 pos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            uicav.transform as RectTransform,
            RectTransformUtility.WorldToScreenPoint(Camera.main, worldPoint),
            Camera.main, out pos);
        (oneScoreUI.transform as RectTransform).anchoredPosition3D = new Vector3(pos.x, pos.y, -10);
    }

    /// <summary>
    /// The only place isDrag is cleared, after s seconds.
    /// </summary>
    IEnumerator end(float s = 0.01f)
    {
        yield return new WaitForSeconds(s);
        isDrag = false;
    }

    /// <summary>
    /// True if any block has an orthogonal neighbour of the same type. Each non-null cell seeds a
    /// new SelList and floods its group with GetAround; the first group of 2 or more returns at
    /// once. SelList is overwritten and left null.
    /// </summary>
    bool checkedClear()
    {
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                
                SelList = new List<GameObject>();
                if (myGameObject[i, j] != null)
                {
                    SelList.Add(myGameObject[i, j]);
                    GetAround(myGameObject[i, j], j, i);
                    if (SelList.Count >= 2)
                    {
                        SelList = null;
                        return true;
                    }
                    else
                    {
                        SelList = null;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Depth-first flood of boxobj's same-type group into SelList, which must already hold the
    /// starting block. With Direction.Null it picks the in-grid directions for the cell's position.
    /// With a direction it checks that neighbour, stopping if it is empty, already listed or of
    /// another type, then adds it and recurses in every in-grid direction except back. Neighbour
    /// cells are indexed without bounds checks, so every call must name a direction that stays
    /// inside the grid.
    /// </summary>
    void GetAround(GameObject boxobj, int selColum, int SelRow, Direction dirction = Direction.Null)
    {
        if (boxobj == null)
        {
            return;
        }
        if (dirction == Direction.Null)
        {
            if (selColum == 0 && SelRow == 0)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
            }
            else if (SelRow == 0 && selColum == Colum - 1)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
            }
            else if (SelRow == Row - 1 && selColum == 0)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
            }
            else if (SelRow == Row - 1 && selColum == Colum - 1)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Left);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
            }
            else if (selColum == 0)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
            }
            else if (selColum == Colum - 1)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
            }
            else if (SelRow == 0)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
            }
            else if (SelRow == Row - 1)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
            }
            else
            {
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
                GetAround(boxobj, selColum, SelRow, Direction.Up);
            }

            return;
        }
        else if (dirction == Direction.Up)
        {
            // Up looks at row + 1 and is only requested for cells below the top row.
            if (myGameObject[SelRow + 1, selColum] == null)
            {
                return;
            }
            // This linear scan of SelList marks visited blocks and keeps the flood from looping.
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow + 1, selColum])
                {
                    return;
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow + 1, selColum].GetComponent<BlockMode>().BlockType)
            {
                GameObject addobj = myGameObject[SelRow + 1, selColum];
                if (addobj == null)
                {
                    return;
                }
                int boxrow = SelRow + 1;
                int boxcolum = selColum;
                SelList.Add(addobj);
                // The new cell is at least row 1, so the row-0 cases cannot match here, and Down
                // is never followed because it leads back.
                if (boxrow == 0 && boxcolum == 0)
                {
                    GetAround(addobj, boxcolum, boxrow, Direction.Up);
                    GetAround(addobj, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxrow == 0 && boxcolum == Colum - 1)
                {
                    GetAround(addobj, boxcolum, boxrow, Direction.Up);
                    GetAround(addobj, boxcolum, boxrow, Direction.Left);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == 0)
                {
                    GetAround(addobj, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == Colum - 1)
                {
                    GetAround(addobj, boxcolum, boxrow, Direction.Left);
                    return;
                }
                else if (boxcolum == 0)
                {
                    if (boxrow < Row - 1)
                    {
                        GetAround(addobj, boxcolum, boxrow, Direction.Up);
                    }
                    GetAround(addobj, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxcolum == Colum - 1)
                {
                    if (boxrow < Row - 1)
                    {
                        GetAround(addobj, boxcolum, boxrow, Direction.Up);
                    }
                    GetAround(addobj, boxcolum, boxrow, Direction.Left);
                    return;
                }
                else if (boxrow == 0)
                {
                    GetAround(addobj, boxcolum, boxrow, Direction.Up);
                    GetAround(addobj, boxcolum, boxrow, Direction.Left);
                    GetAround(addobj, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxrow == Row - 1)
                {
                    GetAround(addobj, boxcolum, boxrow, Direction.Left);
                    GetAround(addobj, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else
                {
                    if (boxrow < Row - 1){
                        GetAround(addobj, boxcolum, boxrow, Direction.Up);
                    }
                    GetAround(addobj, boxcolum, boxrow, Direction.Left);
                    GetAround(addobj, boxcolum, boxrow, Direction.Right);
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else if (dirction == Direction.Down)
        {
            // Down mirrors Up with row - 1 and never follows Up back.
            if (myGameObject[SelRow - 1, selColum] == null)
            {
                return;
            }
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow - 1, selColum])
                {
                    return;
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow - 1, selColum].GetComponent<BlockMode>().BlockType)
            {
                GameObject downBox = myGameObject[SelRow - 1, selColum];
                if (downBox == null)
                {
                    return;
                }
                SelList.Add(downBox);
                int boxrow = SelRow - 1;
                int boxcolum = selColum;
                if (boxrow == 0 && boxcolum == 0)
                {
                    GetAround(downBox, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxrow == 0 && boxcolum == Colum - 1)
                {
                    GetAround(downBox, boxcolum, boxrow, Direction.Left);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == 0)
                {
                    GetAround(downBox, boxcolum, boxrow, Direction.Right);
                    GetAround(downBox, boxcolum, boxrow, Direction.Down);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == Colum - 1)
                {
                    GetAround(downBox, boxcolum, boxrow, Direction.Left);
                    GetAround(downBox, boxcolum, boxrow, Direction.Down);
                    return;
                }
                else if (boxcolum == 0)
                {
                    if (boxrow > 0)
                    {
                        GetAround(downBox, boxcolum, boxrow, Direction.Down);
                    }
                    GetAround(downBox, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxcolum == Colum - 1)
                {
                    GetAround(downBox, boxcolum, boxrow, Direction.Left);
                    if (boxrow > 0)
                    {
                        GetAround(downBox, boxcolum, boxrow, Direction.Down);
                    }
                    return;
                }
                else if (boxrow == 0)
                {
                    GetAround(downBox, boxcolum, boxrow, Direction.Left);
                    GetAround(downBox, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxrow == Row - 1)
                {
                    GetAround(downBox, boxcolum, boxrow, Direction.Left);
                    GetAround(downBox, boxcolum, boxrow, Direction.Right);
                    GetAround(downBox, boxcolum, boxrow, Direction.Down);
                    return;
                }
                else
                {
                    if (boxrow > 0)
                    {
                        GetAround(downBox, boxcolum, boxrow, Direction.Down);
                    }
                    GetAround(downBox, boxcolum, boxrow, Direction.Left);
                    GetAround(downBox, boxcolum, boxrow, Direction.Right);
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else if (dirction == Direction.Left)
        {
            // Left looks at column - 1 and never follows Right back.
            if (myGameObject[SelRow, selColum - 1] == null)
            {
                return;
            }
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow, selColum - 1])
                {
                    return;
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow, selColum - 1].GetComponent<BlockMode>().BlockType)
            {
                GameObject leftBox = myGameObject[SelRow, selColum - 1];
                if (leftBox == null)
                {
                    return;
                }
                SelList.Add(leftBox);
                int boxrow = SelRow;
                int boxcolum = selColum - 1;
                if (boxrow == 0 && boxcolum == 0)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Up);
                    return;
                }
                else if (boxrow == 0 && boxcolum == Colum - 1)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Left);
                    GetAround(leftBox, boxcolum, boxrow, Direction.Up);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == 0)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Down);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == Colum - 1)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Down);
                    GetAround(leftBox, boxcolum, boxrow, Direction.Left);
                    return;
                }
                else if (boxcolum == 0)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Up);
                    GetAround(leftBox, boxcolum, boxrow, Direction.Down);
                    return;
                }
                else if (boxcolum == Colum - 1)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Up);
                    GetAround(leftBox, boxcolum, boxrow, Direction.Down);
                    GetAround(leftBox, boxcolum, boxrow, Direction.Left);
                    return;
                }
                else if (boxrow == 0)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Up);
                    if (boxcolum > 0)
                    {
                        GetAround(leftBox, boxcolum, boxrow, Direction.Left);
                    }
                    return;
                }
                else if (boxrow == Row - 1)
                {
                    GetAround(leftBox, boxcolum, boxrow, Direction.Down);
                    if (boxcolum > 0)
                    {
                        GetAround(leftBox, boxcolum, boxrow, Direction.Left);
                    }
                    return;
                }
                else
                {
                    if (boxcolum > 0)
                    {
                        GetAround(leftBox, boxcolum, boxrow, Direction.Left);
                    }
                    GetAround(leftBox, boxcolum, boxrow, Direction.Up);
                    GetAround(leftBox, boxcolum, boxrow, Direction.Down);
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else if (dirction == Direction.Right)
        {
            // Right looks at column + 1 and never follows Left back.
            if (myGameObject[SelRow, selColum + 1] == null)
            {
                return;
            }
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow, selColum + 1])
                {
                    return;
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow, selColum + 1].GetComponent<BlockMode>().BlockType)
            {
                GameObject rightBox = myGameObject[SelRow, selColum + 1];
                if (rightBox == null)
                {
                    return;
                }
                SelList.Add(rightBox);
                int boxrow = SelRow;
                int boxcolum = selColum + 1;
                if (boxrow == 0 && boxcolum == 0)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Right);
                    GetAround(rightBox, boxcolum, boxrow, Direction.Up);
                    return;
                }
                else if (boxrow == 0 && boxcolum == Colum - 1)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Up);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == 0)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Down);
                    GetAround(rightBox, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxrow == Row - 1 && boxcolum == Colum - 1)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Down);
                    return;
                }
                else if (boxcolum == 0)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Down);
                    GetAround(rightBox, boxcolum, boxrow, Direction.Up);
                    GetAround(rightBox, boxcolum, boxrow, Direction.Right);
                    return;
                }
                else if (boxcolum == Colum - 1)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Down);
                    GetAround(rightBox, boxcolum, boxrow, Direction.Up);
                    return;
                }
                else if (boxrow == 0)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Up);
                    if (boxcolum < Colum - 1)
                    {
                        GetAround(rightBox, boxcolum, boxrow, Direction.Right);
                    }
                    return;
                }
                else if (boxrow == Row - 1)
                {
                    GetAround(rightBox, boxcolum, boxrow, Direction.Down);
                    if (boxcolum < Colum - 1)
                    {
                        GetAround(rightBox, boxcolum, boxrow, Direction.Right);
                    }
                    return;
                }
                else
                {
                    if (boxcolum < Colum - 1)
                    {
                        GetAround(rightBox, boxcolum, boxrow, Direction.Right);
                    }
                    GetAround(rightBox, boxcolum, boxrow, Direction.Down);
                    GetAround(rightBox, boxcolum, boxrow, Direction.Up);
                    return;
                }
            }
            else
            {
                return;
            }
        }
    }




    /// <summary>
    /// Public route to game over, which also submits the score.
    /// </summary>
    public void TimeGameOver()
    {
        GameOver();
    }

    /// <summary>
    /// Waits dtime seconds, then starts the countdown through TimeModeManage.
    /// </summary>
    public IEnumerator StarTimeDelay(float dtime)
    {
        yield return new WaitForSeconds(dtime);
        TimeModeManage.CreateInstance().StartRun();
    }
}
