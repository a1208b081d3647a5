/*
 * Runs a level inside the level-selection scene. StartLevel reads the chosen level's LevelStats,
 * places the player, starts the Timer and schedules the intro to end after eight seconds.
 * StopInitialAnime then hands control to the player and activates the first objective. Pickups,
 * rings and throw triggers call updateObjective through the static instance, advancing one
 * objective at a time until a win is reported. Losses come from the Timer or the character's
 * death, and GameOver lets only the first result reach the UI.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public Transform player;
	public Transform levels;
	public Camera mainCam;
	public GameObject controlles;
	public Text levelInstruction;
	public GameObject helpDailog;
	public GameObject LevelSelection;
	public bool GameStarted = false;


	[HideInInspector]
	public bool gameOver = false;

	[HideInInspector]
	public float levelTime;

	/// <summary>
	/// Starts at -1 so the first updateObjective call lands on index 0.
	/// </summary>
	[HideInInspector]
	public int currentObjective=-1;

	[HideInInspector]
	public ArrowLookAt arrow;

	[HideInInspector]
	public GameObject[] objectives;


	[HideInInspector]
	public Timer TimerRef;

	/// <summary>
	/// Set in Awake. The other scripts reach the manager only through this field, so it must be set
	/// before any of them calls it.
	/// </summary>
	public static GameManager instance;

	public GameObject ArrowHolder;

	UIManager1 UIRef;
	AudioSource myAudio;


	/// <summary>
	/// Guards GameOver so a win and a loss cannot both be shown; whichever arrives first is kept.
	/// </summary>
	bool callOnce = true;

	int currentLevel;

	LevelStats levelStats;
	Coroutine typerRef;

	GameObject animatonObject;


	void Awake()
	{
		instance = this;

		// Timer, UIManager1 and AudioSource must sit on the same GameObject as this component.
		TimerRef = GetComponent<Timer> ();
		UIRef = GetComponent<UIManager1> ();
		myAudio = GetComponent<AudioSource> ();

		LevelSelection.SetActive (true);

		controlles.SetActive (false);
		ArrowHolder.SetActive (false);
	}

	public void StartLevel()
	{
		// LevelSelection.SelectLevel stores CurrentLevel 1-based, while the children of levels are
		// 0-based, so choosing level 3 activates child 2.
		currentLevel = PlayerPrefs.GetInt ("CurrentLevel")-1;
		levels.GetChild (currentLevel).gameObject.SetActive (true);
		levelStats = levels.GetChild (currentLevel).GetComponent<LevelStats> ();

		objectives = levelStats.levelObjectives;
		levelTime = levelStats.levelTime;
		levelInstruction.text = levelStats.levelInstruction;
		animatonObject = levelStats.initialAnimation;

		player.position = levelStats.playerPos.position;
		player.rotation = levelStats.playerPos.rotation;

		arrow=player.GetChild(0).GetComponent<ArrowLookAt>();

		// The intro ends by itself after eight seconds unless StopIntro cancels this pending call
		// first.
		Invoke ("StopInitialAnime", 8);

		TimerRef.StartTimer (levelTime);

		ArrowHolder.SetActive (true);

		GameStarted = true;
	}

	public void StopIntro()
	{
		// Only removes the scheduled call; the intro cleanup then runs only if StopInitialAnime is
		// called directly.
		CancelInvoke ("StopInitialAnime");
	}

	public void StopInitialAnime()
	{
		UIRef.skipIntroBtn.SetActive (false);

		animatonObject.SetActive (false);
		levelInstruction.gameObject.SetActive (false);

		mainCam.enabled = true;
		controlles.SetActive (true);

		// First advance of the objective chain: currentObjective moves from -1 to 0.
		updateObjective ();

		// 0 here is the first level, since currentLevel is already shifted down by one.
		if (currentLevel == 0) {
			helpDailog.SetActive (true);
		}

		// Google Analytics Event Logging
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
			// Screen logging is skipped when running in the Windows or macOS editor.
			GoogleAnalyticsV4.instance.LogScreen ("Start Level:"  +  PlayerPrefs.GetInt ("CurrentLevel"));
		}
	}

	void Start()
	{
		
	}

	public void PlayAudioClip(AudioClip clip)
	{
		myAudio.PlayOneShot (clip);
	}

	public void updateObjective()
	{
		// With three objectives, successive calls select indices 0, 1 and 2. The fourth call
		// reaches 3, which stops the timer, hides the arrow and reports the win three seconds
		// later.
		currentObjective++;
		if (currentObjective >= objectives.Length) 
		{
			TimerRef.stop = true;
			Invoke ("WinDelay", 3);
			arrow.gameObject.SetActive (false);
			return;
		}
		objectives[currentObjective].SetActive (true);
		arrow.target = objectives [currentObjective].transform;
	}

	public void updateSubObjective()
	{
		// Each call restarts the four-second wait, so checkAfterWait runs only after calls stop
		// for four seconds.
		CancelInvoke ("checkAfterWait");

		Invoke ("checkAfterWait", 4);
	}

	void checkAfterWait()
	{
		// The objective advances only when its GameObject has no child transforms left.
		if (objectives [currentObjective].transform.childCount<=0) {
			updateObjective ();
		}
	}

	void WinDelay()
	{
		GameOver ("win");
	}

	public void CallDelayedGameOver()
	{
		arrow.gameObject.SetActive (false);
		// The arrow hides at once, but the loss is reported four seconds later.
		Invoke ("CallGameOver",4);
	}

	void CallGameOver()
	{
		gameOver = true;
		GameOver ("lose");
	}

	public void GameOver(string status)
	{
	if (callOnce) {
			callOnce = false;

			GameStarted = false;

			UIRef.GameOverUI (status);
		}
	}
}
