/*
 * Runs a block-clearing game with a limited number of moves per level. A grid of typed blocks is
 * dealt, and the player drags through orthogonally adjacent blocks of one type. Releasing over two
 * or more of them removes them, adds to the score, drops the blocks above and shifts empty columns
 * left. Input runs TouchDownFun or TouchDragFun, then beginDrag, DrawLine on each drag event,
 * TouchUpFun, CheckClear, ClearBlockAndLine and IsEnd. IsEnd either saves the board through
 * SaveBox or runs GameEnd, which pays a bonus and then advances the level or ends the game.
 * isDrag, touchStartObject and SelList hold the gesture state, SelList also serves as a scratch
 * list for checkedClear and GetAround, and progress is mirrored into MainViewModel and written out
 * by StateStorage.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using System;

/// <summary>
/// Sits beside a StapUiScript, which Start fetches from the same GameObject. The board is
/// myGameObject[row, column], with null for an empty cell. Each block's BlockMode SpriteRow and
/// SpriteCloum must match its array indices, because dragging, clearing and saving all read
/// coordinates from BlockMode rather than from the array.
/// </summary>
public class StapFiveMain : MonoBehaviour
{
    /// <summary>
    /// 添加方块
    /// </summary>
    public GameObject[] BlocksGameObject;

    /// <summary>
    /// 行数
    /// </summary>
    public int Row = 10;

    /// <summary>
    /// 列数
    /// </summary>
    public int Colum = 8;

    /// <summary>
    /// 存储方块二维数组
    /// </summary>
    GameObject[,] myGameObject;

    /// <summary>
    /// 方块大小
    /// </summary>
    private float DotSize = 0.5f;

    /// <summary>
    /// 方块距离
    /// </summary>
    private float DotSpace = 0.1f;

    /// <summary>
    /// Mylines线
    /// </summary>
    VectorLine Mylines;

    /// <summary>
    /// Mydots点
    /// </summary>
    VectorLine MyDots;

    /// <summary>
    /// dotclonesize设置线宽
    /// </summary>
    private int dotwidth;

    /// <summary>
    /// World position of the cell at row 0, column 0. Cells are DotSize + DotSpace = 0.6 units
    /// apart and rows grow upward. With the default 10 rows and 8 columns, the last block centre
    /// sits at x = -2.1 + 7 × 0.6 = 2.1 and y = -3.4 + 9 × 0.6 = 2.0.
    /// </summary>
    Vector2 StartPoint = new Vector2(-2.1f,-3.4f);
    /// <summary>
    /// Blocks in the current drag, in the order the finger reached them, with the last entry as the
    /// head of the path. It is null between gestures, which TouchDragFun checks before starting a
    /// drag. checkedClear and GetAround reuse it as a flood-fill buffer.
    /// </summary>
    List<GameObject> SelList;

    /// <summary>
    /// Screen width divided by five, in pixels; changeLineWidth scales line widths from it.
    /// </summary>
    float oneunit;

    /// <summary>
    /// 线的骨骼
    /// </summary>
    public Texture2D lineTex;

    /// <summary>
    /// 线的头
    /// </summary>
    public Texture2D capTex;

    /// <summary>
    /// 划线点
    /// </summary>
    public Texture2D DotTex;


    /// <summary>
    /// PopText中的 oneScore
    /// </summary>
    public GameObject oneScoreUI;

    /// <summary>
    /// Canvas whose RectTransform getUIPostion maps world points into, to place the score popup.
    /// </summary>
    public GameObject uicav;

    /// <summary>
    /// Shows getscore for the current path length while the popup is visible.
    /// </summary>
    public GameObject OneScoreLable;

    /// <summary>
    /// 飞行动画
    /// </summary>
    public GameObject Am;

    /// <summary>
    /// Score变化
    /// </summary>
    public GameObject Sorcetext;

    /// <summary>
    /// Bonus变化
    /// </summary>
    public GameObject BLabel;

    /// <summary>
    /// Bonus变化
    /// </summary>
    public GameObject Blable1;

    /// <summary>
    /// Tager变化
    /// </summary>
    public GameObject TagerText;
    /// <summary>
    /// Level变化
    /// </summary>
    public GameObject LevelText;

    /// <summary>
    /// UIImage 变化
    /// </summary>
    public GameObject oneScoreImage;
    /// <summary>
    /// Shows stap, the moves left in this level; Update and UpdateUi both refresh it.
    /// </summary>
    public GameObject SpetText;
    /// <summary>
    /// Running total. The on-screen score catches up to it over several frames through Update while
    /// changeSorce is set.
    /// </summary>
    int score;
    /// <summary>
    /// While true, Update steps Sorcetext toward score. UpdateUi clears it so the value is written
    /// at once.
    /// </summary>
    bool changeSorce;
    StapUiScript mainUiScript;
    /// <summary>
    /// Prefab that CreateAm places at the head block of a cleared path and hands lineColor through
    /// ClearMM.
    /// </summary>
    public GameObject CAm;
    public GameObject audioGameObject;

    /// <summary>
    /// Fetched at the end of Start, after CreateNewOrContinue has already run.
    /// </summary>
    private AudioManage audioManage;

    public GameObject GameTouchAm;

    private List<BlockMode> tempSellist;
    

    /// <summary>
    /// The end cap has to be registered before any beginDrag sets endCap to "rounded". The ad event
    /// subscription made here is removed in OnDestroy.
    /// </summary>
    void Start()
    {
        mainUiScript = this.GetComponent<StapUiScript>();
        adManage.ShowBarAd();
        adManage.MyUintyAdEvent += AdManage_MyUintyAdEvent;
        // Screen.width is an int, so the division truncates before the value is stored as a float.
        // A 1080 px wide screen gives 216, and a 1079 px screen gives 215.
        oneunit = Screen.width/5;   //   oneunit   像素
        // The flag is kept on mvm rather than on this component, so the cap is registered only
        // once while mvm keeps that flag.
        if(!mvm.IsSetEndCap)
        {
            //设置骨骼
            VectorLine.SetEndCap("rounded", EndCap.Mirror, lineTex, capTex);
            mvm.IsSetEndCap = true;
        }
        // This may already start GameEnd through ContinueBlocks and IsEnd. GameEnd's first audio
        // call comes after a one-second wait, so audioManage is assigned on the next line before
        // it is used.
        CreateNewOrContinue();
        audioManage = audioGameObject.GetComponent<AudioManage>();
    }
    private void OnDestroy()
    {
        // Matches the += in Start, so the handler is no longer called once this component is
        // destroyed.
        adManage.MyUintyAdEvent -= AdManage_MyUintyAdEvent;
        Debug.Log("destroy");

    }

    /// <summary>
    /// While changeSorce is set, the score text counts up toward score by 10 each frame, and the
    /// move count is refreshed too. Example: text 120 with score 165 shows 130, 140, 150, 160, then
    /// 160 + 10 &gt;= 165 snaps it to 165 and stops. Text already above score also snaps straight
    /// to score. The text must parse as an int; every write to it in this class is an int string.
    /// </summary>
    void Update()
    {
        if (changeSorce)
        {
            SpetText.GetComponent<Text>().text = stap.ToString();
            int count = int.Parse(Sorcetext.GetComponent<Text>().text);
            if (count + 10 >= score)
            {
                count = score;
                Sorcetext.GetComponent<Text>().text = score.ToString();
                changeSorce = false;
            }
            else
            {
                count = count + 10;
                Sorcetext.GetComponent<Text>().text = count.ToString();
            }
        }
    }

    /// <summary>
    /// Removes any earlier lines and blocks, then deals a fresh Row × Colum board of random types
    /// and unpauses. Blocks left inactive by GameEnd are still held in myGameObject, so they are
    /// destroyed here before the array is replaced.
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
                // With int arguments Range excludes the upper bound, so the prefab index is 0 to
                // 3. BlockType is not written here, so it is whatever the chosen prefab's
                // BlockMode carries.
                int randNumber = UnityEngine.Random.Range(0, 4);
                GameObject go = Instantiate
                    (BlocksGameObject[randNumber],
                    new Vector3(StartPoint.x + j * (DotSize + DotSpace), StartPoint.y + i * (DotSize + DotSpace), 0),
                    Quaternion.identity);
                go.GetComponent<BlockMode>().SpriteCloum = j;
                go.GetComponent<BlockMode>().SpriteRow = i;
                // Each block fades in from transparent after a delay of i × 0.08 + j × 0.01
                // seconds, so rows appear from bottom to top. The last cell, at row 9 and column
                // 7, waits 0.72 + 0.07 = 0.79 s.
                go.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.5f).From().SetDelay(i * 0.08f + j * 0.01f);
                myGameObject[i, j] = go;

            }
        }
        // Lifts the pause that checkedClear sets when moves run out.
        mvm.IsPause = false;
    }
    /// <summary>
    /// Rebuilds the board from MainViewModel.StapSaveBlocks, and cells missing from the list stay
    /// null. Unlike CreateNewBlocks it destroys no earlier blocks or lines and plays no fade. In
    /// this class it is reached only from Start, through ContinueGame.
    /// </summary>
    public void ContinueBlocks()
    {
        myGameObject = new GameObject[Row, Colum];
        foreach (var item in MainViewModel.CreateInstance().StapSaveBlocks)
        {
            GameObject go = Instantiate
                    (BlocksGameObject[item.BlockType],
                    new Vector3(StartPoint.x + item.SpriteCloum * (DotSize + DotSpace), StartPoint.y + item.SpriteRow * (DotSize + DotSpace), 0),
                    Quaternion.identity);
            // Placed by the saved row and column. If two entries name the same cell, the later one
            // takes the array slot while both objects stay in the scene.
            myGameObject[item.SpriteRow, item.SpriteCloum] = go;
            go.GetComponent<BlockMode>().SpriteRow = item.SpriteRow;
            go.GetComponent<BlockMode>().SpriteCloum = item.SpriteCloum;
        }
        // Runs the end-of-move check on the restored board, which spends no move.
        IsEnd();
    }
    
    #region GameCore
    int stap;
    public int Level = 1;
    public int target = 400;
    MainViewModel mvm = MainViewModel.CreateInstance();
    AdManage adManage = AdManage.CreateInstance();

    /// <summary>
    /// A null or empty save list means no game is in progress. GameOver stores null there, so the
    /// next Start after a loss begins a new game.
    /// </summary>
    void CreateNewOrContinue()
    {
        if (MainViewModel.CreateInstance().StapSaveBlocks == null ||
            MainViewModel.CreateInstance().StapSaveBlocks.Count == 0)
        {
            CreateNewGame();
        }
        else
        {
            ContinueGame();
        }
    }
    /// <summary>
    /// Resets progress to level 1, target 400 and 5 moves. It then deals a board and saves straight
    /// away, so the stored board matches the one shown. UpdateUi runs first, which also stops any
    /// running score count-up.
    /// </summary>
    void CreateNewGame()
    {
        Level = 1;
        target = 400;
        score = 0;
        stap = 5;
        mvm.StapCurrLevel = 1;
        mvm.StapCurrScore = 0;
        mvm.CurrStap = 5;
        UpdateUi();
        CreateNewBlocks();
        SaveBox();
    }
    public void ResultGame()
    {
        StartCoroutine(res());
    }
    /// <summary>
    /// Delays the restart by 0.1 s. CreateNewBlocks then destroys whatever the ended game left on
    /// the board.
    /// </summary>
    IEnumerator res()
    {
        yield return new WaitForSeconds(0.1f);
        CreateNewGame();
    }
    /// <summary>
    /// Restores level, target, score and moves before rebuilding the blocks. ContinueBlocks ends
    /// with IsEnd, which reads stap and may start GameEnd using score and target.
    /// </summary>
    void ContinueGame()
    {
        Level = mvm.StapCurrLevel;
        target = mvm.StapCurrTager;
        score = mvm.StapCurrScore;
        stap = mvm.CurrStap;
        UpdateUi();
        ContinueBlocks();
    }

    void ContinueLevelGame()
    {
    }
    /// <summary>
    /// Copies progress and every non-null cell into MainViewModel, then writes each part out
    /// through StateStorage. It reads coordinates from BlockMode, so after a clear it must run only
    /// once ClearBlockAndLine has renumbered the blocks. IsEnd calls it after each move that leaves
    /// play possible.
    /// </summary>
    void SaveBox()
    {
        // A new list replaces the old one, so blocks removed since the last save are dropped from
        // it.
        mvm.StapSaveBlocks = new List<SaveBlockMode>();
        mvm.StapCurrScore = score;
        mvm.StapCurrLevel = Level;
        mvm.StapCurrTager = target;
        mvm.CurrStap = stap;
        for (int i = 0; i < Row; i++)
        {
            for (int j = 0; j < Colum; j++)
            {
                if (myGameObject[i, j] != null)
                {
                    BlockMode model = myGameObject[i, j].GetComponent<BlockMode>();
                    SaveBlockMode SaveModel = new SaveBlockMode()
                    {
                        BlockType = model.BlockType,
                        SpriteCloum = model.SpriteCloum,
                        SpriteRow = model.SpriteRow
                    };
                    mvm.StapSaveBlocks.Add(SaveModel);
                }
            }
        }
        StateStorage.SaveStapCurrTager();
        StateStorage.SaveStapCurrScore();
        StateStorage.SaveStapLevel();
        StateStorage.SaveStapBlocks();
        StateStorage.SaveStap();
    }
    /// <summary>
    /// Finishes a level in stages. First ShowBonus adds the leftover-block bonus to score and the
    /// count-up starts. After 1 s each remaining block launches a flying line and is hidden. After
    /// another second the bonus labels hide, and the level advances if score reached target;
    /// otherwise the score is shown directly and the game ends 0.2 s later.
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
                    // The block is hidden, not destroyed, and stays in myGameObject;
                    // CreateNewBlocks destroys it when the next board is dealt.
                    myGameObject[i, j].SetActive(false);

                }
            }
        }
        yield return new WaitForSeconds(1f);
        BLabel.SetActive(false);
        Blable1.SetActive(false);
        // The comparison happens after ShowBonus has added the bonus, so the bonus can lift a
        // short score past target.
        if (score >= target)
        {
            nextLevel();
        }
        else
        {
            UpdateUi();
            yield return new WaitForSeconds(0.2f);
            GameOver();
        }
    }

    /// <summary>
    /// Clears the saved board before showing the game-over UI, so the next Start finds no save and
    /// CreateNewOrContinue begins a new game.
    /// </summary>
    void GameOver()
    {
        mvm.StapSaveBlocks = null;
        StateStorage.SaveStapBlocks();
        ShowGameOverUi();
    }

    /// <summary>
    /// A completed ad calls ContinueLevelGame. Any other result shows the game-over UI, which also
    /// submits the score.
    /// </summary>
    private void AdManage_MyUintyAdEvent(object sender, UintyAdEventArgs e)
    {
        if (e.IsComplete)
        {
            ContinueLevelGame();
        }
        else
        {
            ShowGameOverUi();
        }
    }

    public void ShowContinueLevelUi()
    {
        mainUiScript.ShowAlert();
    }

    public void ShowGameOverUi()
    {
        SubmitHighScore();
        mainUiScript.ShowGameOverUi();
    }

    /// <summary>
    /// Always records the current score in MainViewModel. The best score is saved and sent to
    /// GameCenterClass only when it is strictly beaten, so tying the best does nothing more.
    /// </summary>
    void SubmitHighScore()
    {
        mvm.StapCurrScore = score;
        if (mvm.StapBestScore < score)
        {
            mvm.StapBestScore = score;
            StateStorage.SaveStapBest();
            GameCenterClass.CreateInstance().SubmitStepMode(score);
        }
    }

    /// <summary>
    /// Raises target by GetRoundScore and refills the moves to 5, while score carries over. Level
    /// is incremented first, so GetRoundScore never sees level 1 here. Going from level 1 to 2
    /// lifts target from 400 to 1000.
    /// </summary>
    public void nextLevel()
    {
        Level++;
        target = target + GetRoundScore();
        stap = 5;
        UpdateUi();
        CreateNewBlocks();
        SaveBox();
    }
    #endregion

    #region 界面效果
    /// <summary>
    /// Writes all four counters directly and cancels the count-up, so the score text jumps straight
    /// to score.
    /// </summary>
    void UpdateUi()
    {
        changeSorce = false;
        Sorcetext.GetComponent<Text>().text = score.ToString();
        TagerText.GetComponent<Text>().text = target.ToString();
        LevelText.GetComponent<Text>().text = Level.ToString();
        SpetText.GetComponent<Text>().text = stap.ToString();
    }
    /// <summary>
    /// Adds GetReward to score before filling the labels. Both labels then animate over 0.2 s from
    /// alpha 0 and from the given anchored Y values back to their layout positions.
    /// </summary>
    public void ShowBonus()
    {
        int reward = GetReward();
        score += reward;

        BLabel.GetComponent<Text>().text = getConunt() + " blocks remaining.";
        Blable1.GetComponent<Text>().text = reward + " Bonus!";
        BLabel.SetActive(true);
        Blable1.SetActive(true);

        BLabel.GetComponent<Text>().DOFade(0, 0.2f).From();
        Blable1.GetComponent<Text>().DOFade(0, 0.2f).From();
        BLabel.GetComponent<RectTransform>().DOAnchorPosY(100, 0.2f).From();
        Blable1.GetComponent<RectTransform>().DOAnchorPosY(-55f, 0.2f).From();
    }

    #endregion


    #region 获取得分
    /// <summary>
    /// Target increase on reaching Level: 600, plus 200 for each of i = 4, 7, 10, and so on, that
    /// is below Level. Levels 2 to 4 give 600, level 5 gives 800, level 8 gives 1000 and level 11
    /// gives 1200.
    /// </summary>
    int GetRoundScore()
    {
        if (Level == 1)
        {
            return 0;
        }
        else
        {
            int n = 600;   //1-5  600
            for (int i = 4; i < Level; i += 3)  //6         //900
            {
                n += 200;
            }
            return n;
        }
    }
    /// <summary>
    /// Bonus for blocks left when the level ends. With 10 or more left it is 0. Otherwise it is
    /// 2000 minus 20, 60, 100 and so on for n terms, which equals 2000 − 20·n². Three blocks left
    /// give 2000 − 20 − 60 − 100 = 1820, nine give 380, and an empty board gives 2000.
    /// </summary>
    int GetReward()
    {
        int n = getConunt();
        if (n >= 10)
        {
            return 0;
        }
        else
        {
            int subNumber = 20;
            int reward = 2000;
            for (int i = 0; i < n; i++)
            {
                reward -= subNumber;
                subNumber = subNumber + 40;
            }
            return reward;
        }
    }
    /// <summary>
    /// Counts non-null cells. Blocks hidden by GameEnd would still count, but ShowBonus calls this
    /// before they are hidden.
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

    #endregion
    #region 开始与结束的 DoFade
    /// <summary>
    /// Hides the start block's sprite almost at once to mark it as selected; EndDown restores it on
    /// release.
    /// </summary>
    void beginDown()
    {
        if (touchStartObject != null)
        {
            touchStartObject.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.001f);

        }
    }

    /// <summary>
    /// Colours for block types as mapped in beginDrag and createAmEnd: 0 is ColorGreen, 1 is
    /// ColorWhite, 2 is ColorRad and 3 is ColorYellow.
    /// </summary>
    static Color ColorGreen = new Color(61f / 255, 195f / 255, 142f / 255);
    static Color ColorYellow = new Color(1, 183f / 255, 84f / 255);
    static Color ColorWhite = new Color(57f / 255, 151f / 255, 180f / 255);
    static Color ColorRad = new Color(217f / 255, 66f / 255, 69f / 255);

    /// <summary>
    /// On release, resets every block of the dragged type to full alpha, a white tint and sorting
    /// order 10, undoing the fades on selected blocks. It runs before CheckClear, so blocks about
    /// to be destroyed are restored too. By now touchStartObject may be the last block added, but
    /// every path block shares its type.
    /// </summary>
    void EndDown()
    {
        if (touchStartObject != null)
        {
            int blockType = touchStartObject.GetComponent<BlockMode>().BlockType;
            for (int i = 0; i < Row; i++)
            {
                for (int j = 0; j < Colum; j++)
                {
                    GameObject go = myGameObject[i, j];
                    if (go != null)
                    {
                        if (go.GetComponent<BlockMode>().BlockType == blockType)
                        {
                            go.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 0.0001f);
                            go.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
                            go.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }

                    }
                }
            }
        }
    }
    #endregion

    #region 1、触碰 开始 划线过程
    /// <summary>
    /// Set when a gesture starts. It is cleared only by an end coroutine some time after release,
    /// and while it is set TouchDownFun ignores new touches.
    /// </summary>
    bool isDrag;  //当触摸结束时均可被调用
    /// <summary>
    /// Head of the current path. It is set to the pressed block, moves to each block added, moves
    /// back on backtracking, and is nulled at the end of TouchUpFun.
    /// </summary>
    GameObject touchStartObject = null;

    /// <summary>
    /// Starts a gesture on the pressed block unless one is already active. Selection is treated as
    /// a block, so it needs a BlockMode component.
    /// </summary>
    public void TouchDownFun(FingerDownEvent TouchDownEventArgs)
    {
        if ((isDrag) || touchStartObject != null)
        {
            return; //即触碰开始 划线过程没有结束的话无法再次被调用
        }
        isDrag = true;
        touchStartObject = TouchDownEventArgs.Selection;

        beginDrag();
    }

    /// <summary>
    /// Kept between gestures. beginDrag changes it only for types 0 to 3, and CreateAm still uses
    /// it after the drag line is destroyed.
    /// </summary>
    Color lineColor = Color.black;

    /// <summary>
    /// Starts a new path holding only the start block, hides that block, picks the colour and
    /// rebuilds both lines. Mylines starts empty and gets its first two points in DrawLine, while
    /// MyDots starts with the block's own position.
    /// </summary>
    private void beginDrag()
    {
        SelList = new List<GameObject>();
        SelList.Add(touchStartObject);
        beginDown();
        //设置line线的颜色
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
        //设置线
        if (Mylines == null)
        {
            Mylines = new VectorLine("MyLine", new List<Vector3>(), lineTex, lineWidth);
            Mylines.color = lineColor;
            Mylines.lineType = LineType.Continuous;
        }
        else
        {
            // The old line is destroyed and recreated so that the new colour and an empty point
            // list apply.
            VectorLine.Destroy(ref Mylines);
            Mylines = new VectorLine("MyLine", new List<Vector3>(), lineTex, lineWidth);
            Mylines.color = lineColor;
            Mylines.lineType = LineType.Continuous;
        }
        // This cap name must match the one registered in Start.
        Mylines.endCap = "rounded";
        Mylines.joins = Joins.None;

        //设置点
        if (MyDots != null)
        {
            VectorLine.Destroy(ref MyDots);
        }
        MyDots = new VectorLine("MyDots", new List<Vector3>(), DotTex, dotwidth, LineType.Points);
        MyDots.color = lineColor;
        MyDots.points3.Add(touchStartObject.transform.position);


        //写入动画
        audioManage.PlaySelect(1);
        createTouchAm(touchStartObject.transform.position);
        // This must run after both VectorLines exist, because it sets the width of each, replacing
        // the widths they were created with.
        changeLineWidth(1f);
        MyDots.Draw3D();
        // Hides the score popup, since a one-block path scores nothing.
        changeNumber(0);
        oneScoreImage.GetComponent<Image>().color = lineColor; 

    }
    public void createTouchAm(Vector3 pos)
    {
    }

    #endregion
    #region 2、触碰 划线过程    设置 lineWidth=15*  0.15*u*单位像素     return:线宽
    /// <summary>
    /// Current pixel width for the drag line, the dots and the flying lines. changeLineWidth
    /// overwrites it with round(0.15 × u × oneunit). With oneunit at 216 that gives 32 at u = 1, 39
    /// at 1.2 and 49 at 1.5.
    /// </summary>
    int lineWidth = 20;
    /// <param name="u">放大系数</param>
    void changeLineWidth(float u = 1)
    {
        float unit = 0.15f;
        lineWidth = Mathf.RoundToInt(unit * u * oneunit);
        Mylines.lineWidth = lineWidth;
        MyDots.lineWidth = lineWidth;
    }

    /// <summary>
    /// Extends the path of an active gesture. Otherwise a drag that begins over a block starts a
    /// gesture, but only when SelList, touchStartObject and isDrag all show that none is in
    /// progress.
    /// </summary>
    public void TouchDragFun(DragGesture gesture)
    {

        if (touchStartObject != null && isDrag)
        {
            DrawLine(gesture);
        }
        else
        {
            if (gesture.Selection != null && (SelList == null) && (touchStartObject == null) && (!isDrag))
            {
                isDrag = true;
                touchStartObject = gesture.Selection;
                beginDrag(); //开始划线过程  
            }
        }
    }

    #endregion

    #region 3划线、绘线结束 以及检测是否消除
    /// <summary>
    /// Ends the gesture: block looks are restored, the popup hides, and if a path exists its length
    /// goes to CheckClear through dotCount. A release with no path still clears isDrag after 0.03
    /// s. touchStartObject is nulled only after EndDown has used it.
    /// </summary>
    public void TouchUpFun(FingerUpEvent TouchupEventArgs)
    {
        Debug.Log("end");
        EndDown();
        changeNumber(0);
        if (SelList != null)
        {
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
    /// The first event adds two line points, the start block's centre and the finger. After that
    /// the last point follows the finger, and each accepted block turns that point into its own
    /// centre and appends a new finger point. The line therefore has one more point than SelList
    /// has blocks.
    /// </summary>
    private void DrawLine(DragGesture gesture)
    {
        if (Mylines.points3.Count == 0)
        {
            Mylines.points3.Add(touchStartObject.transform.position);
            Mylines.points3.Add(GetWorldPos(gesture.Position));
        }
        else
        {
            if (gesture.Selection != null)
            {
                GameObject selObj = gesture.Selection;
                if (selObj != touchStartObject)
                {
                    // Moving back onto the second-to-last block undoes the last step: that block
                    // is shown again, dropped from the path, and the head moves back. Its trailing
                    // line point is removed, and the update below moves the new last point to the
                    // finger. Example: path A, B, C with the finger back on B leaves A, B.
                    if (SelList.Count >= 2 && (selObj == SelList[SelList.Count - 2]))
                    {
                        SelList[SelList.Count - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 0.001f);
                        SelList.RemoveAt(SelList.Count - 1);
                        Mylines.points3.Remove(Mylines.points3[Mylines.points3.Count - 1]);
                        touchStartObject = SelList[SelList.Count - 1];
                    }
                    else
                    {
                        // A block joins only if it has the start block's type, is not already in
                        // the path and is orthogonally adjacent to the head. The two checks below
                        // together need a shared row with columns one apart, or a shared column
                        // with rows one apart, so diagonal moves are ignored.
                        if (selObj.GetComponent<BlockMode>().BlockType == touchStartObject.GetComponent<BlockMode>().BlockType
                            && !SelList.Contains(selObj))
                        {
                            if ((selObj.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow) ||
                                selObj.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum)
                            {

                                if ((selObj.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow + 1 ||
                                    selObj.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow - 1 ||
                                    selObj.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum + 1 ||
                                    selObj.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum - 1))
                                {
                                    //选中对应方块  设置
                                    selObj.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.001f);
                                    SelList.Add(selObj);
                                    touchStartObject = selObj;
                                    Mylines.points3[Mylines.points3.Count - 1] = selObj.transform.position;
                                    Mylines.points3.Add(GetWorldPos(gesture.Position));
                                    audioManage.PlaySelect(SelList.Count);
                                    createTouchAm(selObj.transform.position);
                                }


                            }
                        }
                    }
                    changeNumber(SelList.Count);
                }
                // Rebuilds the dots from scratch, placing one on the first block, one on the last
                // and one on each block where the path turns. Example: (row 0, col 0), (0, 1), (1,
                // 1) puts a dot on the corner (0, 1) at i = 2. The column stays 1 from i − 1 to i
                // but was 0 at i − 2.
                MyDots.points3.Clear();
                for (int i = 0; i < SelList.Count; i++)
                {
                    if (i < 2)
                    {
                        if (i == 0)
                        {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1));
                        }
                        else if (i == SelList.Count - 1)
                        {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1));
                        }
                    }
                    else
                    {
                        if (i == SelList.Count - 1)
                        {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y,1));
                        }
                        if (SelList[i].GetComponent<BlockMode>().SpriteCloum == SelList[i - 1].GetComponent<BlockMode>().SpriteCloum)
                        {
                            if (SelList[i].GetComponent<BlockMode>().SpriteCloum != SelList[i - 2].GetComponent<BlockMode>().SpriteCloum)
                            {
                                MyDots.points3.Add(new Vector3(SelList[i - 1].transform.position.x, SelList[i - 1].transform.position.y, 1));
                            }
                        }
                        else if (SelList[i].GetComponent<BlockMode>().SpriteRow == SelList[i - 1].GetComponent<BlockMode>().SpriteRow)
                        {
                            if (SelList[i].GetComponent<BlockMode>().SpriteRow != SelList[i - 2].GetComponent<BlockMode>().SpriteRow)
                            {
                                MyDots.points3.Add(new Vector3(SelList[i - 1].transform.position.x, SelList[i - 1].transform.position.y, 1));
                            }
                        }
                    }
                }
            }
            // Runs for every event, so the loose end of the line tracks the finger even when no
            // block is under it.
            Mylines.points3[Mylines.points3.Count - 1] = GetWorldPos(gesture.Position);
        }
        // Widens the line as the path grows: 5 to 8 blocks use 1.2 times the base width, and more
        // than 8 use 1.5 times.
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
        // Keeps the score popup 0.8 world units above the head block.
        getUIPostion(new Vector3(touchStartObject.transform.position.x, touchStartObject.transform.position.y + 0.8f));
        Mylines.layer = 1;
        MyDots.layer = 2;
        Mylines.Draw3D();
        MyDots.Draw3D();
    }

    /// <summary>
    /// Each block in the path is worth 10, plus 5 for every length from 3 up to count. Two blocks
    /// give 20, three give 45, five give 125 and eight give 320.
    /// </summary>
    int getscore(int count)
    {
        int perBlockScore = 10;
        for (int i = 3; i <= count; i++)
        {
            perBlockScore += 5;
        }

        return perBlockScore * count;
    }

    /// <summary>
    /// The popup appears only from two blocks up, which matches the minimum CheckClear accepts.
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
    /// Uses the z distance between this object and the main camera as depth, so for a camera
    /// looking along z the point lands in this object's z plane.
    /// </summary>
    Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y,
                        Mathf.Abs(transform.position.z - cam.transform.position.z)));
    }


    /// <summary>
    /// Path length captured by TouchUpFun for CheckClear.
    /// </summary>
    int dotCount = 0;
    int currindex = 0;
    /// <summary>
    /// dotCount and currindex are set by TouchUpFun before this call. A selection under 2 blocks is
    /// discarded without using a move. A valid clear scores, collapses the grid, uses a move and
    /// then calls IsEnd.
    /// </summary>
    public void CheckClear()
    {

        if (dotCount < 2)
        {
            // Both lines exist whenever beginDrag has run; here they are destroyed and isDrag is
            // cleared 0.01 s later.
            if (Mylines != null)
            {
                VectorLine.Destroy(ref Mylines);
                VectorLine.Destroy(ref MyDots);
                StartCoroutine(end(0.01f));
            }
            else
            {
                SelList = null;
                return;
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
                // The score and CreateAm both read the path, so they come before
                // ClearBlockAndLine, which nulls SelList.
                score += getscore(dotCount);
                changeSorce = true;
                //创建动画
                CreateAm(SelList[SelList.Count - 1].transform.position);
                audioManage.PlayClear();
                ClearBlockAndLine();
                StartCoroutine(end(0.4f));
                stap--;
                // checkedClear inside IsEnd treats stap == 0 as the end of the level. Spending the
                // fifth move therefore ends the level even if pairs remain.
                IsEnd();
            }
        }
    }

    /// <summary>
    /// Saves only while play can continue, so a finished level is not saved here. nextLevel or
    /// GameOver write the save afterwards.
    /// </summary>
    public void IsEnd()
    {
        bool isEnd = checkedClear();
        if (isEnd)
        {
            SaveBox();
        }
        else
        {
            StartCoroutine(GameEnd());
        }
    }

    #region 动画
    /// <summary>
    /// Builds the flying-line path for one leftover block from 3 or 4 screen points, since int
    /// Range excludes 5. The path starts at the block and ends at endAmPostion on screen. Middle
    /// point i is pushed i × unit × a random factor between 1 and 2 away from the start. Each axis
    /// flips direction when Range(0, 10) returns 6 to 9, a 4 in 10 chance.
    /// </summary>
    void createAmEnd(Vector3 startP, int blocktype)
    {
        GameObject go = GameObject.Instantiate(Am);

        int pointCount = UnityEngine.Random.Range(3, 5);
        bool xup = true;
        bool yup = true;
        Vector2[] screenPoints = new Vector2[pointCount];
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            xup = false;
        }
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            yup = false;
        }
        Vector3 begin = UnityEngine.Camera.main.WorldToScreenPoint(startP);
        Vector3 end = UnityEngine.Camera.main.WorldToScreenPoint(endAmPostion);
        // Integer division happens before the float store: a 1080 × 1920 screen gives 60 px for
        // both units.
        float xunit = Screen.width / 18;
        float yunit = Screen.height / 32;
        for (int i = 0; i < pointCount; i++)
        {
            float offsetX = 0;
            float offsetY = 0;
            if (i == 0)
            {
                screenPoints[0] = (Vector2)begin;
            }
            else if (i == pointCount - 1)
            {
                screenPoints[pointCount - 1] = (Vector2)end;
            }
            else
            {
                // When xup is true, middle points move left (negative x); when yup is true, they
                // move up (positive y).
                if (xup)
                {
                    offsetX = -xunit * i * UnityEngine.Random.Range(1, 2f);

                }
                else
                {
                    offsetX = xunit * i * UnityEngine.Random.Range(1, 2f);
                }
                if (yup)
                {
                    offsetY = yunit * i * UnityEngine.Random.Range(1, 2f);
                }
                else
                {
                    offsetY = -yunit * i * UnityEngine.Random.Range(1, 2f);
                }
                screenPoints[i] = new Vector2(begin.x + offsetX, begin.y + offsetY);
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
        go.GetComponent<ClearAm>().CreateLine(color, lineWidth, screenPoints);
    }
    /// <summary>
    /// World point (0, 2.5) where every flying line ends.
    /// </summary>
    static Vector3 endAmPostion = new Vector3(0, 2.5f);     //结束时动画位置
    /// <summary>
    /// Spawns the clear effect at the head block and a flying line from there to endAmPostion,
    /// shaped as in createAmEnd but with directions taken from the path. It reads SelList, so
    /// CheckClear calls it before ClearBlockAndLine nulls the list.
    /// </summary>
    void CreateAm(Vector3 startP)
    {
        GameObject goline = GameObject.Instantiate(Am);
        GameObject go = GameObject.Instantiate(CAm);
        go.transform.position = startP;
        go.GetComponent<ClearMM>().CreateAm(lineColor);

        int numbercount = UnityEngine.Random.Range(3, 5);
        bool xup = true;
        bool yup = true;

        Vector2[] screenLsit = new Vector2[numbercount];

        // Default used when no earlier block differs in x: a head with a column index above 3 gets
        // xup false, so middle points go right.
        if (SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum > 3)
        {
            xup = false;
        }
        // The nearest earlier block with a different x decides the direction. If that block lies
        // to the right, xup is true and the points go left, away from it.
        for (int j = SelList.Count - 2; j >= 0; j--)
        {
            if (SelList[j].transform.position.x > startP.x)
            {
                xup = true;
                break;
            }
            else if (SelList[j].transform.position.x < startP.x)
            {
                xup = false;
                break;
            }
        }
        // The same rule applies to y. An earlier block above sets yup false so the points go down,
        // and one below sends them up; if every earlier block shares the head's y, yup stays true.
        for (int j = SelList.Count - 2; j >= 0; j--)
        {
            if (SelList[j].transform.position.y > startP.y)
            {
                yup = false;
                break;
            }
            else if (SelList[j].transform.position.y < startP.y)
            {
                yup = true;
                break;
            }
        }
        Vector3 begin = UnityEngine.Camera.main.WorldToScreenPoint(startP);
        Vector3 end = UnityEngine.Camera.main.WorldToScreenPoint(endAmPostion);
        float offsetX = 0;
        float offsetY = 0;             //定义两个偏移
        float xunit = Screen.width / 18;
        float yunit = Screen.height / 32;
        for (int i = 0; i < numbercount; i++)
        {
            if (i == 0)
            {
                screenLsit[0] = (Vector2)begin;
            }
            else if (i == numbercount - 1)
            {
                screenLsit[numbercount - 1] = (Vector2)end;
            }
            else
            {
                if (xup)
                {
                    offsetX = -xunit * i * UnityEngine.Random.Range(1, 2f);

                }
                else
                {
                    offsetX = xunit * i * UnityEngine.Random.Range(1, 2f);
                }
                if (yup)
                {
                    offsetY = yunit * i * UnityEngine.Random.Range(1, 2f);
                }
                else
                {
                    offsetY = -yunit * i * UnityEngine.Random.Range(1, 2f);
                }
                screenLsit[i] = new Vector2(begin.x + offsetX, begin.y + offsetY);
            }
        }
        goline.GetComponent<ClearAm>().CreateLine(lineColor, lineWidth, screenLsit);
    }
    #endregion
    /// <summary>
    /// For each removed block, the cells above it in its column shift down one row and their
    /// SpriteRow is decremented. A later path entry in the same column is therefore found at its
    /// current row. Example: removing rows 2 and 3 of one column in that order drops the old row-3
    /// block to row 2, so it is then removed from row 2, and everything above falls twice.
    /// </summary>
    private void ClearBlockAndLine()
    {
        SelList.Sort(new ComparableStarInfoY());
        for (int i = 0; i < SelList.Count; i++)
        {
            Debug.Log(SelList.Count);
            int colum = SelList[i].GetComponent<BlockMode>().SpriteCloum;
            int row = SelList[i].GetComponent<BlockMode>().SpriteRow;
            Destroy(SelList[i]);
            myGameObject[row, colum] = null;
            // After the shift, the top row of this column is left null.
            for (int j = row; j < Row - 1; j++)
            {
                myGameObject[j, colum] = myGameObject[j + 1, colum];
                if (myGameObject[j, colum] != null)
                {
                    myGameObject[j, colum].GetComponent<BlockMode>().SpriteRow--;
                }
                myGameObject[j + 1, colum] = null;
            }
        }

        SelList = null;


        // Columns are closed only after every fall is done. moveLeft moves objects without
        // touching BlockMode, so the loop below rewrites both coordinates from the array and
        // animates each block to its cell.
        moveLeft();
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
        StartCoroutine(end(0.4f));
    }

    /// <summary>
    /// Scans from the rightmost column. Each empty column it finds shifts every column to its right
    /// one step left, so runs of empty columns close too. Example: A, empty, empty, B becomes A,
    /// empty, B, empty at index 2, then A, B, empty, empty at index 1.
    /// </summary>
    void moveLeft()
    {
        for (int i = Colum - 1; i >= 0; i--)
        {
            if (ColumIsNull(i))
            {
                for (int j = i; ColumIsNull(j) && j < Colum - 1; j++)
                {
                    for (int z = 0; z < Row; z++)
                    {
                        myGameObject[z, j] = myGameObject[z, j + 1];
                        myGameObject[z, j + 1] = null;
                    }
                }
            }
        }
    }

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
    /// The fall along Y takes 0.2 s. The slide along X takes 0.1 s and starts after 0.2 s, so a
    /// block that both falls and shifts drops first and then moves left. An axis already at its
    /// target, compared exactly, gets no tween.
    /// </summary>
    void SetCubePostion(GameObject gm, int row, int colum)
    {
        Vector2 targetPos = new Vector2(StartPoint.x + colum * (DotSize + DotSpace), StartPoint.y + row * (DotSize + DotSpace));

        if (gm.transform.position.y != targetPos.y)
        {
            gm.transform.DOMoveY(StartPoint.y + row * (DotSize + DotSpace), 0.2f).SetEase(Ease.OutBounce);
        }
        if (gm.transform.position.x != targetPos.x)
        {
            gm.transform.DOMoveX(StartPoint.x + colum * (DotSize + DotSpace), 0.1f).SetEase(Ease.OutBounce).SetDelay(0.2f);
        }

    }

    /// <summary>
    /// Goes through screen space into the canvas RectTransform's local space, using the main camera
    /// for both steps, and puts the popup at z = -10.
    /// </summary>
    void getUIPostion(Vector3 worldPoint)
    {
        // Convert the world for screen point so that it can be used with ScreenPointToLocalPointInRectangle function    
        Vector2 movepos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(uicav.transform as RectTransform,
                   RectTransformUtility.WorldToScreenPoint(Camera.main, 
                   worldPoint), Camera.main, out movepos);
        (oneScoreUI.transform as RectTransform).anchoredPosition3D = new Vector3(movepos.x, movepos.y, -10);
    }

    /// <summary>
    /// This is the only place isDrag returns to false, so every way a gesture ends must start one
    /// of these or new touches stay ignored.
    /// </summary>
    IEnumerator end(float s = 0.01f)
    {
        yield return new WaitForSeconds(s);
        isDrag = false;
    }

    /// <summary>
    /// Spends no move: CheckClear spends one for each clear, so restoring a saved game spends
    /// none. Returns true only when moves remain and at least one pair of same-type neighbours
    /// exists. False means the level is over, either because moves ran out
    /// or because no pair is left.
    /// </summary>
    bool checkedClear()
    {
        if (stap == 0)
        {
            mvm.IsPause = true;
            return false;
        }
        else
        {
            for (int i = 0; i < Row; i++)
            {
                for (int j = 0; j < Colum; j++)
                {
                    // Each cell seeds a new list. The scan stops at the first seed whose group
                    // reaches two blocks, so a board with a pair at (0, 0) returns after one flood
                    // fill.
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
            // Both scanning exits leave SelList null.
            SelList = null;
            return false;
        }
    }
    #endregion

    #region 查找方块
    /// <summary>
    /// Direction of one GetAround step. Up is row + 1, which is higher on screen because y grows
    /// with row. Down is row − 1, Left is column − 1, Right is column + 1, and Null marks the seed
    /// call.
    /// </summary>
    public enum Direction
    {
        Null,
        Up,
        Down,
        Left,
        Right
    }
    /// <summary>
    /// Recursive flood fill that appends to SelList every block joined to boxobj through orthogonal
    /// same-type neighbours. Each directional call checks that the neighbour exists, is not yet in
    /// SelList and matches boxobj's type. It then adds the neighbour and recurses in every
    /// in-bounds direction except back. The caller must put the seed in SelList first, as
    /// checkedClear does, or a loop of same-type blocks could append it again.
    /// </summary>
    void GetAround(GameObject boxobj, int selColum, int SelRow, Direction dirction = Direction.Null)
    {
        if (boxobj == null)
            return;
        // Each edge and corner case leaves out the directions that would index outside
        // myGameObject.
        if (dirction == Direction.Null)
        {
            if ((selColum == 0) && (SelRow == 0))
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
            }
            else if ((SelRow == 0) && (selColum == Colum - 1))
            {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
            }
            else if ((SelRow == Row - 1) && (selColum == 0))
            {
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
            }
            else if ((SelRow == Row - 1) && (selColum == Colum - 1))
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
        }
        else if (dirction == Direction.Up)
        {
            // Up neighbour. The branches below never step Down, because that cell is already in
            // SelList.
            if (myGameObject[SelRow + 1, selColum] == null)
                return;
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow + 1, selColum])
                {
                    return;
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType ==
                    myGameObject[SelRow + 1, selColum].GetComponent<BlockMode>().BlockType)
            {
                GameObject addobj = myGameObject[SelRow + 1, selColum];
                if (addobj == null)
                {
                    return;
                }
                else
                {
                    int nextRow = SelRow + 1;
                    int nextColum = selColum;
                    SelList.Add(addobj);
                    if ((nextRow == 0) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if ((nextRow == 0) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                    }
                    else if (nextColum == 0)
                    {
                        if (nextRow < Row - 1)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Up);
                        }
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if (nextColum == Colum - 1)
                    {
                        if (nextRow < Row - 1)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Up);
                        }
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                    }
                    else if (nextRow == 0)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if (nextRow == Row - 1)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else
                    {
                        if (nextRow < Row - 1)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Up);
                        }

                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                }
            }
            else
            {
                return;
            }
        }
        else if (dirction == Direction.Down)
        {
            if (myGameObject[SelRow - 1, selColum] == null)
            {
                return;
            }
            else
            {
                for (int i = 0; i < SelList.Count; i++)
                {
                    if (SelList[i] == myGameObject[SelRow - 1, selColum])
                    {
                        return;
                    }
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType ==
                myGameObject[SelRow - 1, selColum].GetComponent<BlockMode>().BlockType)
            {
                GameObject addobj = myGameObject[SelRow - 1, selColum];
                if (addobj == null)
                {
                    return;
                }
                else
                {
                    SelList.Add(addobj);
                    int nextRow = SelRow - 1;
                    int nextColum = selColum;
                    if ((nextRow == 0) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if ((nextRow == 0) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                    }
                    else if (nextColum == 0)
                    {
                        if (nextRow > 0)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Down);
                        }
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if (nextColum == Colum - 1)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        if (nextRow > 0)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Down);
                        }
                    }
                    else if (nextRow == 0)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if (nextRow == Row - 1)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                    }
                    else
                    {
                        if (nextRow > 0)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Down);
                        }
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                }
            }
            else
            {
                return;
            }
        }
        else if (dirction == Direction.Left)
        {
            if (myGameObject[SelRow, selColum - 1] == null)
                return;
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow, selColum - 1])
                {
                    return;
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType ==
                    myGameObject[SelRow, selColum - 1].GetComponent<BlockMode>().BlockType)
            {
                GameObject addobj = myGameObject[SelRow, selColum - 1];
                if (addobj == null)
                    return;
                else
                {
                    SelList.Add(addobj);
                    int nextRow = SelRow;
                    int nextColum = selColum - 1;
                    if ((nextRow == 0) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                    }
                    else if ((nextRow == 0) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                    }
                    else if (nextColum == 0)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                    }
                    else if (nextColum == Colum - 1)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        GetAround(addobj, nextColum, nextRow, Direction.Left);
                    }
                    else if (nextRow == 0)
                    {

                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        if (nextColum > 0)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Left);
                        }
                    }
                    else if (nextRow == Row - 1)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        if (nextColum > 0)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Left);
                        }
                    }
                    else
                    {
                        if (nextColum > 0)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Left);
                        }
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                    }
                }
            }
            else
            {
                return;
            }
        }
        else if (dirction == Direction.Right)
        {
            if (myGameObject[SelRow, selColum + 1] == null)
                return;
            for (int i = 0; i < SelList.Count; i++)
            {
                if (SelList[i] == myGameObject[SelRow, selColum + 1])
                {
                    return;
                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType ==
                        myGameObject[SelRow, selColum + 1].GetComponent<BlockMode>().BlockType)
            {
                GameObject addobj = myGameObject[SelRow, selColum + 1];
                if (addobj == null)
                {
                    return;
                }
                else
                {
                    SelList.Add(addobj);
                    int nextRow = SelRow;
                    int nextColum = selColum + 1;
                    if ((nextRow == 0) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                    }
                    else if ((nextRow == 0) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == 0))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if ((nextRow == Row - 1) && (nextColum == Colum - 1))
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                    }
                    else if (nextColum == 0)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        GetAround(addobj, nextColum, nextRow, Direction.Right);
                    }
                    else if (nextColum == Colum - 1)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        GetAround(addobj, nextColum, nextRow, Direction.Up);

                    }
                    else if (nextRow == 0)
                    {

                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                        if (nextColum < Colum - 1)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Right);
                        }
                    }
                    else if (nextRow == Row - 1)
                    {
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        if (nextColum < Colum - 1)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Right);
                        }
                    }
                    else
                    {
                        if (nextColum < Colum - 1)
                        {
                            GetAround(addobj, nextColum, nextRow, Direction.Right);
                        }
                        GetAround(addobj, nextColum, nextRow, Direction.Down);
                        GetAround(addobj, nextColum, nextRow, Direction.Up);
                    }
                }
            }
            else
            {
                return;
            }
        }
    }
    #endregion
}
