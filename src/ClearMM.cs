using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The burst on the last cleared tile, on the CAm prefab: tinted with the line colour, faded out,
/// then destroyed.
/// </summary>
public class ClearMM : MonoBehaviour
{
    float duration = 0.5f;

    /// <summary>
    /// The SpriteRenderer is taken from this object, or else from its first child.
    /// </summary>
    public void CreateAm(Color color)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite == null)
        {
            sprite = transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
        sprite.color = color;
        sprite.DOFade(0, duration);
        StartCoroutine(EndAm());
    }

    IEnumerator EndAm()
    {
        yield return new WaitForSeconds(duration);
        Destroy(gameObject);
    }
}
