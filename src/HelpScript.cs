/*
 * Runs a three-stage connect-the-blocks tutorial. Each stage lays out a small grid of block
 * prefabs, loops a hand pointer over the expected swipe, and lets the player drag a chain through
 * orthogonally adjacent blocks of the same type. The finger-down, drag and finger-up handlers
 * share three pieces of state: the chain SelList, its tail touchStartObject and the isDrag gate.
 * DrawLine grows or backs up the chain and redraws the Vectrosity line and its corner dots. On
 * release, a chain of two or more is cleared, the grid collapses down and left, and a flood-fill
 * search checks whether any pair can still be joined. When none can, an empty grid advances to the
 * next stage (after the third it loads scene 1), while leftover blocks rebuild stage 2 or 3.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Instance() finds this component in the scene. The public TouchDownFun, TouchDragFun and
/// TouchUpFun methods are where input enters.
/// </summary>
public class HelpScript : MonoBehaviour
{

    //(-2.1,-3)--(2.1,2.1)
    public GameObject[] BlocksGameObject;

    /// <summary>
    /// Grid of block instances indexed [row, column], where a null entry is an empty cell. Row 0
    /// has the lowest y because y grows with the row index. Each of HelpFirst, HelpTwo and
    /// HelpThree reallocates it at the current Row by Colum size.
    /// </summary>
    private GameObject[,] myGameObject;

    /// <summary>
    /// Ordered chain of the current drag: the first touched block is at index 0 and the current
    /// tail is last. It is null between drags. checkedClear also uses it as scratch space for its
    /// flood fill, so that must not run while a drag's chain is still needed.
    /// </summary>
    private List<GameObject> SelList;

    /// <summary>
    /// A fifth of the screen width in pixels, used as the base for line width. Screen.width / 5 is
    /// integer division done before the float assignment, so a width of 1082 gives 216, not 216.4.
    /// </summary>
    float oneunit;

    /// <summary>
    /// lineTex and capTex together make the rounded end cap registered in Start. lineTex also draws
    /// the chain line, and DotTex draws the dots.
    /// </summary>
    public Texture2D lineTex;
    public Texture2D capTex;
    public Texture2D DotTex;

    /// <summary>
    /// Prefabs created on every clear: Am carries the ClearAm trail, and CAm carries the ClearMM
    /// effect placed at the chain's last block.
    /// </summary>
    public GameObject Am;
    public GameObject CAm;
    public GameObject bg;

    public GameObject audioGameObject;

    private AudioManage audioManage;
    #region 单例

    /// <summary>
    /// Private, so the component can't be built with new; Unity creates it when it is attached.
    /// </summary>
    private HelpScript()
    {
    }

    private static HelpScript instance;
    #endregion
    /// <summary>
    /// Finds the scene's HelpScript on first use and caches it in the static field. It returns null
    /// if the scene has none.
    /// </summary>
    public static HelpScript Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(HelpScript)) as HelpScript;
        }
        return instance;
    }

    /// <summary>
    /// Shared view model; only its IsSetEndCap flag is read and written here, in Start.
    /// </summary>
    private MainViewModel mvm = MainViewModel.CreateInstance();

    public GameObject HardGameObject;

    /// <summary>
    /// Current tutorial stage, from 1 to 3. Start sets 1, HelpTwo sets 2 and HelpThree sets 3.
    /// NextHelp and ResultTheHelp branch on it.
    /// </summary>
    private int helpLevel;

    /// <summary>
    /// Looping tween of the hand pointer for the current stage. The first touch kills it and hides
    /// the hand.
    /// </summary>
    private Tweener hardtween;

    /// <summary>
    /// Grid size used by every loop over myGameObject. Each stage overwrites both values before
    /// allocating the grid, so the inspector values are replaced in Start through HelpFirst.
    /// </summary>
    public int Row = 10;
    public int Colum = 8;

    /// <summary>
    /// The cell pitch is DotSize + DotSpace = 0.6 world units, so cell (row, column) sits at
    /// StartPoint + (0.6 * column, 0.6 * row).
    /// </summary>
    private float DotSize = 0.5f;
    private float DotSpace = 0.1f;

    /// <summary>
    /// World position of cell (0, 0); each stage sets its own value.
    /// </summary>
    Vector2 StartPoint = new Vector2(-2.1f, -3f);

    /// <summary>
    /// Start and end of the hand's horizontal swipe in stage one. The tween uses only the x of
    /// FirstHandEnd.
    /// </summary>
    Vector2 FirstHandBegin = new Vector2(-0.2f, -0.9f);
    Vector2 FirstHandEnd = new Vector2(0.85f, -0.9f);

    /// <summary>
    /// Start and end of the hand's vertical swipe in stage two. The tween uses only the y of
    /// TwoHandEnd.
    /// </summary>
    Vector2 TwoHandBegin = new Vector2(-0.95f, -1.29f);
    Vector2 TwoHandEnd = new Vector2(-0.95f, 0.12f);

    /// <summary>
    /// Corner points of the hand's L-shaped path in stage three, followed linearly from the first
    /// point to the last.
    /// </summary>
    Vector3[] threepath = new Vector3[3] {
        new Vector3(0.4f,-1.1f),
        new Vector3(-0.3f,-1.1f),
        new Vector3(-0.3f,-0.3f)
    };

    Color lineColor = Color.black;

    /// <summary>
    /// Line colours for block types 0 to 3, used in beginDrag and createAmEnd.
    /// </summary>
    static Color ColorGreen = new Color(61f / 255.0f, 195f / 255.0f, 142f / 255.0f);
    static Color ColorYellow = new Color(1f, 0.7176471f, 0.32941177f);
    static Color ColorWhite = new Color(57f / 255.0f, 151f / 255.0f, 180f / 255.0f);
    static Color ColorRad = new Color(0.8509804f, 0.25882354f, 0.27058825f);

    /// <summary>
    /// Instruction panels for stages one to three plus the closing one, shown and hidden through
    /// MessageEffeor.
    /// </summary>
    public GameObject oneAlert;
    public GameObject twoAlert;
    public GameObject threeAlert;
    public GameObject fourAlert;


    /// <summary>
    /// Current line width in pixels. changeLineWidth recomputes it on every drag step, and it is
    /// also passed to the ClearAm trail.
    /// </summary>
    int lineWidth = 20;

    /// <summary>
    /// Tail of the current chain: first the block the drag started on, then whichever block was
    /// added or backed up to last. It stays non-null while a finger is down on a chain.
    /// </summary>
    GameObject touchStartObject;
    /// <summary>
    /// World point where every clear trail ends.
    /// </summary>
    static Vector3 endAmPostion = new Vector3(0, 2.5f);
    /// <summary>
    /// True from the start of a drag until end() clears it after a delay. While it is true,
    /// TouchDownFun ignores new touches.
    /// </summary>
    bool isDrag;

    /// <summary>
    /// Vectrosity lines for the chain. Mylines runs through the chain and ends at the finger, and
    /// MyDots marks its ends and corners. Both are destroyed and recreated for each drag.
    /// </summary>
    VectorLine Mylines;
    VectorLine MyDots;
    int dotwidth;

    int currindex;

    int dotCount;

    List<BlockMode> tempSellist;

    /// <summary>
    /// Sets up stage one first. The rounded end cap must be registered before beginDrag assigns it
    /// to a line, which only happens on a later touch.
    /// </summary>
    void Start()
    {

        oneunit = Screen.width / 5;
        helpLevel = 1;
        HelpFirst();
        // The view-model flag guards this, so the cap is registered only when the flag is not yet
        // set.
        if (!mvm.IsSetEndCap)
        {
            VectorLine.SetEndCap("rounded", EndCap.Mirror, new Texture2D[2] { lineTex, capTex });
            mvm.IsSetEndCap = true;
        }

        // audioManage is first used in beginDrag on a touch; HelpFirst does not use it.
        audioManage = audioGameObject.GetComponent<AudioManage>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Search step for GetAround. Null marks the first call on a cell and picks in-grid directions
    /// from its position. Up moves to row + 1, Down to row - 1, Left to column - 1 and Right to
    /// column + 1.
    /// </summary>
    public enum Direction
    {
        Null,
        //上
        Up,
        //下
        Down,
        //左
        Left,
        //右
        Right,
    }


    /// <summary>
    /// Stage one is a single row of two blocks from one random prefab, so the only move is to join
    /// them with the horizontal swipe the hand shows.
    /// </summary>
    public void HelpFirst()
    {
        bg.transform.localScale = new Vector3(0.33f, 0.33f);
        Row = 1;
        Colum = 2;
        StartPoint = new Vector2(-0.3f, -0.3f);
        myGameObject = new GameObject[Row, Colum];
        // Random.Range with int bounds excludes the maximum, so the prefab index is 0 to 3.
        int bloackType = UnityEngine.Random.Range(0, 4);
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                // Each block records its own grid cell in BlockMode; DrawLine uses it for
                // adjacency and ClearBlockAndLine for indexing. For example, cell (0, 1) is placed
                // at (-0.3 + 0.6, -0.3) = (0.3, -0.3).
                GameObject item = Instantiate(BlocksGameObject[bloackType], new Vector3(StartPoint.x + (j) * (DotSize + DotSpace), StartPoint.y + (i) * (DotSize + DotSpace), 0), Quaternion.identity);
                item.GetComponent<BlockMode>().SpriteCloum = j;
                item.GetComponent<BlockMode>().SpriteRow = i;
                // From() makes the fade run from alpha 0 up to the sprite's current alpha,
                // staggered by row and column. Cell (0, 1) starts after 0.01 s.
                item.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, .5f).From().SetDelay(i * 0.08f + (j * .01f));
                myGameObject[i, j] = item;

            }
        }
        HardGameObject.transform.position = FirstHandBegin;
        var pa = HardGameObject.transform.rotation.eulerAngles.x;
        var pb = HardGameObject.transform.rotation.eulerAngles.y;
        var pc = HardGameObject.transform.rotation.eulerAngles.z;
        // Keeps the hand's x and y rotation and sets only z: 0 here for a sideways swipe, -90 in
        // stage two for an upward one.
        pc = 0;
        HardGameObject.transform.rotation = Quaternion.Euler(pa, pb, pc);
        HardGameObject.SetActive(true);
        // SetLoops(-1) repeats the move forever; only the Kill in TouchDownFun stops it.
        hardtween = HardGameObject.transform.DOMoveX(FirstHandEnd.x, 1).SetLoops(-1);
        oneAlert.GetComponent<MessageEffeor>().ShowThis();

    }

    /// <summary>
    /// Stage two has three rows by two columns. Each column is built from the prefab at its column
    /// index, so the moves are vertical chains of three.
    /// </summary>
    public void HelpTwo()
    {
        helpLevel = 2;
        bg.transform.localScale = new Vector3(0.35f, 0.6f);
        Row = 3;
        Colum = 2;
        StartPoint = new Vector2(-0.3f, -0.9f);
        myGameObject = new GameObject[Row, Colum];

        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                // Example: cell (2, 1) lands at (-0.3 + 0.6, -0.9 + 1.2) = (0.3, 0.3) and starts
                // fading in after 2 * 0.08 + 0.01 = 0.17 s.
                GameObject item = Instantiate(BlocksGameObject[j], new Vector3(StartPoint.x + (j) * (DotSize + DotSpace), StartPoint.y + (i) * (DotSize + DotSpace), 0), Quaternion.identity);
                item.GetComponent<BlockMode>().SpriteCloum = j;
                item.GetComponent<BlockMode>().SpriteRow = i;
                item.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, .5f).From().SetDelay(i * 0.08f + (j * .01f));
                myGameObject[i, j] = item;
            }
        }
        HardGameObject.transform.position = TwoHandBegin;
        var pa = HardGameObject.transform.rotation.eulerAngles.x;
        var pb = HardGameObject.transform.rotation.eulerAngles.y;
        var pc = HardGameObject.transform.rotation.eulerAngles.z;
        pc = -90;
        HardGameObject.transform.rotation = Quaternion.Euler(pa, pb, pc);
        HardGameObject.SetActive(true);
        // The hand moves from y -1.29 up to y 0.12 and repeats.
        hardtween = HardGameObject.transform.DOMoveY(TwoHandEnd.y, 1).SetLoops(-1);
        oneAlert.GetComponent<MessageEffeor>().HideThis();
        twoAlert.GetComponent<MessageEffeor>().ShowThis();
    }

    /// <summary>
    /// Stage three is a two by three grid with one empty cell. Prefab index 2 fills (0, 0), (0, 1)
    /// and (1, 0), an L shape. Prefab 3 fills (0, 2) and (1, 1), which only touch diagonally.
    /// </summary>
    public void HelpThree()
    {
        helpLevel = 3;
        bg.transform.localScale = new Vector3(0.4f, 0.4f);
        Row = 2;
        Colum = 3;
        StartPoint = new Vector2(-0.6f, -0.6f);
        myGameObject = new GameObject[Row, Colum];
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                int bloackType = 2;
                if (i == 0 && j == 2)
                {
                    bloackType = 3;
                }
                else if (i == 1 && j == 1)
                {
                    bloackType = 3;
                }
                else if (i == 1 && j == 2)
                {
                    // Cell (1, 2) stays empty, and every grid loop skips null cells.
                    myGameObject[i, j] = null;
                    continue;
                }
                GameObject item = Instantiate(BlocksGameObject[bloackType], new Vector3(StartPoint.x + (j) * (DotSize + DotSpace), StartPoint.y + (i) * (DotSize + DotSpace), 0), Quaternion.identity);
                item.GetComponent<BlockMode>().SpriteCloum = j;
                item.GetComponent<BlockMode>().SpriteRow = i;
                item.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, .5f).From().SetDelay(i * 0.08f + (j * .01f));
                myGameObject[i, j] = item;
            }
        }
        HardGameObject.transform.position = threepath[0];
        var pa = HardGameObject.transform.rotation.eulerAngles.x;
        var pb = HardGameObject.transform.rotation.eulerAngles.y;
        var pc = HardGameObject.transform.rotation.eulerAngles.z;
        pc = 0;
        HardGameObject.transform.rotation = Quaternion.Euler(pa, pb, pc);
        HardGameObject.SetActive(true);
        // Linear path through the three corners in one second; 10 is the path resolution.
        hardtween = HardGameObject.transform.DOPath(threepath, 1, PathType.Linear, PathMode.Full3D, 10).SetLoops(-1);
        twoAlert.GetComponent<MessageEffeor>().HideThis();
        threeAlert.GetComponent<MessageEffeor>().ShowThis();
    }

    /// <summary>
    /// Hides the start block's sprite almost at once so the drawn line and dot show in its place;
    /// EndDown restores it.
    /// </summary>
    private void beginDown()
    {

        if (touchStartObject != null)
        {
            touchStartObject.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, .001f);
        }
    }

    /// <summary>
    /// On release, makes every block of the chain's type opaque and white again at sorting order
    /// 10. This undoes the fades that beginDown and DrawLine applied to chain members.
    /// </summary>
    private void EndDown()
    {
        if (touchStartObject != null)
        {
            int blockType = touchStartObject.GetComponent<BlockMode>().BlockType;
            for (int i = 0; i < Row; i++)
            {
                for (int j = 0; j < Colum; j++)
                {
                    GameObject boxobj = myGameObject[i, j];
                    if (boxobj != null && boxobj.GetComponent<BlockMode>().BlockType == blockType)
                    {
                        // A near-zero fade acts as an instant alpha change, and setting color to
                        // white also puts alpha back to 1.
                        boxobj.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, .0001f);
                        boxobj.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
                        boxobj.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Finger-down handler: starts a chain on the touched object unless a drag is running or a
    /// chain tail is still set.
    /// </summary>
    public void TouchDownFun(FingerDownEvent TouchDownEventArgs)
    {

        if (isDrag || touchStartObject != null)
        {
            return;
        }

        // The first touch of a stage stops the looping hand hint and hides the hand.
        if (hardtween != null)
        {
            hardtween.Kill(false);
            HardGameObject.SetActive(false);
        }
        isDrag = true;
        // beginDrag reads BlockMode from this selection.
        touchStartObject = TouchDownEventArgs.Selection;
        beginDrag();
    }

    /// <summary>
    /// Starts a new chain with the tail as its only member, picks the line colour from the block
    /// type, and rebuilds both Vectrosity lines empty with the first dot on the start block.
    /// </summary>
    void beginDrag()
    {
        SelList = new List<GameObject>();
        SelList.Add(touchStartObject);
        beginDown();
        // Block types 0 to 3 map to the four static colours; any other type keeps the previous
        // lineColor.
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
        // A line from an earlier drag is destroyed before a new empty one is made, so points never
        // carry over between drags.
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
        // MyDots is drawn as separate points with DotTex. changeLineWidth sets its width just
        // below, before the first Draw3D.
        MyDots = new VectorLine("MyDots", new List<Vector3>(), DotTex, dotwidth, LineType.Points);
        MyDots.color = lineColor;
        MyDots.points3.Add(touchStartObject.transform.position);
        audioManage.PlaySelect(1);
        changeLineWidth();
        MyDots.Draw3D();
    }

    /// <summary>
    /// Sets both lines to 0.15 * u * oneunit pixels, rounded. With oneunit 216: u = 1 gives 32.4 →
    /// 32, u = 1.2 gives 38.88 → 39, and u = 1.5 gives 48.6 → 49. Both Mylines and MyDots must
    /// exist.
    /// </summary>
    void changeLineWidth(float u = 1f)
    {
        float lineRatio = 0.15f;
        lineWidth = Mathf.RoundToInt(lineRatio * u * oneunit);
        Mylines.lineWidth = lineWidth;
        MyDots.lineWidth = lineWidth;
    }



    /// <summary>
    /// Drag handler. If no chain is active, a drag that lands on an object starts one just as a
    /// touch-down would; otherwise the move extends the current chain.
    /// </summary>
    public void TouchDragFun(DragGesture gesture)
    {

        if (!touchStartObject || !isDrag)
        {
            if (gesture.Selection != null)
            {
                // A chain starts here only when no chain list exists, no tail is set and no drag
                // is flagged.
                if (SelList == null && !touchStartObject && !isDrag)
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
    /// Finger-up handler: restores the chain's block sprites, then hands the chain to CheckClear,
    /// or just reopens input if there was no chain. The tail is cleared last because EndDown reads
    /// its type.
    /// </summary>
    public void TouchUpFun(FingerUpEvent TouchupEventArgs)
    {
        Debug.Log("end");

        EndDown();

        if (SelList != null)
        {
            currindex = 0;
            // dotCount is the chain length that CheckClear tests; a lone block counts as 1 and is
            // not cleared.
            dotCount = SelList.Count;
            CheckClear();
        }
        else
        {

            // With no chain, only the input gate needs reopening, after 0.03 s.
            StartCoroutine(end(.03f));
        }
        touchStartObject = null;
    }

    /// <summary>
    /// Extends, shortens or just redraws the chain for one drag step. Mylines holds the block
    /// centres followed by one last point that follows the finger.
    /// </summary>
    void DrawLine(DragGesture gesture)
    {
        // First step of a drag: the line gets the start block's centre plus a second point at the
        // finger.
        if (Mylines.points3.Count == 0)
        {
            Mylines.points3.Add(touchStartObject.transform.position);
            Mylines.points3.Add(GetWorldPos(gesture.Position));
        }
        else
        {
            if (gesture.Selection != null)
            {
                GameObject rsobj = gesture.Selection;
                if (rsobj != touchStartObject)
                {
                    // Moving back onto the previous block undoes the last step. The block being
                    // left shows its sprite again and leaves the chain, the trailing finger point
                    // is dropped, and the previous block becomes the tail. The finger update
                    // further down then moves the new last point, the dropped block's centre, to
                    // the finger.
                    if (SelList.Count >= 2 && rsobj == SelList[SelList.Count - 2])
                    {
                        SelList[SelList.Count - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 0.001f);
                        SelList.RemoveAt(SelList.Count - 1);
                        Mylines.points3.Remove(Mylines.points3[Mylines.points3.Count - 1]);
                        touchStartObject = SelList[SelList.Count - 1];
                    }
                    else if (
                        rsobj.GetComponent<BlockMode>().BlockType == touchStartObject.GetComponent<BlockMode>().BlockType &&
                        !SelList.Contains(rsobj))
                    {
                        // A block is added only if it has the tail's type, is not yet in the chain
                        // and is an orthogonal neighbour of the last member. Sharing a row or
                        // column rules out diagonals, and a difference of one rules out gaps. From
                        // (0, 0), cell (0, 1) passes on same row and column + 1, while (1, 1)
                        // fails the first test.
                        if (
                            rsobj.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow ||
                            rsobj.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum)
                        {
                            if (
                                rsobj.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow + 1 ||
                                rsobj.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow - 1 ||
                                rsobj.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum + 1 ||
                                rsobj.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum - 1)
                            {
                                rsobj.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.001f);
                                SelList.Add(rsobj);
                                touchStartObject = rsobj;
                                // The finger point becomes the new block's centre and a fresh
                                // finger point is appended, so the line always keeps one trailing
                                // point.
                                Mylines.points3[Mylines.points3.Count - 1] = rsobj.transform.position;
                                Mylines.points3.Add(GetWorldPos(gesture.Position));
                                // The select sound receives the new chain length.
                                audioManage.PlaySelect(SelList.Count);
                            }
                        }

                    }
                }
                // Rebuilds the dots from scratch: one at the first member, one at the last, and
                // one at each member where the chain turns, all at z = 1.
                MyDots.points3.Clear();
                for (int i = 0; i < SelList.Count; i++)
                {
                    if (i < 2)
                    {
                        if (i == 0)
                        {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1f));
                        }
                        else if (i == SelList.Count - 1)
                        {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1f));

                        }
                    }
                    else
                    {
                        if (i == SelList.Count - 1)
                        {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1f));
                        }
                        // Detects a turn at i - 1: the segment into i is vertical (same x) while
                        // the one into i - 1 is not, or the same with y for horizontal. For chain
                        // (0, 0) → (0, 1) → (1, 1), the last two share x and the first differs, so
                        // (0, 1) gets a corner dot.
                        if (SelList[i].transform.position.x == SelList[i - 1].transform.position.x)
                        {
                            if (SelList[i].transform.position.x != SelList[i - 2].transform.position.x)
                            {
                                MyDots.points3.Add(new Vector3(SelList[i - 1].transform.position.x, SelList[i - 1].transform.position.y, 1f));
                            }
                        }
                        else if (SelList[i].transform.position.y == SelList[i - 1].transform.position.y)
                        {
                            if (SelList[i].transform.position.y != SelList[i - 2].transform.position.y)
                            {
                                MyDots.points3.Add(new Vector3(SelList[i - 1].transform.position.x, SelList[i - 1].transform.position.y, 1f));
                            }
                        }

                    }
                }
            }
            // Runs on every drag step, so the trailing point always follows the finger.
            Mylines.points3[Mylines.points3.Count - 1] = GetWorldPos(gesture.Position);

        }

        // Longer chains draw thicker lines: 5 to 8 blocks at 1.2 times, more than 8 at 1.5 times.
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
        Mylines.layer = 1;
        MyDots.layer = 2;
        Mylines.Draw3D();
        MyDots.Draw3D();
    }



    /// <summary>
    /// Converts a screen position to world space at the camera distance of this script's object, so
    /// finger points share one depth.
    /// </summary>
    Vector3 GetWorldPos(Vector2 screenPos)
    {
        var cam = Camera.main;
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x,
                                                   screenPos.y,
                                                   Mathf.Abs(transform.position.z - cam.transform.position.z)));

    }

    /// <summary>
    /// Clears a finished chain. With fewer than two blocks it drops the lines and reopens input
    /// shortly. With two or more it plays the clear trail and sound, removes the blocks, then
    /// checks what the grid allows next.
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
        }
        else
        {
            if (MyDots != null)
            {
                VectorLine.Destroy(ref MyDots);
            }
            if (Mylines != null)
            {
                VectorLine.Destroy(ref Mylines);
                // CreateAm reads positions from SelList, so it must run before ClearBlockAndLine
                // destroys those blocks and sets SelList to null.
                CreateAm(SelList[SelList.Count - 1].transform.position);
                audioManage.PlayClear();
                ClearBlockAndLine();
                StartCoroutine(end(0.4f));
                // Runs at once, before the fall tweens finish, since it only reads the updated
                // grid array.
                IsEnd();
            }

        }
    }

    /// <summary>
    /// Decides what follows a clear. If a pair of touching same-type blocks remains, play
    /// continues; otherwise an empty grid advances and a non-empty one is rebuilt.
    /// </summary>
    public void IsEnd()
    {
        bool isclear = checkedClear();
        if (isclear)
        {
            return;
        }
        if (IsNextHelp())
        {
            StartCoroutine(NextHelp());
        }
        else
        {
            StartCoroutine(ResultTheHelp());
        }
    }

    /// <summary>
    /// Advances after a short pause: stage 1 to 2, stage 2 to 3. After stage 3 it shows the closing
    /// panel for 1.5 s and then loads the next scene.
    /// </summary>
    IEnumerator NextHelp()
    {
        if (helpLevel == 1)
        {
            yield return new WaitForSeconds(0.3f);
            HelpTwo();
        }
        else if (helpLevel == 2)
        {
            yield return new WaitForSeconds(0.3f);
            HelpThree();
        }
        else
        {
            threeAlert.GetComponent<MessageEffeor>().HideThis();
            fourAlert.GetComponent<MessageEffeor>().ShowThis();
            yield return new WaitForSeconds(1.5f);
            goPage();
        }

    }

    void goPage()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    /// <summary>
    /// True only when every cell is null; it returns false on the first occupied cell.
    /// </summary>
    public bool IsNextHelp()
    {
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] != null)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Used when blocks remain but none can be joined: waits, destroys the leftovers and rebuilds
    /// the current stage from scratch. Only stages 2 and 3 are rebuilt here.
    /// </summary>
    public IEnumerator ResultTheHelp()
    {
        yield return new WaitForSeconds(0.3f);
        clearAll();
        if (helpLevel == 2)
        {
            HelpTwo();
        }
        else if (helpLevel == 3)
        {
            HelpThree();
        }
    }

    /// <summary>
    /// Destroys every remaining block and nulls its cell. Row and Colum stay as they are until the
    /// stage builder replaces them.
    /// </summary>
    void clearAll()
    {
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] != null)
                {
                    GameObject.Destroy(myGameObject[i, j]);
                    myGameObject[i, j] = null;
                }
            }
        }
    }


    /// <summary>
    /// Builds a colour trail like CreateAm, but with random bend directions and a colour chosen
    /// from the given block type. It does not create the ClearMM effect.
    /// </summary>
    void createAmEnd(Vector3 startP, int blocktype)
    {
        GameObject amA = Instantiate(Am);
        // Random.Range(3, 5) with ints gives 3 or 4 points: the start, one or two bends, and the
        // end.
        int pointCount = UnityEngine.Random.Range(3, 5);
        bool isSx = true;
        bool isSy = true;
        Vector2[] vector2s = new Vector2[pointCount];

        // Range(0, 10) > 5 is true for 6 to 9, so each axis flips with a chance of 4 in 10.
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            isSx = false;
        }
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            isSy = false;
        }

        Vector3 startScreenPos = Camera.main.WorldToScreenPoint(startP);
        Vector3 endScreenPos = Camera.main.WorldToScreenPoint(endAmPostion);

        // Offset steps in pixels, using integer division of Screen.width by 18 and Screen.height
        // by 32; on a 1080 by 1920 screen both are 60.
        float bsx = Screen.width / 18;
        float bsy = Screen.height / 32;

        for (int i = 0; i < pointCount; i++)
        {
            float x = 0;
            float y = 0;
            if (i == 0)
            {
                vector2s[0] = startScreenPos;
            }
            else if (i == pointCount - 1)
            {
                vector2s[pointCount - 1] = endScreenPos;
            }
            else
            {
                if (isSx)
                {
                    // Bend i is offset by step * i * a random factor from 1 to 2. With a 60 px
                    // step, bend 1 lies 60 to 120 px away and bend 2 lies 120 to 240 px away.
                    x = -bsx * i * UnityEngine.Random.Range(1f, 2f);
                }
                else
                {
                    x = bsx * i * UnityEngine.Random.Range(1f, 2f);
                }
                if (isSy)
                {
                    y = bsy * i * UnityEngine.Random.Range(1f, 2f);
                }
                else
                {
                    y = -bsy * i * UnityEngine.Random.Range(1f, 2f);
                }
                vector2s[i] = new Vector2(startScreenPos.x + x, startScreenPos.y + y);
            }
        }

        Color color = Color.black;
        if (blocktype == 0)
        {
            color = ColorGreen;
        }
        else if (blocktype == 1)
        {
            color = ColorWhite;
        }
        else if (blocktype == 2)
        {
            color = ColorRad;
        }
        else if (blocktype == 3)
        {
            color = ColorYellow;
        }

        // The points are in screen pixels; ClearAm draws the trail at the current lineWidth.
        amA.GetComponent<ClearAm>().CreateLine(color, lineWidth, vector2s);
    }

    /// <summary>
    /// Plays the clear effect at the chain's last block. A ClearMM effect goes there in the line
    /// colour. A ClearAm trail of 3 or 4 screen points runs from that block, through random bends,
    /// to the screen position of endAmPostion.
    /// </summary>
    void CreateAm(Vector3 startP)
    {
        GameObject amA = Instantiate(Am);
        GameObject amC = Instantiate(CAm);
        amC.transform.position = startP;

        amC.GetComponent<ClearMM>().CreateAm(lineColor);
        int pointCount = UnityEngine.Random.Range(3, 5);
        bool isSx = true;
        bool isSy = true;
        Vector2[] vector2s = new Vector2[pointCount];
        // Starting horizontal bend side. It is overwritten below whenever an earlier chain block
        // has a different x from the last one.
        if (SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum > 3)
        {
            isSx = false;
        }

        // Walks back from the second-to-last block to the first one whose x differs from the last
        // block. If the chain came from the right, the bends go left (negative x); if from the
        // left, they go right. The y loop below does the same: a chain coming from above sends the
        // bends down, and one from below sends them up.
        for (int i = SelList.Count - 2; i >= 0; i--)
        {
            if (SelList[i].transform.position.x > startP.x)
            {
                isSx = true;
                break;
            }
            else if (SelList[i].transform.position.x < startP.x)
            {
                isSx = false;
                break;

            }
        }
        for (int i = SelList.Count - 2; i >= 0; i--)
        {
            if (SelList[i].transform.position.y > startP.y)
            {
                isSy = false;
                break;
            }
            else if (SelList[i].transform.position.y < startP.y)
            {
                isSy = true;
                break;

            }
        }

        // World points become screen pixels; assigning the Vector3 to a Vector2 drops the depth.
        Vector3 startScreenPos = Camera.main.WorldToScreenPoint(startP);
        Vector3 endScreenPos = Camera.main.WorldToScreenPoint(endAmPostion);

        float bsx = Screen.width / 18;
        float bsy = Screen.height / 32;

        for (int i = 0; i < pointCount; i++)
        {
            float x = 0;
            float y = 0;
            if (i == 0)
            {
                vector2s[0] = startScreenPos;
            }
            else if (i == pointCount - 1)
            {
                vector2s[pointCount - 1] = endScreenPos;
            }
            else
            {
                if (isSx)
                {
                    x = -bsx * i * UnityEngine.Random.Range(1f, 2f);
                }
                else
                {
                    x = bsx * i * UnityEngine.Random.Range(1f, 2f);
                }
                if (isSy)
                {
                    y = bsy * i * UnityEngine.Random.Range(1f, 2f);
                }
                else
                {
                    y = -bsy * i * UnityEngine.Random.Range(1f, 2f);
                }
                vector2s[i] = new Vector2(startScreenPos.x + x, startScreenPos.y + y);
            }
        }

        amA.GetComponent<ClearAm>().CreateLine(lineColor, lineWidth, vector2s);
    }


    /// <summary>
    /// Removes the chain from the grid and settles the rest. Each removed cell is filled by
    /// shifting its column down one step, empty columns are closed from the right, and every
    /// block's stored cell is resynced and tweened to its new place.
    /// </summary>
    private void ClearBlockAndLine()
    {
        // Orders the chain with ComparableStarInfoY before removal.
        SelList.Sort(new ComparableStarInfoY());
        for (int i = 0; i < SelList.Count; i++)
        {
            Debug.Log(SelList.Count);
            int x = SelList[i].GetComponent<BlockMode>().SpriteCloum;
            int y = SelList[i].GetComponent<BlockMode>().SpriteRow;
            Destroy(SelList[i]);
            myGameObject[y, x] = null;
            // Shifts every block above the hole down one row and lowers its SpriteRow. Because the
            // stored row follows the block, later chain members still read their current cell. In
            // a 3-row column, removing row 0 moves rows 1 and 2 to 0 and 1 and nulls row 2.
            for (int l = y; l < Row - 1; l++)
            {
                myGameObject[l, x] = myGameObject[l + 1, x];
                if (myGameObject[l, x] != null)
                {
                    myGameObject[l, x].GetComponent<BlockMode>().SpriteRow--;
                }
                myGameObject[l + 1, x] = null;
            }
        }

        // The chain is released here, before moveLeft and before checkedClear later reuses
        // SelList.
        SelList = null;
        moveLeft();
        // Writes each block's array position back into BlockMode, because moveLeft moves array
        // entries without updating it. Then tweens each block to its cell.
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] != null)
                {
                    myGameObject[i, j].GetComponent<BlockMode>().SpriteRow = i;
                    myGameObject[i, j].GetComponent<BlockMode>().SpriteCloum = j;
                    SetCubePostion(myGameObject[i, j], i, j);
                }
            }
        }
        StartCoroutine(end(.4f));
    }

    /// <summary>
    /// Closes empty columns by moving everything right of them one column left. It scans from the
    /// right, so several gaps are handled. With three columns and column 0 empty: column 1 moves to
    /// 0, which empties column 1, so column 2 moves to 1 and column 2 is left empty.
    /// </summary>
    void moveLeft()
    {
        for (int i = Colum - 1; i >= 0; i--)
        {
            if (ColumIsNull(i))
            {
                // Continues while the current column is still empty and a column exists to its
                // right, carrying the gap out to the right edge.
                for (int j = i; ColumIsNull(j) && j < Colum - 1; j++)
                {
                    for (int k = 0; k < Row; k++)
                    {
                        myGameObject[k, j] = myGameObject[k, j + 1];
                        myGameObject[k, j + 1] = null;
                    }
                }
            }
        }
    }
    private bool ColumIsNull(int colum)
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
    /// Tweens a block to its cell. The vertical fall takes 0.2 s; the sideways slide waits 0.2 s
    /// and then takes 0.1 s, so a block drops first and then slides. Each axis moves only if it is
    /// off target.
    /// </summary>
    void SetCubePostion(GameObject gm, int row, int colum)
    {
        Vector2 targetPos = new Vector2(StartPoint.x + (colum) * (DotSize + DotSpace), StartPoint.y + (row) * (DotSize + DotSpace));
        if (gm.transform.position.y != targetPos.y)
        {
            gm.transform.DOMoveY(StartPoint.y + (row) * (DotSize + DotSpace), 0.2f, false).SetEase(Ease.OutBounce);
        }
        if (gm.transform.position.x != targetPos.x)
        {
            gm.transform.DOMoveX(StartPoint.x + (colum) * (DotSize + DotSpace), 0.1f, false).SetEase(Ease.OutBounce).SetDelay(0.2f);
        }
    }



    /// <summary>
    /// Reopens input after s seconds by clearing isDrag; the touch-up and clear paths start this.
    /// </summary>
    IEnumerator end(float s = .01f)
    {
        yield return new WaitForSeconds(s);
        isDrag = false;
    }

    /// <summary>
    /// Returns true if any block touches a same-type block orthogonally. For each occupied cell it
    /// seeds SelList with that block and flood-fills from it with GetAround. A group of two or more
    /// ends the scan. SelList is left null on every return.
    /// </summary>
    bool checkedClear()
    {
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                // A new list for each cell, so each flood fill starts from a single block.
                SelList = new List<GameObject>();
                if (myGameObject[i, j] != null)
                {
                    SelList.Add(myGameObject[i, j]);
                    GetAround(myGameObject[i, j], j, i, Direction.Null);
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
        SelList = null;
        return false;
    }

    /// <summary>
    /// Recursive flood fill that appends to SelList every block reachable from boxobj through
    /// orthogonal same-type neighbours. The Null call picks in-grid directions from the cell's
    /// position. Each directed call checks one neighbour; if it is new and matches, it adds it and
    /// recurses in the in-grid directions that don't lead back. The SelList membership test stops
    /// cycles.
    /// </summary>
    void GetAround(GameObject boxobj, int selColum, int SelRow, Direction dirction = Direction.Null)
    {
        if (boxobj == null)
        {
            return;
        }
        // Corners get two directions, edges three and inner cells four, so the first step never
        // indexes outside the grid. Row 0 has the lowest y, and Up is row + 1.
        if (dirction == Direction.Null)
        {
            //左上
            if (selColum == 0 && SelRow == 0)
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
            }
            else if (SelRow == 0 && selColum == Colum - 1)
            {//右上
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Left);

            }
            else if (SelRow == Row - 1 && selColum == 0)
            {//左下
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Down);

            }
            else if (SelRow == Row - 1 && selColum == Colum - 1)
            {//右下
                GetAround(boxobj, selColum, SelRow, Direction.Left);
                GetAround(boxobj, selColum, SelRow, Direction.Down);

            }
            else if (selColum == 0)
            {//左边
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Right);

            }
            else if (selColum == Colum - 1)
            {//右边
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Left);

            }
            else if (SelRow == 0)
            {//上边
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Left);

            }
            else if (SelRow == Row - 1)
            {//下边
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
        }
        else if (dirction == Direction.Up)
        {
            // Up checks the cell at row + 1 and stops if that cell is empty or already in SelList.
            if (myGameObject[SelRow + 1, selColum] == null)
            {
                return;
            }
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow + 1, selColum])
                {
                    return;
                }
            }
            // On a type match, the neighbour joins the group and searches on from its own cell,
            // never going Down back to boxobj. In stage two, from (0, 0), Up adds (1, 0), which
            // then goes Up to (2, 0), so the group reaches three.
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow + 1, selColum].GetComponent<BlockMode>().BlockType)
            {
                GameObject tempobj = myGameObject[SelRow + 1, selColum];
                if (tempobj == null)
                {
                    return;
                }
                int row = SelRow + 1;
                int colum = selColum;
                SelList.Add(tempobj);

                if (row == 0 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (row == 0 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                    GetAround(tempobj, colum, row, Direction.Left);
                }
                else if (row == Row - 1 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (row == Row - 1 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Left);
                }
                else if (colum == 0)
                {
                    if (row < Row - 1)
                    {
                        GetAround(tempobj, colum, row, Direction.Up);
                    }
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (colum == Colum - 1)
                {
                    if (row < Row - 1)
                    {
                        GetAround(tempobj, colum, row, Direction.Up);
                    }
                    GetAround(tempobj, colum, row, Direction.Left);
                }
                else if (row == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (row == Row - 1)
                {

                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else
                {
                    if (row < Row - 1)
                    {
                        GetAround(tempobj, colum, row, Direction.Up);
                    }
                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Right);
                }

            }
            else
            {
                return;
            }

        }
        else if (dirction == Direction.Down)
        {
            // Down mirrors Up on row - 1 and never searches Up again.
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
                GameObject tempobj = myGameObject[SelRow - 1, selColum];
                if (tempobj == null)
                {
                    return;
                }

                SelList.Add(tempobj);
                int row = SelRow - 1;

                int colum = selColum;

                if (row == 0 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (row == 0 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Left);
                }
                else if (row == Row - 1 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Right);
                    GetAround(tempobj, colum, row, Direction.Down);
                }
                else if (row == Row - 1 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Down);
                }
                else if (colum == 0)
                {
                    if (row > 0)
                    {
                        GetAround(tempobj, colum, row, Direction.Down);
                    }
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Left);
                    if (row > 0)
                    {
                        GetAround(tempobj, colum, row, Direction.Down);
                    }
                }
                else if (row == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (row == Row - 1)
                {

                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Right);
                    GetAround(tempobj, colum, row, Direction.Down);
                }
                else
                {
                    if (row > 0)
                    {
                        GetAround(tempobj, colum, row, Direction.Down);
                    }
                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Right);
                }
            }
            else
            {
                return;
            }
        }
        else if (dirction == Direction.Left)
        {
            // Left checks column - 1 the same way and never searches Right.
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
                GameObject tempobj = myGameObject[SelRow, selColum - 1];
                if (tempobj == null)
                {
                    return;
                }
                SelList.Add(tempobj);
                int row = SelRow;
                int colum = selColum - 1;

                if (row == 0 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                }
                else if (row == 0 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Left);
                    GetAround(tempobj, colum, row, Direction.Up);
                }
                else if (row == Row - 1 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                }

                else if (row == Row - 1 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                    GetAround(tempobj, colum, row, Direction.Left);
                }
                else if (colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                    GetAround(tempobj, colum, row, Direction.Down);
                }
                else if (colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                    GetAround(tempobj, colum, row, Direction.Down);
                    GetAround(tempobj, colum, row, Direction.Left);
                }
                else if (row == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                    if (colum > 0)
                    {
                        GetAround(tempobj, colum, row, Direction.Left);
                    }
                }
                else if (row == Row - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                    if (colum > 0)
                    {
                        GetAround(tempobj, colum, row, Direction.Left);
                    }
                }
                else
                {
                    if (colum > 0)
                    {
                        GetAround(tempobj, colum, row, Direction.Left);
                    }
                    GetAround(tempobj, colum, row, Direction.Up);
                    GetAround(tempobj, colum, row, Direction.Down);
                }
            }
            else
            {
                return;
            }

        }
        else if (dirction == Direction.Right)
        {
            // Right checks column + 1 the same way and never searches Left.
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
                GameObject tempobj = myGameObject[SelRow, selColum + 1];
                if (tempobj == null)
                {
                    return;
                }
                SelList.Add(tempobj);
                int row = SelRow;
                int colum = selColum + 1;
                if (row == 0 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Right);
                    GetAround(tempobj, colum, row, Direction.Up);
                }
                else if (row == 0 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                }
                else if (row == Row - 1 && colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (row == Row - 1 && colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                }
                else if (colum == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                    GetAround(tempobj, colum, row, Direction.Up);
                    GetAround(tempobj, colum, row, Direction.Right);
                }
                else if (colum == Colum - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                    GetAround(tempobj, colum, row, Direction.Up);
                }
                else if (row == 0)
                {
                    GetAround(tempobj, colum, row, Direction.Up);
                    if (colum < Colum - 1)
                    {
                        GetAround(tempobj, colum, row, Direction.Right);
                    }
                }
                else if (row == Row - 1)
                {
                    GetAround(tempobj, colum, row, Direction.Down);
                    if (colum < Colum - 1)
                    {
                        GetAround(tempobj, colum, row, Direction.Right);
                    }
                }
                else
                {
                    if (colum < Colum - 1)
                    {
                        GetAround(tempobj, colum, row, Direction.Right);
                    }
                    GetAround(tempobj, colum, row, Direction.Down);
                    GetAround(tempobj, colum, row, Direction.Up);
                }
            }
            else
            {
                return;
            }

        }
    }



}
