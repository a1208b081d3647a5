/*
 * Countdown shown as mm:ss. GameManager.StartLevel sets the starting time, and when it runs out a
 * loss is reported through GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public Text timerText;
	public float timeLeft = 300f;
	public bool stop = true;

	float minutes;
	float seconds;

	string minuteText;
	string secondsText;

	float totalTime;

	void Start () {
	}

	public void StartTimer(float from)
	{
		stop = false;
		timeLeft = from;
		totalTime = from;
	}

	void Update () {

		// Ticks only while the level runs and stop is clear, so the win path in updateObjective
		// freezes the display.
		if (stop || !GameManager.instance.GameStarted) {
			return;
		}


		timeLeft -= Time.deltaTime;

		// For example, timeLeft 125.4 gives minutes 2 and seconds 5, shown as "02:05". Once
		// timeLeft drops below zero, minutes becomes -1 and the loss branch runs.
		minutes = Mathf.Floor (timeLeft / 60);
		seconds = Mathf.Floor (timeLeft % 60);

		if (seconds > 59) {
			seconds = 59;
		}

		if (minutes < 0) {
			stop = true;
			minutes = 0;
			// Clamped so the final display reads 00:00.
			seconds = 0;
			GameManager.instance.gameOver = true;
			GameManager.instance.GameOver ("lose");
		}

		if (minutes < 10) {
			minuteText = "0" + minutes;
		} else {
			minuteText = minutes.ToString ();
		}
	
		if (seconds < 10) {
			secondsText = "0" + seconds;
		} else {
			secondsText = seconds.ToString ();
		}

		timerText.text = minuteText + ":" + secondsText;
	}
}
