using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// The flying trail of a clear, on the Am prefab: a screen-space line drawn once, then removed
/// with its object.
/// </summary>
public class ClearAm : MonoBehaviour
{
    VectorLine line;

    /// <summary>
    /// screenPoints are in screen pixels, from the cleared tile to the score at the top.
    /// </summary>
    public void CreateLine(Color color, int width, Vector2[] screenPoints)
    {
        line = new VectorLine("ClearAm", new List<Vector2>(screenPoints), null, width);
        line.color = color;
        line.Draw();
        StartCoroutine(EndAm(0.5f));
    }

    IEnumerator EndAm(float s)
    {
        yield return new WaitForSeconds(s);
        VectorLine.Destroy(ref line);
        Destroy(gameObject);
    }
}
