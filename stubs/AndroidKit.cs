// Stand-in for AndroidKit, the device's share sheet: there is no device, so it prints the text.
using UnityEngine;

public static class AndroidKit
{
    public static void ShareText(string text)
    {
        Debug.Log("Share: " + text);
    }
}
