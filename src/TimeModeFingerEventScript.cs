/*
 * Passes finger down, drag and up events to the TimeModeMain singleton, and drops each one while
 * the shared pause flag is set.
 */
using UnityEngine;

public class TimeModeFingerEventScript : MonoBehaviour
{

    TimeModeMain mainScript;
    // Use this for initialization
    void Start()
    {
        mainScript = TimeModeMain.CreateInstance();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnFingerDown(FingerDownEvent e)
    {
        Debug.Log("OnDown");
        if (MainViewModel.CreateInstance().IsPause)
        {
            return;
        }

        // Only down events need a selected object. Drag and up are forwarded without this check.
        if (!e.Selection)
        {
            return;
        }
        mainScript.TouchDownFun(e);
    }

    void OnDrag(DragGesture gesture)
    {
        if (MainViewModel.CreateInstance().IsPause)
        {
            return;
        }
        mainScript.TouchDragFun(gesture);
    }

    void OnFingerUp(FingerUpEvent e)
    {

        if (MainViewModel.CreateInstance().IsPause)
        {
            return;
        }

        mainScript.TouchUpFun(e);
    }
}
