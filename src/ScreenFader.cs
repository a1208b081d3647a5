/*
 * Fades a full-screen Image's alpha per frame, raising it toward opaque for fade-in and lowering
 * it toward zero for fade-out. Start* methods set flags and enable the component, and Update
 * disables it again when the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour 
{
	public float FadeSpeed = 0.1f;

	public bool StartWithFadeOut = true;
	public bool ShowAds = true;

	public Image Fader;

	public bool FadingIn;
	public bool FadingOut;
	public bool StartFadedIn;


	public bool FadingInDone;
	public bool FadingOutDone;

	Color FC;

	void Start () 
	{
		// Stays disabled so Update only runs after a Start* call.
		enabled = false;

		FC = Fader.color;
		FC.a = 0;

		if (StartWithFadeOut)
		{
			// Starting just below opaque lets the fade-out run from a covered screen.
			FC.a = 0.99f;
			Fader.color = FC;
			StartFadeOut();
		}

		if (StartFadedIn)
		{
			FC.a = 0.99f;
			Fader.color = FC;
		}

		// With neither flag set, alpha ends at zero.
		Fader.color = FC;

	}

	public void StartFadeIn()
	{
		FadingIn = true;
		FadingOut = false;


		FadingInDone = false;
		FadingOutDone = false;

		Fader.enabled = true;

		enabled = true;
	}

	public void StartFadeOut()
	{
		FadingIn = false;
		FadingOut = true;

		FadingInDone = false;
		FadingOutDone = false;

		
		Fader.enabled = true;

		enabled = true;
	}

	public void SetAlphaZero()
	{
		FC = Fader.color;
		
		FC.a = 0.0f; 
		
		Fader.color = FC;

		//Stop all fading
		FadingOutDone = true;
		FadingIn = false;
		FadingOut = false;
		Fader.enabled = false;
		enabled = false;
	}


	void Update () 
	{
		FC = Fader.color;

		if (FadingIn)
		{
			// Steps are per frame: with FadeSpeed 0.1, fading in takes about 20 frames, while
			// fading out from 0.99 takes about 5.
			FC.a += FadeSpeed/2f; 
		}
		
		if (FadingOut)
		{
			FC.a -= FadeSpeed * 2f; 
		}

		Fader.color = FC;

		//Done fading
		if (FC.a <= 0)
		{
			if (FadingOut)
			{
				FadingOutDone = true;
				FadingIn = false;
				FadingOut = false;
				Fader.enabled = false;
				enabled = false;
			}
		}


		//Done fading
		if (FC.a >= 1)
		{

			// The Image stays enabled after fade-in, so the screen remains covered.
			if (FadingIn)
			{
				FadingInDone = true;
				FadingIn = false;
				FadingOut = false;
				enabled = false;
			}
		}

	}


	/// <summary>
	/// Loads an ad and logs an analytics event only when an AdsHandler instance exists.
	/// </summary>
	public void ShowAdvertisement()
	{
		if (AdsHandler.Instance != null)
		{
			AdsHandler.Instance.LoadAd();
			
			if (GoogleAnalyticsV4.instance != null)
			{
				GoogleAnalyticsV4.instance.LogEvent("Ads", "Interstitial", "Called", 1);
			}		
		}
	}

}
