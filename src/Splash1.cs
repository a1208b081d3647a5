/*
 * On startup it sets 1280x720 fullscreen and quality level 0, and disables screen sleep.
 */
using UnityEngine;

public class Splash1 : MonoBehaviour {

	void Awake () {
		Screen.SetResolution (1280,720, true);
		QualitySettings.SetQualityLevel (0, true);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
