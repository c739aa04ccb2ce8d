using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Drives the pause, continue and game-over panels of the time mode; expects a TimeModeMain on the
/// same GameObject.
/// </summary>
public class TimeModeUiScript : MonoBehaviour {
    public GameObject ContinuePanel;
    public GameObject PausePanel;
    public GameObject GameOverPanel;

    public GameObject GameOverCurrScoreText;

    public GameObject GameOverBestScoreText;

    private TimeModeMain gameMainScript;

    public GameObject PauseAlert;
    // Use this for initialization
    void Start () {
        gameMainScript = GetComponent<TimeModeMain>();
        MainViewModel.CreateInstance().IsPause = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonOnClick();
        }
    }

    /// <summary>
    /// Back key order: an open pause panel resumes, an open game-over panel goes home, otherwise
    /// play pauses.
    /// </summary>
    public void BackButtonOnClick()
    {
        if (PausePanel.activeInHierarchy)
        {
            ContioneButtonOnClicked();
        }
        else if (GameOverPanel.activeInHierarchy)
        {
            HomeGameClicked();
        }
        else
        {
            ShowPause();
        }
    }

    public void ShowAlert()
    {
        ContinuePanel.SetActive(true);
    }

    public void HideAlert()
    {
        ContinuePanel.SetActive(false);
    }

    /// <summary>
    /// The pause flag also stops the clock, which TimeModeManage skips while it is set.
    /// </summary>
    public void ShowPause()
    {
        MainViewModel.CreateInstance().IsPause = true;
        PausePanel.SetActive(true);
        // From() makes the alert slide in from y 1313 to its current position.
        PauseAlert.GetComponent<RectTransform>().DOAnchorPosY(1313, 0.3f).From();
    }

    public void ContioneButtonOnClicked()
    {
        MainViewModel.CreateInstance().IsPause = false;
        // The clock runs again at once; the panel stays visible until the slide-out to y -1313
        // finishes.
        PauseAlert.GetComponent<RectTransform>().DOAnchorPosY(-1313, 0.3f).OnComplete(PauseEndOnComplete);
    }

    void PauseEndOnComplete()
    {
        PausePanel.SetActive(false);
        // Puts the alert back at y -100 so the next ShowPause slides in to that spot.
        PauseAlert.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
    }

    public void ShowGameOverUi()
    {
        HideAlert();
        GameOverPanel.SetActive(true);
        GameOverBestScoreText.GetComponent<Text>().text = MainViewModel.CreateInstance().TimeModeBestScore.ToString();
        GameOverCurrScoreText.GetComponent<Text>().text = MainViewModel.CreateInstance().TimeScore.ToString();
    }

    public void HideAllUi()
    {
        GameOverPanel.SetActive(false);
        ContinuePanel.SetActive(false);
        PausePanel.SetActive(false);
    }

    public IEnumerator HideResult()
    {
        // The panels hide 0.2 seconds late, while ResultGame runs at once.
        yield return new WaitForSeconds(0.2f);
        HideAllUi();
    }

    public void ResultGameClicked()
    {
        MainViewModel.CreateInstance().IsPause = false;
        StartCoroutine(HideResult());
        AdManage.CreateInstance().ShowInAD();
        gameMainScript.ResultGame();
    }

    public void HomeGameClicked()
    {
        MainViewModel.CreateInstance().IsPause = false;
        AdManage.CreateInstance().ShowInAD();
        AdManage.CreateInstance().HideAllBar();
        SceneManager.LoadScene(0);
    }
}
