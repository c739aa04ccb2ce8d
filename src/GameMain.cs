/*
 * Runs a same-colour connect puzzle on a Row×Colum grid of block objects stored in myGameObject,
 * indexed [row, column], with row 0 placed lowest at StartPoint. While the player drags, the touch
 * handlers add orthogonally adjacent blocks of the start block's type to SelList, and two
 * Vectrosity lines draw the path and its corner dots. On release, CheckClear scores the chain,
 * destroys its blocks, shifts each column toward row 0 and moves emptied columns left. IsEnd then
 * runs the recursive GetAround search to test whether any two touching same-type blocks remain. If
 * they do, board and score are written through MainViewModel and StateStorage; if not, GameEnd
 * adds a bonus and either starts the next level or ends the game. SelList, touchStartObject and
 * isDrag are shared by the touch, clear and search code, and SelList is null between gestures,
 * which is what lets a drag start a new chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Vectrosity;
using System;

/// <summary>
/// 游戏主要功能类，绘画connect线，消除方块，根据分数判定下一轮游戏，Ui处理等
/// </summary>
public class GameMain : MonoBehaviour
{
    /// <summary>
    /// 总共四中颜色的方块预设件
    /// </summary>
    public GameObject[] BlocksGameObject;
    /// <summary>
    /// 当前所有方块的二维数组
    /// </summary>
    GameObject[,] myGameObject;

    /// <summary>
    /// 连线选择的方块列表
    /// </summary>
    List<GameObject> SelList;
    /// <summary>
    /// 计算用的变量
    /// </summary>
    float oneunit;

    /// <summary>
    /// 连线使用的texture
    /// </summary>
    public Texture2D lineTex;

    /// <summary>
    /// 连线使用的texture ——用于两端圆头
    /// </summary>
    public Texture2D capTex;
    /// <summary>
    /// 线段的点点
    /// </summary>
    public Texture2D DotTex;
    /// <summary>
    /// 连线时显示分数的ui
    /// </summary>
    public GameObject oneScoreUI;
    /// <summary>
    /// uiions Canvas
    /// </summary>
    public GameObject uicav;
    /// <summary>
    /// 连线时显示的ui，显示消除方块可以生成的分数
    /// </summary>
    public GameObject OneScoreLable;
    /// <summary>
    /// 连线消除时播放的粒子特效
    /// </summary>
    public GameObject Am;
    /// <summary>
    /// ui上分数显示文本
    /// </summary>
    public GameObject Sorcetext;
    /// <summary>
    /// 关卡奖励
    /// </summary>
    public GameObject BLabel;
    /// <summary>
    /// 关卡奖励+-
    /// </summary>
    public GameObject Blable1;
    /// <summary>
    /// 目标分数显示文本
    /// </summary>
    public GameObject TagerText;
    /// <summary>
    /// 等等级显示文本
    /// </summary>
    public GameObject LevelText;
    /// <summary>
    /// 连线时分数ui的背景图片
    /// </summary>
    public GameObject oneScoreImage;

    /// <summary>
    /// 方块死亡时播放的粒子特效
    /// </summary>
    public GameObject CAm;

    /// <summary>
    /// 用于播放声音的AudioSourec Unity组件
    /// </summary>
    public GameObject audioGameObject;

    /// <summary>
    /// 声音管理
    /// </summary>
    AudioManage audioManage;

    /// <summary>
    /// 点击时的粒子效果 没有用到
    /// </summary>
    public GameObject GameTouchAm;

    /// <summary>
    /// 是否播放了目标分数声音效果
    /// </summary>
    public bool isPlayTagerAudio;

    /// <summary>
    /// Running total, including end-of-board bonuses; SaveBox copies it to mvm.CurrScore, and
    /// Update animates the label toward it.
    /// </summary>
    private int score;

    /// <summary>
    /// When true, Update moves the score label toward score by 10 per frame until the two match;
    /// UpdateUi clears it so the label jumps straight to the value.
    /// </summary>
    private bool changeSorce;

    /// <summary>
    /// Sibling component fetched in Start; it shows the continue alert and the game-over screen.
    /// </summary>
    MainUiScript mainUiScript;

    List<BlockMode> tempSellist;

    /// <summary>
    /// 方块行数量
    /// </summary>
    public int Row = 10;
    /// <summary>
    /// 方块列数量
    /// </summary>
    public int Colum = 8;


    /// <summary>
    /// 方块大小
    /// </summary>
    float DotSize = 0.5f;
    /// <summary>
    /// 方块间距
    /// </summary>
    float DotSpace = 0.1f;
    /// <summary>
    /// 方块初始位置
    /// </summary>
    Vector2 StartPoint = new Vector2(-2.1f, -3.4f);

    /// <summary>
    /// 当前等级
    /// </summary>
    public int Level = 1;

    /// <summary>
    /// 目标分数
    /// </summary>
    public int target = 1000;

    /// <summary>
    /// Shared game state: current level, score, target, the score at the start of the level, the
    /// continue flag and the saved block list. SaveBox fills it and StateStorage persists it.
    /// </summary>
    MainViewModel mvm = MainViewModel.CreateInstance();

    /// <summary>
    /// 处理广告的功能类
    /// </summary>
    AdManage adManage = AdManage.CreateInstance();

    /// <summary>
    /// Order matters here: the ad event is subscribed before any board is built, and the rounded
    /// end cap is registered only once, guarded by mvm.IsSetEndCap, so a later Start does not
    /// register it again. CreateNewOrContinue runs before audioManage is assigned. On a continued
    /// board this is fine, because GameEnd only plays audio after a one-second wait.
    /// </summary>
    private void Start() {
        mainUiScript = GetComponent<MainUiScript>();
        adManage.ShowBarAd();
        adManage.MyUintyAdEvent += AdManage_MyUintyAdEvent;
        // Screen.width is an int, so this is integer division; for example 1080 gives 216, and
        // 1084 also gives 216. changeLineWidth scales line widths from this value.
        oneunit = Screen.width / 5;

        if (mvm.IsSetEndCap == false) {
            VectorLine.SetEndCap("rounded", EndCap.Mirror, new Texture2D[2] { lineTex, capTex });
            mvm.IsSetEndCap = true;

        }
        CreateNewOrContinue();
        audioManage = audioGameObject.GetComponent<AudioManage>();
    }

    /// <summary>
    /// Removes the handler so that an ad event raised after this object is destroyed does not call
    /// back into it.
    /// </summary>
    private void OnDestroy() {
        adManage.MyUintyAdEvent -= AdManage_MyUintyAdEvent;
        Debug.Log("destroy");
    }

    /// <summary>
    /// Counts the displayed score up in steps of 10. Example: label 120 and score 145 give 130,
    /// then 140, then 145, because 140 + 10 &gt;= 145 snaps to the exact value. If the label is
    /// already above score, the test is true at once and the label snaps down.
    /// </summary>
    private void Update() {
        if (changeSorce) {
            // Parses the label, so the label must always hold a plain integer; UpdateUi and this
            // method are what write it.
            int current = int.Parse(Sorcetext.GetComponent<Text>().text);
            if (current + 10 >= score) {
                current = score;
                Sorcetext.GetComponent<Text>().text = score.ToString();
                changeSorce = false;
            } else {
                current += 10;
                Sorcetext.GetComponent<Text>().text = current.ToString();
            }
        }
    }
    /// <summary>
    /// Chosen per block type in beginDrag. It is reused for the score badge background and the
    /// clear effects in CreateAm.
    /// </summary>
    private Color lineColor = Color.black;
    /// <summary>
    /// Pixel width of the path, recomputed by changeLineWidth; the effect lines in CreateAm and
    /// createAmEnd also use it.
    /// </summary>
    private int lineWidth = 20;

    /// <summary>
    /// 拽打开始时
    /// </summary>
    /// <param name="TouchDownEventArgs">DownEventArgs</param>
    public void TouchDownFun(FingerDownEvent TouchDownEventArgs) {
        if (isDrag || touchStartObject != null) {
            return;
        }
        isDrag = true;
        // The block under the finger becomes both the chain's first member and its current end.
        touchStartObject = TouchDownEventArgs.Selection;
        beginDrag();


    }
    /// <summary>
    /// Path line: one vertex per selected block, plus a final vertex that follows the finger.
    /// </summary>
    VectorLine Mylines;

    /// <summary>
    /// Point line that marks the first block, the last block and every block where the path turns.
    /// </summary>
    VectorLine MyDots;

    /// <summary>
    /// Only used as the initial width when MyDots is created; changeLineWidth sets the real width
    /// straight after.
    /// </summary>
    int dotwidth;

    int currindex;

    /// <summary>
    /// Chain length captured at release; CheckClear reads it to decide between discarding and
    /// clearing.
    /// </summary>
    int dotCount;

    /// <summary>
    /// EndDown runs first because it needs touchStartObject to know which block type to un-mark,
    /// and the badge is hidden before anything is cleared. With no selection, only the isDrag reset
    /// is scheduled. touchStartObject is cleared last so the next gesture can start.
    /// </summary>
    public void TouchUpFun(FingerUpEvent TouchupEventArgs) {
        Debug.Log("end");
        EndDown();
        changeNumber(0);
        if (SelList != null) {

            currindex = 0;
            dotCount = SelList.Count;

            CheckClear();
        } else {
            StartCoroutine(end(0.03f));

        }
        touchStartObject = null;

    }

    /// <summary>
    /// Starts a fresh chain from touchStartObject. A block type outside 0–3 keeps whatever colour
    /// the previous chain used. Both VectorLines are rebuilt here, so points and colour from an
    /// earlier drag never carry over.
    /// </summary>
    private void beginDrag() {
        SelList = new List<GameObject>();
        SelList.Add(touchStartObject);
        beginDown();
        if (touchStartObject.GetComponent<BlockMode>().BlockType == 0)
            lineColor = ColorGreen;
        else if (touchStartObject.GetComponent<BlockMode>().BlockType == 1)
            lineColor = ColorWhite;
        else if (touchStartObject.GetComponent<BlockMode>().BlockType == 2)
            lineColor = ColorRad;
        else if (touchStartObject.GetComponent<BlockMode>().BlockType == 3)
            lineColor = ColorYellow;

        // Both branches build the same line; the else branch destroys the old one first.
        if (Mylines == null) {
            Mylines = new VectorLine("MyLine", new List<Vector3>(), lineTex, lineWidth);
            Mylines.color = lineColor;
            Mylines.lineType = LineType.Continuous;
        } else {
            VectorLine.Destroy(ref Mylines);
            Mylines = new VectorLine("MyLine", new List<Vector3>(), lineTex, lineWidth);
            Mylines.color = lineColor;
            Mylines.lineType = LineType.Continuous;
        }

        // The "rounded" cap is the one registered once in Start.
        Mylines.endCap = "rounded";
        Mylines.joins = Joins.None;

        if (MyDots != null) {
            VectorLine.Destroy(ref MyDots);
        }
        MyDots = new VectorLine("MyDots", new List<Vector3>(), DotTex, dotwidth, LineType.Points);
        MyDots.color = lineColor;
        // The first dot sits on the start block; DrawLine rebuilds this list on each later move.
        MyDots.points3.Add(touchStartObject.transform.position);
        // Takes the chain length, as DrawLine does for each added block; here it is 1.
        audioManage.PlaySelect(1);
        createTouchAm(touchStartObject.transform.position);
        // Must run after both lines exist, because it writes the width into both of them.
        changeLineWidth();
        MyDots.Draw3D();
        changeNumber(0);
        oneScoreImage.GetComponent<Image>().color = lineColor;
    }

    public void createTouchAm(Vector3 pos) {
    }
    /// <summary>
    /// Width is round(0.15 × u × oneunit), stored both in lineWidth and on the two lines. With
    /// oneunit 216: u = 1 gives 32.4 → 32, u = 1.2 gives 38.88 → 39, and u = 1.5 gives 48.6 → 49.
    /// </summary>
    private void changeLineWidth(float u = 1f) {
        float currWidth = 0.15f;

        lineWidth = Mathf.RoundToInt(currWidth * u * oneunit);
        Mylines.lineWidth = lineWidth;
        MyDots.lineWidth = lineWidth;
    }

    /// <summary>
    /// 拖动时worldgestturepage
    /// </summary>
    /// <param name="gesture">gesture.</param>
    public void TouchDragFun(DragGesture gesture) {
        if (!touchStartObject || !isDrag) {
            if (gesture.Selection != null) {
                if (SelList == null)
                    if (!touchStartObject)
                        if (!isDrag) {
                            isDrag = true;
                            touchStartObject = gesture.Selection;
                            beginDrag();
                        }
            }

            return;

        }
        DrawLine(gesture);
    }

    /// <summary>
    /// 开始绘制线段
    /// </summary>
    /// <param name="gesture"></param>
    private void DrawLine(DragGesture gesture) {
        if (Mylines.points3.Count == 0) {
            Mylines.points3.Add(touchStartObject.transform.position);
            Mylines.points3.Add(GetWorldPos(gesture.Position));
        } else {

            if (gesture.Selection != null) {

                var go = gesture.Selection;
                if (go != touchStartObject) {
                    // Backtracking requires at least two chosen blocks, so the first block can
                    // never be removed.
                    if (SelList.Count >= 2 && go == SelList[SelList.Count - 2]) {
                        // Restores the removed block's mark. Removing the finger point makes the
                        // removed block's vertex the last point, which the assignment after this
                        // branch then moves to the finger.
                        SelList[SelList.Count - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 0.001f);
                        SelList.RemoveAt(SelList.Count - 1);
                        Mylines.points3.Remove(Mylines.points3[Mylines.points3.Count - 1]);
                        touchStartObject = SelList[SelList.Count - 1];
                    } else {
                        if (go.GetComponent<BlockMode>().BlockType == touchStartObject.GetComponent<BlockMode>().BlockType) {
                            if (!SelList.Contains(go)) {
                                if (go.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow || go.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum) {
                                    if (go.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow + 1 || go.GetComponent<BlockMode>().SpriteRow == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteRow - 1 || go.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum + 1 || go.GetComponent<BlockMode>().SpriteCloum == SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum - 1) {
                                        // Fading the first child sprite out marks the block as
                                        // chosen; the backtrack branch and EndDown fade it back
                                        // in.
                                        go.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.001f);
                                        SelList.Add(go);
                                        touchStartObject = go;
                                        // The rubber-band vertex is pinned to the new block, and a
                                        // fresh rubber-band vertex is appended at the finger.
                                        Mylines.points3[Mylines.points3.Count - 1] = go.transform.position;
                                        Mylines.points3.Add(GetWorldPos(gesture.Position));
                                        audioManage.PlaySelect(SelList.Count);
                                        createTouchAm(go.transform.position);
                                    }
                                }
                            }
                        }
                    }
                    changeNumber(SelList.Count);
                }
                // Dots are rebuilt from SelList on each move. The first and last blocks always get
                // one. For i >= 2, block i−1 gets one when the path turns there. Example: (r0,c0),
                // (r0,c1), (r1,c1): at i = 2, columns of i and i−1 match but i−2's differs, so
                // (r0,c1) gets a corner dot.
                MyDots.points3.Clear();
                for (int i = 0; i < SelList.Count; i++) {
                    if (i < 2) {
                        if (i == 0) {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1f));
                        } else if (i == SelList.Count - 1) {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1f));
                        }

                    } else {
                        if (i == SelList.Count - 1) {
                            MyDots.points3.Add(new Vector3(SelList[i].transform.position.x, SelList[i].transform.position.y, 1f));
                        }
                        if (SelList[i].GetComponent<BlockMode>().SpriteCloum == SelList[i - 1].GetComponent<BlockMode>().SpriteCloum) {
                            if (SelList[i].GetComponent<BlockMode>().SpriteCloum != SelList[i - 2].GetComponent<BlockMode>().SpriteCloum) {
                                MyDots.points3.Add(new Vector3(SelList[i - 1].transform.position.x, SelList[i - 1].transform.position.y, 1f));
                            }
                        } else if (SelList[i].GetComponent<BlockMode>().SpriteRow == SelList[i - 1].GetComponent<BlockMode>().SpriteRow) {
                            if (SelList[i].GetComponent<BlockMode>().SpriteRow != SelList[i - 2].GetComponent<BlockMode>().SpriteRow) {
                                MyDots.points3.Add(new Vector3(SelList[i - 1].transform.position.x, SelList[i - 1].transform.position.y, 1f));
                            }
                        }
                    }

                }
            }
            // Whatever happened above, the last vertex follows the finger.
            Mylines.points3[Mylines.points3.Count - 1] = GetWorldPos(gesture.Position);
        }

        // Longer chains get thicker lines: 5–8 blocks use 1.2×, and more than 8 use 1.5×.
        if (SelList.Count >= 5 && SelList.Count <= 8) {
            changeLineWidth(1.2f);
        } else if (SelList.Count > 8) {
            changeLineWidth(1.5f);
        } else {
            changeLineWidth(1f);
        }

        // Places the score badge 0.8 world units above the current end of the chain.
        getUIPostion(new Vector3(touchStartObject.transform.position.x, touchStartObject.transform.position.y + 0.8f));
        Mylines.layer = 1;
        MyDots.layer = 2;
        Mylines.Draw3D();
        MyDots.Draw3D();
    }

    /// <summary>
    /// Each block is worth 10 plus 5 for every block from the third on, and that value is
    /// multiplied by the count. So 2 blocks give 10 × 2 = 20, 3 give 15 × 3 = 45, 5 give 25 × 5 =
    /// 125, and 0 gives 0.
    /// </summary>
    private int getscore(int count) {
        int amount = 10;
        for (int i = 3; i <= count; i++) {
            amount += 5;
        }
        return amount * count;
    }

    /// <summary>
    /// Below two blocks nothing can be cleared, so the badge is hidden. Otherwise it shows what
    /// releasing now would score.
    /// </summary>
    private void changeNumber(int count) {
        if (count < 2) {
            oneScoreUI.SetActive(false);
        } else {
            oneScoreUI.SetActive(true);
            OneScoreLable.GetComponent<Text>().text = getscore(count).ToString();
        }
    }


    /// <summary>
    /// Uses the z distance between this object and the camera as depth, so the result lies in this
    /// object's z plane, where the blocks are drawn.
    /// </summary>
    private Vector3 GetWorldPos(Vector2 screenPos) {
        var cam = Camera.main;
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)));
    }


    /// <summary>
    /// A single block or a bare tap discards the lines and schedules the isDrag reset. The isDrag
    /// reset only runs if a path line exists. Otherwise the chain is scored and cleared. CreateAm
    /// runs before ClearBlockAndLine because it reads SelList, which ClearBlockAndLine destroys and
    /// nulls.
    /// </summary>
    public void CheckClear() {
        if (dotCount < 2) {

            if (Mylines != null) {
                VectorLine.Destroy(ref Mylines);

                VectorLine.Destroy(ref MyDots);

                StartCoroutine(end(0.01f));
            }
            // A null SelList is what lets TouchDragFun start the next chain.
            SelList = null;
            return;
        }
        if (MyDots != null) {
            VectorLine.Destroy(ref MyDots);
        }

        if (Mylines != null) {
            VectorLine.Destroy(ref Mylines);
            score += getscore(dotCount);
            // Only raises the reached-target flag; the level is judged later, in GameEnd.
            if (score >= target) {
                PlayTragetAudio();
            }

            changeSorce = true;
            CreateAm(SelList[SelList.Count - 1].transform.position);
            audioManage.PlayClear();
            ClearBlockAndLine();
            StartCoroutine(end(0.4f));
            // Runs after ClearBlockAndLine because it needs the compacted grid. The array is
            // updated at once, even though the move tweens are still playing.
            IsEnd();

        }
    }

    /// <summary>
    /// 检查是否还可以消除，可以则保存，否则结束本关
    /// </summary>
    public void IsEnd() {
        // Either a move is left and the board is saved, or the end-of-board sequence starts.
        bool canClear = checkedClear();
        if (canClear) {
            SaveBox();
            return;
        }
        StartCoroutine(GameEnd());
    }

    void PlayTragetAudio() {
        // Once set, the flag stays true until CreateNewBlocks resets it for the next board.
        if (!isPlayTagerAudio) {
            isPlayTagerAudio = true;
        }
    }

    /// <summary>
    /// 生成connect消除的粒子特效
    /// </summary>
    /// <param name="startP"> 起始位置</param>
    void createAmEnd(Vector3 startP, int blocktype) {
        GameObject amobj = Instantiate(Am);

        int Amcount = UnityEngine.Random.Range(3, 5);
        bool isRight = true;
        bool isTop = true;

        Vector2[] movepoints = new Vector2[Amcount];

        if (UnityEngine.Random.Range(0, 10) > 5) {
            isRight = false;
        }
        if (UnityEngine.Random.Range(0, 10) > 5) {
            isTop = false;
        }

        Vector3 screenStart = Camera.main.WorldToScreenPoint(startP);
        Vector3 screenEnd = Camera.main.WorldToScreenPoint(endAmPostion);


        // Integer divisions: a 1080×1920 screen gives steps of 60 and 60. isRight pushes middle
        // points left, and isTop pushes them up.
        float stepX = Screen.width / 18;
        float stepY = Screen.height / 32;
        for (int i = 0; i < Amcount; i++) {
            float offsetX = 0;
            float offsetY = 0;
            if (i == 0) {
                movepoints[0] = screenStart;
            } else if (i == Amcount - 1) {
                movepoints[Amcount - 1] = screenEnd;
            } else {
                if (isRight) {
                    offsetX = -stepX * i * UnityEngine.Random.Range(1f, 2f);
                } else {
                    offsetX = stepX * i * UnityEngine.Random.Range(1f, 2f);
                }
                if (isTop) {
                    offsetY = stepY * i * UnityEngine.Random.Range(1f, 2f);
                } else {
                    offsetY = -stepY * i * UnityEngine.Random.Range(1f, 2f);
                }
                movepoints[i] = new Vector2(screenStart.x + offsetX, screenStart.y + offsetY);
            }
        }
        // Colour follows the block type with the same mapping as beginDrag; an unknown type stays
        // black.
        Color AmColor = Color.black;
        if (blocktype == 0) {
            AmColor = ColorGreen;
        } else if (blocktype == 1) {
            AmColor = ColorWhite;
        } else if (blocktype == 2) {
            AmColor = ColorRad;
        } else if (blocktype == 3) {
            AmColor = ColorYellow;
        }
        amobj.GetComponent<ClearAm>().CreateLine(AmColor, lineWidth, movepoints);
    }

    /// <summary>
    /// One colour per block type 0–3, shared by the path line and the clear effects.
    /// </summary>
    private static Color ColorGreen = new Color(61 / 255f, 195 / 255f, 142 / 255f);
    private static Color ColorYellow = new Color(255 / 255f, 183 / 255f, 84 / 255f);
    private static Color ColorWhite = new Color(57 / 255f, 151 / 255f, 180 / 255f);
    private static Color ColorRad = new Color(217 / 255f, 66 / 255f, 69 / 255f);
    /// <summary>
    /// World point where every clear-effect path ends.
    /// </summary>
    private static Vector3 endAmPostion = new Vector3(0, 2.5f);

    /// <summary>
    /// 生成方块消除的粒子特效
    /// </summary>
    /// <param name="startP">起始位置</param>
    void CreateAm(Vector3 startP) {
        GameObject amobj = Instantiate(Am);
        GameObject camobj = Instantiate(CAm);

        camobj.transform.position = startP;
        camobj.GetComponent<ClearMM>().CreateAm(lineColor);
        int Amcount = UnityEngine.Random.Range(3, 5);
        bool isRight = true;
        bool isTop = true;

        Vector2[] movepoints = new Vector2[Amcount];

        if (SelList[SelList.Count - 1].GetComponent<BlockMode>().SpriteCloum > 3) {
            isRight = false;
        }
        for (int i = SelList.Count - 2; i >= 0; i--) {
            if (SelList[i].transform.position.x > startP.x) {
                isRight = true;
                break;
            } else if (SelList[i].transform.position.x < startP.x) {
                isRight = false;
                break;
            }
        }
        for (int i = SelList.Count - 2; i >= 0; i--) {
            if (SelList[i].transform.position.y > startP.y) {
                isTop = false;
                break;
            } else if (SelList[i].transform.position.y < startP.y) {
                isTop = true;
                break;
            }
        }


        Vector3 screenStart = Camera.main.WorldToScreenPoint(startP);
        Vector3 screenEnd = Camera.main.WorldToScreenPoint(endAmPostion);


        float stepX = Screen.width / 18;
        float stepY = Screen.height / 32;
        for (int i = 0; i < Amcount; i++) {
            float offsetX = 0;
            float offsetY = 0;
            if (i == 0) {
                movepoints[0] = screenStart;
            } else if (i == Amcount - 1) {
                movepoints[Amcount - 1] = screenEnd;
            } else {
                if (isRight) {
                    offsetX = -stepX * i * UnityEngine.Random.Range(1f, 2f);
                } else {
                    offsetX = stepX * i * UnityEngine.Random.Range(1f, 2f);
                }
                if (isTop) {
                    offsetY = stepY * i * UnityEngine.Random.Range(1f, 2f);
                } else {
                    offsetY = -stepY * i * UnityEngine.Random.Range(1f, 2f);
                }
                movepoints[i] = new Vector2(screenStart.x + offsetX, screenStart.y + offsetY);
            }
        }

        amobj.GetComponent<ClearAm>().CreateLine(lineColor, lineWidth, movepoints);
    }
    //是否一列一起移动
    void ClearBlockAndLine() {
        SelList.Sort(new ComparableStarInfoY());
        for (int i = 0; i < SelList.Count; i++) {
            Debug.Log(SelList.Count);
            int Cloum = SelList[i].GetComponent<BlockMode>().SpriteCloum;
            int row = SelList[i].GetComponent<BlockMode>().SpriteRow;
            Destroy(SelList[i]);
            myGameObject[row, Cloum] = null;
            // The top row is set to null by the last step of this loop, so the column gains one
            // empty cell at the top.
            for (int j = row; j < Row - 1; j++) {
                myGameObject[j, Cloum] = myGameObject[j + 1, Cloum];
                if (myGameObject[j, Cloum] != null) {
                    myGameObject[j, Cloum].GetComponent<BlockMode>().SpriteRow--;
                }
                myGameObject[j + 1, Cloum] = null;
            }

        }
        // SelList is nulled before moveLeft, and the renumber loop then rewrites every block's
        // row, column and position from its array cell.
        SelList = null;
        moveLeft();
        for (int i = 0; i < Row; i++) {
            for (int j = 0; j < Colum; j++) {
                if (myGameObject[i, j] != null) {
                    myGameObject[i, j].GetComponent<BlockMode>().SpriteRow = i;
                    myGameObject[i, j].GetComponent<BlockMode>().SpriteCloum = j;
                    SetCubePostion(myGameObject[i, j], i, j);
                }
            }
        }
        StartCoroutine(end(0.4f));
    }
    /// <summary>
    /// Scans columns from right to left. For each empty column, it pulls every column to its right
    /// one step left while the current column is still empty. Example with Colum 5 and columns 2
    /// and 3 empty: at i = 3, column 4 moves to 3; at i = 2, that column moves to 2, and so on.
    /// Only array cells move here; BlockMode fields and positions are set afterwards in
    /// ClearBlockAndLine.
    /// </summary>
    void moveLeft() {
        for (int i = Colum - 1; i >= 0; i--) {
            if (ColumIsNull(i)) {
                for (int j = i; ColumIsNull(j) && j < Colum - 1; j++) {
                    for (int Ri = 0; Ri < Row; Ri++) {
                        myGameObject[Ri, j] = myGameObject[Ri, j + 1];
                        myGameObject[Ri, j + 1] = null;
                    }
                }
            }
        }
    }
    /// <summary>
    /// True when no row in the column holds a block, which includes a column emptied by moveLeft.
    /// </summary>
    bool ColumIsNull(int colum) {
        for (int i = 0; i < Row; i++) {
            if (myGameObject[i, colum] != null) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 方块落下位移时的移动设定
    /// </summary>
    /// <param name="gm">移动的gameobject</param>
    /// <param name="row">row</param>
    /// <param name="colum">Cloum</param>
    void SetCubePostion(GameObject gm, int row, int colum) {
        var newPosition = new Vector2(StartPoint.x + colum * (DotSize + DotSpace), StartPoint.y + row * (DotSize + DotSpace));
        if (gm.transform.position.y != newPosition.y) {
            gm.transform.DOMoveY(StartPoint.y + row * (DotSize + DotSpace), 0.2f).SetEase(Ease.OutBounce);
        }
        if (gm.transform.position.x != newPosition.x) {
            gm.transform.DOMoveX(StartPoint.x + colum * (DotSize + DotSpace), 0.1f).SetEase(Ease.OutBounce).SetDelay(0.2f);
        }
    }


    #region change Ui position
    /// <summary>
    /// Converts a world point to a screen point, then to the canvas's local space, and anchors the
    /// score badge there at z = −10.
    /// </summary>
    void getUIPostion(Vector3 worldPoint) {
        Vector2 localPos;

        localPos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(uicav.transform as RectTransform, RectTransformUtility.WorldToScreenPoint(Camera.main, worldPoint), Camera.main, out localPos);
        (oneScoreUI.transform as RectTransform).anchoredPosition3D = new Vector3(localPos.x, localPos.y, -10);
    }

    #endregion


    /// <summary>
    /// Delays clearing isDrag; until then TouchDownFun and TouchDragFun refuse to start a new
    /// chain.
    /// </summary>
    IEnumerator end(float s = 0.01f) {
        yield return new WaitForSeconds(s);
        isDrag = false;
    }



    /// <summary>
    /// Destroys the lines and every block still in the grid, then fills every cell with a random
    /// prefab. Random.Range(0, 4) yields 0–3, so BlocksGameObject needs at least four entries. The
    /// fade-in delay grows by 0.08 s per row and 0.01 s per column, so block (2, 3) starts at 0.19
    /// s.
    /// </summary>
    public void CreateNewBlocks() {
        if (MyDots != null) {
            VectorLine.Destroy(ref MyDots);
        }
        if (Mylines != null) {
            VectorLine.Destroy(ref Mylines);
        }

        if (myGameObject != null) {
            for (int i = 0; i < Row; i++) {
                for (int j = 0; j < Colum; j++) {
                    if (myGameObject[i, j] != null) {
                        Destroy(myGameObject[i, j]);
                        myGameObject[i, j] = null;
                    }
                }
            }
        }
        myGameObject = new GameObject[Row, Colum];
        for (int i = 0; i < Row; i++) {
            for (int j = 0; j < Colum; j++) {
                int rand = UnityEngine.Random.Range(0, 4);
                GameObject go = Instantiate(BlocksGameObject[rand], new Vector3(StartPoint.x + j * (DotSize + DotSpace), StartPoint.y + i * (DotSize + DotSpace), 0), Quaternion.identity);
                go.GetComponent<BlockMode>().SpriteCloum = j;
                go.GetComponent<BlockMode>().SpriteRow = i;
                go.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.5f).From().SetDelay(i * 0.08f + j * 0.01f);
                myGameObject[i, j] = go;
            }
        }
        isPlayTagerAudio = false;
    }
    /// <summary>
    /// Rebuilds only the saved cells; cells missing from the list stay null. Each block's prefab is
    /// chosen by its saved BlockType. IsEnd runs at once, so a restored board with no pair goes
    /// straight to GameEnd.
    /// </summary>
    public void ContinueBlocks() {
        myGameObject = new GameObject[Row, Colum];
        List<SaveBlockMode> saveBlockList = MainViewModel.CreateInstance().SaveBlocks;
        foreach (var item in saveBlockList) {
            GameObject go = Instantiate(BlocksGameObject[item.BlockType], new Vector3(StartPoint.x + item.SpriteCloum * (DotSize + DotSpace), StartPoint.y + item.SpriteRow * (DotSize + DotSpace), 0), Quaternion.identity);
            myGameObject[item.SpriteRow, item.SpriteCloum] = go;
            go.GetComponent<BlockMode>().SpriteRow = item.SpriteRow;
            go.GetComponent<BlockMode>().SpriteCloum = item.SpriteCloum;
        }
        IsEnd();
    }

    /// <summary>
    /// A null or empty saved list means a new game; any saved block restores the previous board.
    /// </summary>
    void CreateNewOrContinue() {
        if (MainViewModel.CreateInstance().SaveBlocks == null || MainViewModel.CreateInstance().SaveBlocks.Count == 0) {
            CreateNewGame();
        } else {
            ContinueGame();
        }
    }

    /// <summary>
    /// Resets level, target and score both here and in mvm. The labels are updated before the board
    /// is built. CanContinue is set so this game may be continued once through a rewarded ad. The
    /// level-start score and the continue flag are saved, and SaveBox then stores the fresh board.
    /// </summary>
    void CreateNewGame() {
        Level = 1;
        target = 1000;
        score = 0;
        mvm.CurrLevel = 1;
        mvm.CurrScore = 0;
        mvm.BeginLevelScore = 0;

        UpdateUi();
        CreateNewBlocks();

        mvm.CanContinue = true;
        StateStorage.SaveBeginCurrlevelScore();
        StateStorage.SaveCanContinue();
        SaveBox();
    }
    /// <summary>
    /// Results the game.
    /// </summary>
    public void ResultGame() {
        StartCoroutine(res());
    }
    IEnumerator res() {
        yield return new WaitForSeconds(0.1f);
        CreateNewGame();
    }

    /// <summary>
    /// Restores level, target and score from mvm, then rebuilds the saved board.
    /// </summary>
    void ContinueGame() {
        Level = mvm.CurrLevel;
        target = mvm.CurrTager;
        score = mvm.CurrScore;
        UpdateUi();
        ContinueBlocks();
    }

    /// <summary>
    /// Called after a completed rewarded ad. Score goes back to its value when the level began;
    /// level and target stay the same; a new board is dealt. CanContinue becomes false, so a second
    /// failure on this level goes to the game-over screen until nextLevel sets it again.
    /// </summary>
    void ContinueLevelGame() {
        score = mvm.BeginLevelScore;
        mvm.CurrScore = score;
        mvm.CanContinue = false;
        UpdateUi();
        CreateNewBlocks();
        SaveBox();
        StateStorage.SaveCanContinue();
    }

    /// <summary>
    /// Replaces the saved list with one entry for every non-null cell, holding its type, row and
    /// column. It also copies score, level and target into mvm before StateStorage writes them out.
    /// </summary>
    void SaveBox() {
        mvm.SaveBlocks = new List<SaveBlockMode>();
        mvm.CurrScore = score;
        mvm.CurrLevel = Level;
        mvm.CurrTager = target;
        for (int i = 0; i < Row; i++) {
            for (int j = 0; j < Colum; j++) {
                if (myGameObject[i, j] != null) {
                    var cube = myGameObject[i, j].GetComponent<BlockMode>();
                    SaveBlockMode blockMode = new SaveBlockMode {
                        BlockType = cube.BlockType,
                        SpriteCloum = cube.SpriteCloum,
                        SpriteRow = cube.SpriteRow,
                    };
                    mvm.SaveBlocks.Add(blockMode);
                }
            }
        }
        StateStorage.SaveCurrTager();
        StateStorage.SaveCurrScore();
        StateStorage.SaveLevel();
        StateStorage.SaveBlocks();
    }


    /// <summary>
    /// ShowBonus adds the reward to score before the label animation starts. After one second the
    /// leftover blocks are hidden, not destroyed, so getConunt and CreateNewBlocks still see them.
    /// After another second the bonus labels go away, and the score including the bonus is compared
    /// to target.
    /// </summary>
    IEnumerator GameEnd() {
        ShowBonus();
        changeSorce = true;
        yield return new WaitForSeconds(1);
        audioManage.PlayClear();


        for (int i = 0; i < Row; i++) {
            for (int j = 0; j < Colum; j++) {
                if (myGameObject[i, j] != null) {
                    createAmEnd(myGameObject[i, j].transform.position, myGameObject[i, j].GetComponent<BlockMode>().BlockType);
                    myGameObject[i, j].SetActive(false);
                }
            }
        }

        yield return new WaitForSeconds(1);
        BLabel.SetActive(false);
        Blable1.SetActive(false);

        if (score >= target) {
            nextLevel();
            PlayTragetAudio();
        } else {
            // Writes the final score straight to the label and stops the count-up, then waits
            // briefly before game over.
            UpdateUi();
            yield return new WaitForSeconds(0.2f);
            GameOver();
        }
    }

    /// <summary>
    /// Clearing the saved blocks makes the next CreateNewOrContinue start a new game. A continue is
    /// offered only when this level still allows one and a rewarded ad is ready.
    /// </summary>
    void GameOver() {
        mvm.SaveBlocks = null;
        StateStorage.SaveBlocks();
        if (mvm.CanContinue && AdManage.CreateInstance().IsReadyRewaredAD()) {
            ShowContinueLevelUi();
        } else {
            ShowGameOverUi();
        }

    }

    /// <summary>
    /// A completed ad replays the current level; any other outcome shows game over.
    /// </summary>
    private void AdManage_MyUintyAdEvent(object sender, UintyAdEventArgs e) {
        if (e.IsComplete) {
            ContinueLevelGame();
        } else {
            ShowGameOverUi();
        }
    }

    /// <summary>
    /// Shows the continue level Ui.
    /// </summary>
    public void ShowContinueLevelUi() {
        mainUiScript.ShowAlert();
    }

    public void ShowGameOverUi() {
        SubmitHighScore();
        mainUiScript.ShowGameOverUi();
    }

    /// <summary>
    /// Only a new best is stored and sent on, through GameCenterClass and, when logged in,
    /// FacebookForIdea.
    /// </summary>
    void SubmitHighScore() {
        mvm.CurrScore = score;
        if (MainViewModel.CreateInstance().BestScore < score) {
            MainViewModel.CreateInstance().BestScore = score;
            StateStorage.SaveBest();
            GameCenterClass.CreateInstance().SubmitScore(score); //Game Center Addtion
            if (FacebookForIdea.IsLogin()) {
                FacebookForIdea.PostScore(score, null);
            }
        }
    }

    /// <summary>
    /// 游戏下一个等级
    /// </summary>
    public void nextLevel() {
        Level++;
        target = target + GetRoundScore();
        mvm.BeginLevelScore = score;
        mvm.CanContinue = true;
        UpdateUi();
        CreateNewBlocks();
        SaveBox();
        StateStorage.SaveBeginCurrlevelScore();
        StateStorage.SaveCanContinue();
    }
    /// <summary>
    /// Also stops the Update count-up, so the score label shows score exactly.
    /// </summary>
    void UpdateUi() {
        changeSorce = false;
        Sorcetext.GetComponent<Text>().text = score.ToString();
        TagerText.GetComponent<Text>().text = target.ToString();
        LevelText.GetComponent<Text>().text = Level.ToString();
    }

    /// <summary>
    /// The reward is added to score here, before the labels show. Both labels fade in from
    /// transparent and slide in from y = −100 and y = −260 over 0.2 s.
    /// </summary>
    public void ShowBonus() {
        int reward = GetReward();
        score += reward;

        BLabel.GetComponent<Text>().text = getConunt().ToString() + " blocks remaining.";
        Blable1.GetComponent<Text>().text = reward.ToString() + " Bonus!";
        BLabel.SetActive(true);
        Blable1.SetActive(true);

        BLabel.GetComponent<Text>().DOFade(0f, 0.2f).From();
        Blable1.GetComponent<Text>().DOFade(0f, 0.2f).From();
        BLabel.GetComponent<RectTransform>().DOAnchorPosY(-100, 0.2f).From();
        Blable1.GetComponent<RectTransform>().DOAnchorPosY(-260, 0.2f).From();

    }

    /// <summary>
    /// Gets the level need target.
    /// </summary>
    /// <returns>The level need target.</returns>
    int GetRoundScore() {
        if (Level == 1)
            return 0;
        int amount = 2000;
        for (int i = 4; i < Level; i += 3) {
            amount += 1000;
        }
        return amount;
    }

    /// <summary>
    /// Ten or more leftover blocks earn nothing. Otherwise 2000 is reduced by 20, 60, 100, … (the
    /// step grows by 40) once per block. So 0 left gives 2000, 1 gives 1980, 3 gives 1820 and 9
    /// gives 380.
    /// </summary>
    int GetReward() {
        int blockcount = getConunt();
        if (blockcount >= 10) {
            return 0;
        }
        int step = 20;
        int amount = 2000;
        for (int i = 0; i < blockcount; i++) {

            amount -= step;
            step += 40;
        }
        return amount;
    }

    /// <summary>
    /// Counts non-null cells; blocks hidden by GameEnd still count.
    /// </summary>
    int getConunt() {
        int count = 0;
        for (int i = 0; i < Row; i++) {
            for (int j = 0; j < Colum; j++) {
                if (myGameObject[i, j] != null) {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Marks the start block with the same fade that DrawLine applies to added blocks.
    /// </summary>
    void beginDown() {
        if (touchStartObject != null) {

            touchStartObject.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.001f);
        }
    }
    /// <summary>
    /// Un-marks by resetting every block of the chain's type, not only the chosen ones: alpha back
    /// to 1, colour white and sorting order 10.
    /// </summary>
    void EndDown() {
        if (touchStartObject != null) {
            int tempType = touchStartObject.GetComponent<BlockMode>().BlockType;
            for (int i = 0; i < Row; i++) {
                for (int j = 0; j < Colum; j++) {
                    GameObject go = myGameObject[i, j];
                    if (go != null)
                        if (go.GetComponent<BlockMode>().BlockType == tempType) {
                            go.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 0.0001f);
                            go.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
                            go.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                }
            }
        }
    }

    /// <summary>
    /// True from the start of a chain until the end coroutine fires after release.
    /// </summary>
    bool isDrag;
    /// <summary>
    /// The current end of the chain. It moves as blocks are added or backtracked, and is null
    /// between gestures.
    /// </summary>
    GameObject touchStartObject;
    #region check the box still can clear

    /// <summary>
    /// 检查是否可以继续消除 如果有返回true 否则返回false
    /// </summary>
    /// <returns></returns>
    private bool checkedClear() {
        for (int i = 0; i < Row; i++) {
            for (int j = 0; j < Colum; j++) {
                SelList = new List<GameObject>();
                if (myGameObject[i, j] != null) {
                    SelList.Add(myGameObject[i, j]);
                    GetAround(myGameObject[i, j], j, i, Direction.Null);
                    if (SelList.Count >= 2) {
                        SelList = null;
                        return true;
                    } else {
                        SelList = null;
                    }
                }
            }
        }
        SelList = null;
        return false;
    }

    /// <summary>
    /// 寻找相同方块 核心逻辑 递归寻找相同的方块并加入SelList
    /// </summary>
    /// <param name="boxobj">需要寻找的方块</param>
    /// <param name="selColum">方块所在的列</param>
    /// <param name="SelRow">方块所在的行</param>
    /// <param name="dirction">搜索方向</param>
    void GetAround(GameObject boxobj, int selColum, int SelRow, Direction dirction = Direction.Null) {
        if (boxobj == null) {
            return; }
        if (dirction == Direction.Null) {
            if (selColum == 0 && SelRow == 0) {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Right);

            } else if (SelRow == 0 && selColum == Colum - 1) {
                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Left);

            } else if (SelRow == Row - 1 && selColum == 0) {

                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Down);

            } else if (SelRow == Row - 1 && selColum == Colum - 1) {

                GetAround(boxobj, selColum, SelRow, Direction.Left);
                GetAround(boxobj, selColum, SelRow, Direction.Down);

            } else if (selColum == 0) {

                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Right);

            } else if (selColum == Colum - 1) {

                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Left);

            } else if (SelRow == 0) {

                GetAround(boxobj, selColum, SelRow, Direction.Up);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
            } else if (SelRow == Row - 1) {

                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
            } else {
                GetAround(boxobj, selColum, SelRow, Direction.Down);
                GetAround(boxobj, selColum, SelRow, Direction.Right);
                GetAround(boxobj, selColum, SelRow, Direction.Left);
                GetAround(boxobj, selColum, SelRow, Direction.Up);
            }
        } else if (dirction == Direction.Up) {
            // Callers pass Up only when the cell is not in the top row, so row + 1 stays inside
            // the array; the same holds for each other direction at its own edge.
            if (myGameObject[SelRow + 1, selColum] == null) {
                return;
            }
            // The linear scan over SelList is what stops the recursion from revisiting a block,
            // since neighbours point back at each other.
            for (int i = 0; i < SelList.Count; i++) {
                if (SelList[i] == myGameObject[SelRow + 1, selColum]) {
                    return;

                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow + 1, selColum].GetComponent<BlockMode>().BlockType) {
                GameObject gm = myGameObject[SelRow + 1, selColum];
                if (gm == null) {
                    return;
                }
                int nextRow = SelRow + 1;
                int nextColum = selColum;
                SelList.Add(gm);
                if (nextRow == 0 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextRow == 0 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                } else if (nextRow == Row - 1 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextRow == Row - 1 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                } else if (nextColum == 0) {
                    if (nextRow < Row - 1)
                        GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextColum == Colum - 1) {
                    if (nextRow < Row - 1)
                        GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                } else if (nextRow == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextRow == Row - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else {
                    if (nextRow < Row - 1)
                        GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                }
            } else {
                return;
            }

        } else if (dirction == Direction.Down) {
            if (myGameObject[SelRow - 1, selColum] == null) {
                return;
            }
            for (int i = 0; i < SelList.Count; i++) {
                if (SelList[i] == myGameObject[SelRow - 1, selColum]) {
                    return;

                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow - 1, selColum].GetComponent<BlockMode>().BlockType) {
                GameObject gm = myGameObject[SelRow - 1, selColum];
                if (gm == null) {
                    return;
                }
                SelList.Add(gm);
                int nextRow = SelRow - 1;
                int nextColum = selColum;
                if (nextRow == 0 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextRow == 0 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                } else if (nextRow == Row - 1 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                } else if (nextRow == Row - 1 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                } else if (nextColum == 0) {
                    if (nextRow > 0)
                        GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    if (nextRow > 0)
                        GetAround(gm, nextColum, nextRow, Direction.Down);
                } else if (nextRow == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextRow == Row - 1) {

                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                } else {
                    if (nextRow > 0)
                        GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                }
            } else {
                return;
            }

        } else if (dirction == Direction.Left) {
            if (myGameObject[SelRow, selColum - 1] == null) {
                return;
            }
            for (int i = 0; i < SelList.Count; i++) {
                if (SelList[i] == myGameObject[SelRow, selColum - 1]) {
                    return;

                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow, selColum - 1].GetComponent<BlockMode>().BlockType) {
                GameObject gm = myGameObject[SelRow, selColum - 1];
                if (gm == null) {
                    return;
                }
                SelList.Add(gm);
                int nextRow = SelRow;
                int nextColum = selColum - 1;
                if (nextRow == 0 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                } else if (nextRow == 0 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                } else if (nextRow == Row - 1 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                } else if (nextRow == Row - 1 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                } else if (nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                } else if (nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Left);
                } else if (nextRow == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    if (nextColum > 0)
                        GetAround(gm, nextColum, nextRow, Direction.Left);
                } else if (nextRow == Row - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    if (nextColum > 0)
                        GetAround(gm, nextColum, nextRow, Direction.Left);
                } else {
                    if (nextColum > 0)
                        GetAround(gm, nextColum, nextRow, Direction.Left);
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                }
            } else {
                return;
            }

        } else if (dirction == Direction.Right) {
            if (myGameObject[SelRow, selColum + 1] == null) {
                return;
            }
            for (int i = 0; i < SelList.Count; i++) {
                if (SelList[i] == myGameObject[SelRow, selColum + 1]) {
                    return;

                }
            }
            if (boxobj.GetComponent<BlockMode>().BlockType == myGameObject[SelRow, selColum + 1].GetComponent<BlockMode>().BlockType) {
                GameObject gm = myGameObject[SelRow, selColum + 1];
                if (gm == null) {
                    return;
                }
                SelList.Add(gm);
                int nextRow = SelRow;
                int nextColum = selColum + 1;
                if (nextRow == 0 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                } else if (nextRow == 0 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                } else if (nextRow == Row - 1 && nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextRow == Row - 1 && nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                } else if (nextColum == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextColum == Colum - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                } else if (nextRow == 0) {
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                    if (nextColum < Colum - 1)
                        GetAround(gm, nextColum, nextRow, Direction.Right);
                } else if (nextRow == Row - 1) {
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    if (nextColum < Colum - 1)
                        GetAround(gm, nextColum, nextRow, Direction.Right);
                } else {
                    if (nextColum < Colum - 1)
                        GetAround(gm, nextColum, nextRow, Direction.Right);
                    GetAround(gm, nextColum, nextRow, Direction.Down);
                    GetAround(gm, nextColum, nextRow, Direction.Up);
                }
            } else {
                return;
            }

        }
    }

    #endregion

    /// <summary>
    /// 搜索方向
    /// </summary>
    public enum Direction {
        /// <summary>
        /// Marks the first call for a cell, which then tries every neighbour that exists.
        /// </summary>
        Null = 0,
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4,
    }
}
