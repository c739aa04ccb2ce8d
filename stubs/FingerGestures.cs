// Stand-in for FingerGestures, the touch input plug-in: the events it sends with SendMessage to
// the object that listens (OnFingerDown, OnDrag, OnFingerUp). The host fills them.
using UnityEngine;

/// <summary>Selection is the object under the finger (null for none); Position its screen point.</summary>
public class FingerEvent
{
    public GameObject Selection { get; set; }
    public Vector2 Position { get; set; }
}

public class FingerDownEvent : FingerEvent
{
}

public class FingerUpEvent : FingerEvent
{
}

public class DragGesture
{
    public GameObject Selection { get; set; }
    public Vector2 Position { get; set; }
}
