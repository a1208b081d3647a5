/*
 * Main menu scene. It logs the screen when not in the editor, keeps the display awake, and on Play
 * loads the level-selection scene asynchronously behind a loading dialog. Two buttons open store
 * pages in the browser.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public Transform LoadingDailog;
	public Slider loadingSlider;

	[HideInInspector]
	public AsyncOperation asyncLevelLoad;

	void Start()
	{
		// Google Analytics page event logging
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
			GoogleAnalyticsV4.instance.LogScreen("MainMenu");
		}

		// Prevents the screen from dimming while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void PlayButton()
	{
		// The dialog is shown first so it covers the screen until the async load finishes.
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading("LevelSelection"));
	}

	public void MoreGamesButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
	}

	public void RateUsButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.spiderboystory");
	}

	IEnumerator Loading(string LevelName)
	{
		asyncLevelLoad=Application.LoadLevelAsync (LevelName);
		yield return asyncLevelLoad;
	}
}
