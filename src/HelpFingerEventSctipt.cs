/*
 * Passes finger down, drag and up events to the HelpScript singleton for handling.
 */
using UnityEngine;

public class HelpFingerEventSctipt : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnFingerDown(FingerDownEvent e)
    {
        Debug.Log("OnDown");
        // A press with no selected object stops here, while drag and up events are always passed
        // on.
        if (!e.Selection)
            return;
        HelpScript.Instance().TouchDownFun(e);
    }

    private void OnDrag(DragGesture gesture)
    {
        HelpScript.Instance().TouchDragFun(gesture);     
    }

    private void OnFingerUp(FingerUpEvent e)
    {
        HelpScript.Instance().TouchUpFun(e);     
    }
}
