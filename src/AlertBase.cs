using UnityEngine;
using DG.Tweening;

/// <summary>
/// An alert that slides in and out along its anchored Y, like the pause alert of StapUiScript.
/// </summary>
public class AlertBase : MonoBehaviour
{
    float duration = 0.3f;

    /// <summary>
    /// d is a distance in canvas pixels, not a time (IapGameManager passes 885): the alert drops in
    /// from d above its place, in 0.3 seconds.
    /// </summary>
    public void ShowAlert(float d)
    {
        gameObject.SetActive(true);
        RectTransform rect = GetComponent<RectTransform>();
        rect.DOAnchorPosY(rect.anchoredPosition.y + d, duration).From();
    }

    /// <summary>
    /// d is a distance in canvas pixels: the alert slides d down in 0.3 seconds, then is
    /// deactivated and put back in its place for the next ShowAlert.
    /// </summary>
    public void HideAlert(float d)
    {
        RectTransform rect = GetComponent<RectTransform>();
        Vector2 place = rect.anchoredPosition;
        rect.DOAnchorPosY(place.y - d, duration).OnComplete(() =>
        {
            gameObject.SetActive(false);
            rect.anchoredPosition = place;
        });
    }
}
