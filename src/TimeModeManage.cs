using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The clock of the time mode: counts down from FullTime while not paused, shows the whole seconds
/// left, and ends the game once when it reaches zero.
/// </summary>
public class TimeModeManage : MonoBehaviour
{
    public float FullTime = 60;
    public GameObject TimeText;
    public GameObject AddTimeText;
    public GameObject TimeAm;

    float currTime;
    bool isRun;

    private static TimeModeManage _instance = null;

    /// <summary>
    /// Finds the scene instance on first use and caches it; a destroyed one is found again after a
    /// scene reload.
    /// </summary>
    public static TimeModeManage CreateInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(TimeModeManage)) as TimeModeManage;
        }
        return _instance;
    }

    void Update()
    {
        if (!isRun || MainViewModel.CreateInstance().IsPause)
        {
            return;
        }
        currTime -= Time.deltaTime;
        if (currTime <= 0)
        {
            currTime = 0;
            isRun = false;
            ShowTime();
            TimeAm.GetComponent<TimeModeAm>().StopAm();
            TimeModeMain.CreateInstance().TimeGameOver();
            return;
        }
        ShowTime();
    }

    /// <summary>
    /// Back to the full time with the clock stopped; StartRun starts it again.
    /// </summary>
    public void init()
    {
        // The icon only runs while the clock does, and StopAm needs RunAm to have run first.
        if (isRun)
        {
            TimeAm.GetComponent<TimeModeAm>().StopAm();
        }
        currTime = FullTime;
        isRun = false;
        ShowTime();
    }

    public void StartRun()
    {
        isRun = true;
        TimeAm.GetComponent<TimeModeAm>().RunAm();
    }

    /// <summary>
    /// p is the canvas point of the clear, set as the text's anchoredPosition3D. The "+5" shows for
    /// one second.
    /// </summary>
    public IEnumerator AddFiveSecond(Vector3 p)
    {
        AddTimeText.GetComponent<RectTransform>().anchoredPosition3D = p;
        AddTimeText.GetComponent<Text>().text = "+5";
        AddTimeText.SetActive(true);
        currTime += 5;
        ShowTime();
        yield return new WaitForSeconds(1f);
        AddTimeText.SetActive(false);
    }

    /// <summary>
    /// Whole seconds rounded up, so 59.2 shows 60 and only zero shows 0.
    /// </summary>
    void ShowTime()
    {
        TimeText.GetComponent<Text>().text = ((int)Math.Ceiling(currTime)).ToString();
    }
}
