using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One of the tutorial's messages: shown with a short fade-in, hidden at once.
/// </summary>
public class MessageEffeor : MonoBehaviour
{
    /// <summary>
    /// Fades in the Text or Image on this object, if it has one.
    /// </summary>
    public void ShowThis()
    {
        gameObject.SetActive(true);
        Text text = GetComponent<Text>();
        if (text != null)
        {
            text.DOFade(0, 0.3f).From();
        }
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.DOFade(0, 0.3f).From();
        }
    }

    public void HideThis()
    {
        gameObject.SetActive(false);
    }
}
