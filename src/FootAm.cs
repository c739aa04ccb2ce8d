/*
 * Plays a looping fade-in over five foot images. RunAm builds one DOTween sequence on its first
 * call and restarts it on later calls, while StopAm pauses it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class FootAm : MonoBehaviour
{
    public GameObject[] FootArrGameobj;
    Sequence mySequence = null;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void RunAm()
	{
		if(null == mySequence)
		{
            mySequence = DOTween.Sequence();	
            // Only indexes 0 to 4 are used, so the array needs at least five entries, each with an
            // Image.
            for(int i=0;i<5;i++){
    			FootArrGameobj[i].SetActive(true);
                mySequence.Append(
                FootArrGameobj[i].GetComponent<Image>().DOFade(0,0.2f).From().SetDelay(0.2f).SetLoops(-1));
            }
            mySequence.SetLoops(-1).SetDelay(0.5f);
        }else{
            mySequence.Restart();
        }
	}

	public void StopAm()
	{
		mySequence.Pause();
	}
}
