/*
 * Drives the step mode's overlays (first-run help, pause, continue offer and game over) by
 * toggling panels and the shared MainViewModel IsPause flag, which input scripts check to ignore
 * touches. Start shows the help only the first time, using a persisted flag. The Escape key and
 * the on-screen back button share one handler that picks an action from whichever panel is active.
 * The pause alert slides in from y 1313 to its rest y of -100. It slides out to -1313, and is then
 * reset so the next pause starts from the same place.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class StapUiScript : MonoBehaviour {
    public GameObject ContinuePanel;
    public GameObject ContinueAlert;
    public GameObject PausePanel;
    public GameObject GameOverPanel;

    public GameObject GameOverCurrScoreText;

    public GameObject GameOverBestScoreText;

    private StapFiveMain gameMainScript;

    public GameObject PauseAlert;
    public GameObject HelpPanel;
    // Use this for initialization
    void Start () {
        gameMainScript = GetComponent<StapFiveMain>();


        // On first run the flag is set and saved before the help appears, so the help is not shown
        // again even if the game quits now. Play stays paused until HideHelp.
        if (MainViewModel.CreateInstance().IsShowSpetHelp == false)
        {
            MainViewModel.CreateInstance().IsShowSpetHelp = true;
            StateStorage.SaveIsShowStepHelp();

            MainViewModel.CreateInstance().IsPause = true;
            HelpPanel.SetActive(true);
        }
        else
        {
            MainViewModel.CreateInstance().IsPause = false;
            HelpPanel.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonOnClick();
        }
    }

    public void BackButtonOnClick()
    {
        // The pause panel is checked before game over, so Escape while paused resumes play instead
        // of leaving the scene.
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

    public void HideHelp()
    {
        MainViewModel.CreateInstance().IsPause = false;
        HelpPanel.SetActive(false);
    }

    public void HideAlert()
    {
        ContinuePanel.SetActive(false);
    }

    public void ContinueYesOnClicked()
    {
        HideAlert();
        // This hides only the offer. Resuming after the rewarded ad is left to the ad manager.
        AdManage.CreateInstance().ShowRewaredAD();
        
    }

    public void ContinueNoOnClicked()
    {

        HideAlert();
        gameMainScript.ShowGameOverUi();
    }

    public void ShowPause()
    {
        MainViewModel.CreateInstance().IsPause = true;
        PausePanel.SetActive(true);
        // From() tweens from y 1313 to the alert's current y, which PauseEndOnComplete restores to
        // -100.
        PauseAlert.GetComponent<RectTransform>().DOAnchorPosY(1313, 0.3f).From();
    }

    public void ContioneButtonOnClicked()
    {
        MainViewModel.CreateInstance().IsPause = HelpPanel.activeInHierarchy;
        // The pause flag clears at once, unless the first-run help panel is still shown; the
        // panel stays visible until the slide-out to y -1313 finishes.
        PauseAlert.GetComponent<RectTransform>().DOAnchorPosY(-1313, 0.3f).OnComplete(PauseEndOnComplete);
        
    }

    void PauseEndOnComplete()
    {
        PausePanel.SetActive(false);
        // Without this reset the alert would stay at -1313, and the next From() tween would end
        // off screen.
        PauseAlert.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-100);

    }

    public void ShowGameOverUi()
    {
        HideAlert();
        GameOverPanel.SetActive(true);
        // Both texts are read from the view model when the panel opens, so scores that change
        // later are not shown.
        GameOverBestScoreText.GetComponent<Text>().text = MainViewModel.CreateInstance().StapBestScore.ToString();
        GameOverCurrScoreText.GetComponent<Text>().text = MainViewModel.CreateInstance().StapCurrScore.ToString();
    }

    public void HideAllUi()
    {
        GameOverPanel.SetActive(false);
        ContinuePanel.SetActive(false);
        PausePanel.SetActive(false);
    }

    public IEnumerator HideResult()
    {
        // The panels stay visible for 0.2 s after a restart, while ResultGame runs at once.
        yield return new WaitForSeconds(0.2f);
        GameOverPanel.SetActive(false);
        ContinuePanel.SetActive(false);
        PausePanel.SetActive(false);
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
        // Home is scene index 0 in the build list.
        SceneManager.LoadScene(0);
    }

    public void ShareFriend()
    {
        string imgPath = Application.persistentDataPath + "/screen.png";

        if (System.IO.File.Exists(imgPath))
        {
            // The old capture is deleted first, so an earlier screenshot file is not left in
            // place.
            System.IO.File.Delete(imgPath);
        }
        Application.CaptureScreenshot("screen.png");

        string shareMessage = "my score in #Two or More! (Stap Mode): " + MainViewModel.CreateInstance().StapBestScore +
                              ",Can you beat that?\n https://share-link.example/game";
        AndroidKit.ShareText(shareMessage);
    }
}
