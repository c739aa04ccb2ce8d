/*
 * Spins im in half turns using a DOTween sequence that loops forever. The sequence is built on the
 * first RunAm and restarted on later calls, so tweens do not stack. StopAm pauses it and needs an
 * earlier RunAm.
 */
using UnityEngine;
using DG.Tweening;

public class TimeModeAm : MonoBehaviour
{
    public GameObject im;
    Sequence mySequence;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RunAm()
    {
        if (mySequence == null)
        {
            mySequence = DOTween.Sequence();
            mySequence.Append(im.transform.DOLocalRotate(new Vector3(0, 0, 180), 0.5f));
            mySequence.Append(im.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f)).SetDelay(1.0f);
            mySequence.SetLoops(-1).SetDelay(0.5f);

        }
        else
        {
            mySequence.Restart();
        }
    }

    public void StopAm()
    {
       mySequence.Pause();
    }
}
