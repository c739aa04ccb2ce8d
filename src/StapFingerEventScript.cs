using UnityEngine;

/// <summary>
/// This script plays when you touch and GameOject in the step mode.
/// </summary>
public class StapFingerEventScript : MonoBehaviour {
    //StapFiveMain: It is in charge of the step mode session and stored some value and method of each script.
    StapFiveMain mainScript;

    // Use this for initialization
    void Start () {
        //Find gameObject "Scripts" and put it to a variable.
        this.mainScript = GameObject.Find ("Scripts").GetComponent<StapFiveMain> ();
    }

    //Play when you touch it
    void OnFingerDown(FingerDownEvent e) {
        Debug.Log("OnDown");
        // Presses are dropped while paused, and so are presses that hit no object.
        if (MainViewModel.CreateInstance ().IsPause) {
            return;
        }
        //e.Selection is check that you hit object.
        if(!e.Selection) return;

        //StapFiveMain method
        this.mainScript.TouchDownFun(e);
    }

    //Play when you doing drag your touch
    void OnDrag(DragGesture gesture) {
        // Drags are blocked by pause but have no selection check.
        if (MainViewModel.CreateInstance ().IsPause) {
            return;
        }
        //StapFiveMain method
        this.mainScript.TouchDragFun(gesture);
    }

    //Play when you touch out
    void OnFingerUp(FingerUpEvent e) {
        // Releases always pass, so a line started before a pause still ends.
        //StapFiveMain method
        this.mainScript.TouchUpFun(e);
    }
}
