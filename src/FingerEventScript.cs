using UnityEngine;

/// <summary>
/// This script plays when you touch and GameOject.
/// </summary>
public class FingerEventScript : MonoBehaviour {
    //GameMain: It is in charge of the main session of game and stored some value and method of each script.
    GameMain mainScript;

    // Use this for initialization
    void Start () {
        //Find gameObject "Scripts" and put it to a variable.
        this.mainScript = GameObject.Find ("Scripts").GetComponent<GameMain> ();
    }
	
    // Update is called once per frame
    void Update () {
	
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

        //GameMain method
        this.mainScript.TouchDownFun(e);
    }

    //Play when you doing drag your touch
    void OnDrag(DragGesture gesture) {
        // Drags are blocked by pause but have no selection check.
        if (MainViewModel.CreateInstance ().IsPause) {
            return;
        }
        //GameMain method
        this.mainScript.TouchDragFun(gesture);
    }

    //Play when you touch out
    void OnFingerUp(FingerUpEvent e) {
        //GameMain method
        this.mainScript.TouchUpFun(e);
    }   
}
