/*
 * Drives the level-selection menu. It unlocks level buttons from the saved UnlockLevels count and
 * pages between menu panels. When a level is chosen, it stores the number in PlayerPrefs and
 * starts that level through the GameManager in the same scene. The loading dialog hides after five
 * seconds, and on device an ad is requested once unless ads were turned off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class LevelSelection : MonoBehaviour {

	AudioSource myAudio;

	public Transform[] levels;

	public GameObject[] pannels;

	public Transform LoadingDailog;
	public Slider loadingBar;
	public GameObject comingSoonDailog;

	string levelName;

	int unlockLevels ;

	[HideInInspector]
	public AsyncOperation asyncLevelLoad;

	int currentPannel=0;

	bool calladsOnce = true;
	bool callOnce = true;

	void Start()
	{
		currentPannel = 0;

		// GetInt returns 0 for a missing key, so a first launch starts with one unlocked level.
		if (PlayerPrefs.GetInt ("UnlockLevels") == 0) {
			PlayerPrefs.SetInt ("UnlockLevels", 1);
		}

		unlockLevels = PlayerPrefs.GetInt ("UnlockLevels");

		// Buttons at indices 0 to unlockLevels-1 become clickable; the rest keep their scene
		// setting.
		for(int i=0;i<unlockLevels;i++) 
		{
			levels[i].GetComponent<Button>().interactable=true;
		}

		myAudio = GetComponent<AudioSource> ();
		Invoke ("DeActiveLoading", 5);


		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
			callAd ();
			// Google Analytics page event logging
			GoogleAnalyticsV4.instance.LogScreen("LevelSelection");
		}
	}

	bool loadOnce = true;
	void DeActiveLoading()
	{
		if(callOnce)
		{
			callOnce = false;
			LoadingDailog.gameObject.SetActive (false);
		}
	}

	void callAd()
	{
		if (calladsOnce == true) {
			calladsOnce = false;
			// PurchasingScript sets isAdsoff to 1 after either pack is bought.
			if (PlayerPrefs.GetInt ("isAdsoff") == 0) {
				AdsHandler.Instance.LoadAd ();
			}
		}
	}

	public void LeftButton()
	{
		if (currentPannel > 0) {
			pannels [currentPannel].SetActive (false);
			currentPannel--;
			pannels [currentPannel].SetActive (true);
		}
	}

	public void RightButton()
	{
		// With the bound 2, only panels 0, 1 and 2 are reachable.
		if (currentPannel < 2) {
			pannels [currentPannel].SetActive (false);
			currentPannel++;
			pannels [currentPannel].SetActive (true);
		}
	}

	void PlayButtonSound()
	{
	}

	IEnumerator Loading(string LevelName)
	{
		asyncLevelLoad=Application.LoadLevelAsync (LevelName);
		yield return asyncLevelLoad;
	}

	// LeveSelection Buttons

	public void FreeRoam()
	{
		PlayButtonSound ();
		comingSoonDailog.SetActive (true);
	}

	public void CommingSoonOK()
	{
		comingSoonDailog.SetActive (false);
	}

	public void SelectLevel(int levelNumb)
	{
		PlayButtonSound ();

		// Repeat taps are ignored, so StartLevel runs at most once per scene load.
		if (loadOnce) {
			loadOnce = false;
			PlayerPrefs.SetInt ("CurrentLevel", levelNumb);
			FindObjectOfType<GameManager> ().StartLevel ();
		}
	}

	public void BackButton()
	{
		PlayButtonSound ();

		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading("Main"));
	}
}
