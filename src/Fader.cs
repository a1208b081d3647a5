using UnityEngine;

/// <summary>
/// The screen fader that gameplay scripts reach through Instance, fading over a given number of seconds.
/// </summary>
public class Fader : ScreenFader {

	public static Fader Instance;

	void Awake () {
		Instance = this;
	}

	// ScreenFader steps once a frame: fading in adds FadeSpeed/2 and fading out takes FadeSpeed*2.
	public void FadeIn (float seconds) {
		FadeSpeed = 2f * Time.deltaTime / seconds;
		StartFadeIn ();
	}

	public void FadeOut (float seconds) {
		FadeSpeed = Time.deltaTime / (2f * seconds);
		StartFadeOut ();
	}
}
