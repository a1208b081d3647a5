/*
 * Drives the in-level UI: pausing, restarting, game-over screens, the rate-us prompt chain and
 * level unlocking. GameOverUI starts a screen fade and waits for it to finish. It then updates the
 * PlayerPrefs counters that decide when an ad and the rating prompt appear, fades out, and shows
 * the win or lose dialog. Progress lives in the PlayerPrefs keys CurrentLevel and UnlockLevels,
 * shared with the rest of the game. Pausing works through Time.timeScale, so every scene-changing
 * button sets it back to 1 first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using WelbeVel.Rateme;
using WelbeVel.Common;

public class UIManager1 : MonoBehaviour {
    public Transform LoadingDailog;
    public Transform pauseDailog;
    public Transform gameLoseDailog;
    public Transform gameWinDailog;
    public GameObject skipDailog;
    public GameObject helpDailog;
    public GameObject[] rateUs;
    public Button nextButton;
    public GameObject skipBtn;
	public AudioClip gameWin;
	public AudioClip gameLose;
	public AudioSource[] stopAudios;
    public GameObject skipIntroBtn;

    [HideInInspector]
    public AsyncOperation asyncLevelLoad;
    AudioSource myAudio;
    /// <summary>
    /// Guards DeActiveLoading so the loading dialog is hidden at most once per instance.
    /// </summary>
    bool callOnce = true;

	void Awake () {
	}

    void Start()
    {
        myAudio = GetComponent<AudioSource>();
    }

    void DeActiveLoading()
    {
        if(callOnce)
        {
            callOnce = false;
            LoadingDailog.gameObject.SetActive(false);
        }
    }

	void Update () {
        try
        {
            if (asyncLevelLoad != null)
            {
            }
        }
        catch (System.NullReferenceException) {
            Debug.Log("Async not loaded!");
        }
	}

	void PlayButtonSound() {
	}

    IEnumerator ScreenFade(string status)
    {
        // Expects a ScreenFader in the scene; the coroutine polls FadingInDone once per frame
        // before continuing.
        ScreenFader Sf = GameObject.FindObjectOfType<ScreenFader>();
        Sf.StartFadeIn();
        while (Sf.FadingInDone == false)
        {
            yield return null;
        }
        // ShowAdsNum is incremented, compared with 1 and reset to 0, so it goes 0 to 1 to 0 and an
        // ad is requested on every game over.
        PlayerPrefs.SetInt("ShowAdsNum", PlayerPrefs.GetInt("ShowAdsNum") + 1);
        if (PlayerPrefs.GetInt("ShowAdsNum") >= 1)
        {
            PlayerPrefs.SetInt("ShowAdsNum", 0);
            Sf.ShowAdvertisement();
        }

        // ShowRate counts game overs: on the third call it reaches 3, resets to 0, and the rating
        // prompt shows if its handler exists.
        PlayerPrefs.SetInt("ShowRate", PlayerPrefs.GetInt("ShowRate") + 1);
        if (PlayerPrefs.GetInt("ShowRate") >= 3)
        {
            PlayerPrefs.SetInt("ShowRate", 0);
            if (RatemeHandler.Instance != null)
            {
                RatemeHandler.Instance.SecureShowNow();
            }

        }

        yield return new WaitForSeconds(1.0f);
        Sf.StartFadeOut();

        // The result dialog opens only after fade-out starts, one second after the ad and rating
        // checks.
        StartCoroutine(GameOverUI_IE(status));
    }
    public void GameOverUI(string status)
    {
        StartCoroutine(ScreenFade(status));
        
    }


    IEnumerator GameOverUI_IE(string status)
    {
        yield return null;
		if (status == "win") {
			gameWinDailog.gameObject.SetActive (true);
			ShowRateUs();
			UnlockNextLevel();

			foreach (AudioSource a in stopAudios) {
				a.enabled = false;
			}
			// Analytics logging is skipped when running inside the Windows or macOS editor.
			if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
				GoogleAnalyticsV4.instance.LogScreen ("Win Level:" + PlayerPrefs.GetInt ("CurrentLevel"));
			}
		} else {
			gameLoseDailog.gameObject.SetActive (true);
			if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
				GoogleAnalyticsV4.instance.LogScreen ("Lose Level:" + PlayerPrefs.GetInt ("CurrentLevel"));
			}
		}
    }

    public void ShowMoreGames()
    {
        MoreGamesManager.Instance.Show();
    }

    public void UnlockNextLevel()
    {
        // Levels run to 25. Below that, the next level unlocks only when the player just beat the
        // highest unlocked one: UnlockLevels 5 with CurrentLevel 5 becomes 6, while replaying
        // level 3 changes nothing. At 25 or above, the Next button is hidden.
        if (PlayerPrefs.GetInt("CurrentLevel") < 25)
        {
			if (PlayerPrefs.GetInt("UnlockLevels") == PlayerPrefs.GetInt("CurrentLevel"))
			{
				PlayerPrefs.SetInt("UnlockLevels", PlayerPrefs.GetInt("UnlockLevels") + 1);

			}
        }
        else
        {
            nextButton.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Stops the intro and the initial animation via GameManager, then requests an ad unless ads
    /// are off.
    /// </summary>
    public void SkipIntro()
    {
        GameManager.instance.StopIntro();
        GameManager.instance.StopInitialAnime();
        callAd();
    }

    private void ShowRateUs()
    {
        // Offers the first rating panel after wins on levels 1, 4, 7 and 10, unless RateGame has
        // set RateUs to 1.
        if (PlayerPrefs.GetInt("RateUs") == 0)
        {
            int level = PlayerPrefs.GetInt("CurrentLevel");
            if (level == 1 || level == 4 || level == 7 || level == 10)
            {
                rateUs[0].SetActive(true);
            }
        }
    }

    /// <summary>
    /// rateUs is a three-panel chain, so indices 0 to 2 must be assigned in the inspector.
    /// </summary>
    public void OpenRateUs2()
    {
        rateUs[0].SetActive(false);
        rateUs[1].SetActive(true);
    }

    public void OpenRateUs3()
    {
        rateUs[0].SetActive(false);
        rateUs[1].SetActive(false);
        rateUs[2].SetActive(true);
    }

    public void CloseRateUs3()
    {
        rateUs[2].SetActive(false);
    }

    public void RateGame()
    {
        rateUs[1].SetActive(false);
        rateUs[2].SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.webhero");
        // Marks the game as rated and saves at once, so ShowRateUs no longer opens the panel.
        PlayerPrefs.SetInt("RateUs", 1);
        PlayerPrefs.Save();
    }



    public void PauseGame()
	{
		PlayButtonSound ();
		// A time scale of 0 freezes scaled time and physics; the listed audio sources are disabled
		// separately, since timeScale does not stop audio.
		Time.timeScale = 0;
		foreach (AudioSource a in stopAudios) {
			a.enabled = false;
		}
        pauseDailog.gameObject.SetActive(true);
    }


    public void ResumeGame()
	{
		PlayButtonSound ();
		Time.timeScale = 1;
		foreach (AudioSource a in stopAudios) {
			a.enabled = true;
		}
        pauseDailog.gameObject.SetActive(false);
    }

    public void RestartGame()
	{
		PlayButtonSound ();
        Time.timeScale = 1;
		// Reloads the active scene by name; timeScale is restored first so the reloaded scene is
		// not frozen.
		Scene scene = SceneManager.GetActiveScene();
		SceneManager.LoadScene(scene.name);
    }

    public void MainMenu()
    {
		PlayButtonSound ();
		Time.timeScale = 1;
		Scene scene = SceneManager.GetActiveScene();
		SceneManager.LoadScene(scene.name);

    }

    public void NextLevel()
    {
		PlayButtonSound ();
		Time.timeScale = 1;

		Scene scene = SceneManager.GetActiveScene();
		SceneManager.LoadScene(scene.name);
    }


    public void ShowRewardedVideo()
    {
        // When isAdsoff is 0, the skip reward is granted at once through SkipLevelAdsSuccess;
        // otherwise nothing happens.
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            SkipLevelAdsSuccess();
        }
        
    }

    public void NoVideoOK()
    {
        skipDailog.SetActive(false);
    }

    public void HelpOK()
    {
        helpDailog.SetActive(false);
    }

    public void SkipLevelAdsSuccess()
    {
        // Skipping works only from the highest unlocked level and only while it is at most 9. For
        // example, UnlockLevels and CurrentLevel both 4 become 5 and GamePlay loads
        // asynchronously, while UnlockLevels 10 is refused.
        if (PlayerPrefs.GetInt("UnlockLevels") == PlayerPrefs.GetInt("CurrentLevel") && PlayerPrefs.GetInt("UnlockLevels") <= 9)
        {
            PlayerPrefs.SetInt("UnlockLevels", PlayerPrefs.GetInt("UnlockLevels") + 1);
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
			PlayerPrefs.Save();
            StartCoroutine(Loading("GamePlay"));
        }
    }

    void callAd()
    {
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            AdsHandler.Instance.LoadAd();
        }
    }
    IEnumerator Loading(string LevelName)
    {
        // The operation is kept in asyncLevelLoad so Update and other code can reach it.
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;
    }
}
