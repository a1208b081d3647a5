/*
 * Checks the splash, main menu and level selection scenes, plus shared pieces: screen fading, the
 * house ad banner, the purchase script on the billing stub, and play-scene effects. Each test
 * loads a scene, clicks buttons or calls members, advances simulated time, and checks the active
 * scene, objects found by name, PlayerPrefs and printed console lines. Purchases made through the
 * stub always fail, so the paid branches are reached by calling ProcessPurchase directly with
 * hand-built products.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashSetsUpTheScreenThenFadesThroughToTheMainMenu()
	{
		// Build index 0 is the splash scene. It sets screen size, quality and sleep timeout,
		// switches to FadeToMenu between 5.9 s and 6.1 s, and reaches Main about four seconds
		// later.
		SceneManager.LoadScene(0);
		Wait(5.9f);
		Assert.Contains("[screen] 1280x720 full screen", Output);
		Assert.Contains("[screen] quality 0", Output);
		Assert.Contains("[screen] sleep timeout -1", Output);
		Assert.Equal("Splash", Engine.ActiveScene);
		Wait(0.2f);
		Assert.Equal("FadeToMenu", Engine.ActiveScene);
		Wait(3);
		Assert.True(Find("ScreenFader").GetComponent<ScreenFader>().FadingIn);
		Wait(1);
		Assert.Equal("Main", Engine.ActiveScene);
	}

	[Fact]
	public void MainMenuLogsItsScreenOpensStorePagesAndPlayLoadsLevelSelection()
	{
		Load("Main");
		Assert.Contains("[analytics] screen MainMenu", Output);
		Program.Click("MainMenu", "MoreGamesButton");
		Program.Click("MainMenu", "RateUsButton");
		Assert.Contains("[url] open https://play.google.com/store/apps/developer?id=JalbeRex", Output);
		Assert.Contains("[url] open https://play.google.com/store/apps/details?id=com.example.spiderboystory", Output);
		// Play shows the loading dialog at once; the scene change follows one frame later.
		Program.Click("MainMenu", "PlayButton");
		Assert.NotNull(Find("LoadingDialog"));
		Wait(Program.Frame);
		Assert.Equal("LevelSelection", Engine.ActiveScene);
	}

	[Fact]
	public void LevelSelectionOpensUnlockedLevelsShowsAnAdPagesWithinBoundsAndGoesBack()
	{
		PlayerPrefs.SetInt("UnlockLevels", 2);
		Load("LevelSelection");
		Assert.True(Find("Level2").GetComponent<Button>().interactable);
		Assert.False(Find("Level3").GetComponent<Button>().interactable);
		Assert.Contains("[ads] interstitial shown", Output);
		Assert.Contains("[analytics] screen LevelSelection", Output);
		// The loading dialog hides between 4.9 s and 5.1 s after the scene loads.
		Wait(4.9f);
		Assert.NotNull(Find("LoadingDialog"));
		Wait(0.2f);
		Assert.Null(Find("LoadingDialog"));

		// Paging stays within bounds: Left on the first panel stays on Panel1, and three Rights
		// stop at Panel3, the last one.
		Program.Click("LevelSelection", "LeftButton");
		Assert.NotNull(Find("Panel1"));
		for (int i = 0; i < 3; i++) {
			Program.Click("LevelSelection", "RightButton");
		}
		Assert.NotNull(Find("Panel3"));
		Assert.Null(Find("Panel2"));
		Program.Click("LevelSelection", "FreeRoam");
		Assert.NotNull(Find("ComingSoonDialog"));
		Program.Click("LevelSelection", "CommingSoonOK");
		Assert.Null(Find("ComingSoonDialog"));

		// Only the first selection takes effect: Stage1 is loaded and Stage2 is not.
		Program.Click("LevelSelection", "SelectLevel", 1);
		Program.Click("LevelSelection", "SelectLevel", 2);
		Assert.NotNull(Find("Stage1"));
		Assert.Null(Find("Stage2"));
		Program.Click("LevelSelection", "BackButton");
		Assert.NotNull(Find("LoadingDialog"));
		Wait(Program.Frame);
		Assert.Equal("Main", Engine.ActiveScene);
	}

	[Fact]
	public void LevelButtonsNumberFromNameLockAboveUnlockedAndStartOpenLevels()
	{
		PlayerPrefs.SetInt("UnlockLevels", 3);
		Load("LevelSelection");
		// Labels use two digits, so level 3 reads 03 and level 10 reads 10. Lock icons appear only
		// above UnlockLevels.
		Assert.Equal("03", Find("Label3").GetComponent<Text>().text);
		Assert.Null(Find("Lock3"));
		Assert.NotNull(Find("Lock4"));

		// Pressing a locked level's button does nothing: CurrentLevel stays 0 and the selection
		// stays open.
		Find("Level4").GetComponent<FENVETEC_LevelSelectionButton>().LevelButtonPressed();
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.NotNull(Find("LevelSelection"));

		Program.Click("LevelSelection", "RightButton");
		Assert.Equal("10", Find("Label10").GetComponent<Text>().text);
		Program.Click("LevelSelection", "LeftButton");
		Program.Click("Level2", "LevelButtonPressed");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Null(Find("LevelSelection"));
		Assert.NotNull(Find("Stage2"));
	}

	[Fact]
	public void ScreenFaderFadesOutAtStartAndInOnRequest()
	{
		Load("LevelSelection");
		ScreenFader fader = Find("ScreenFader").GetComponent<ScreenFader>();
		// The starting fade-out is done by 0.25 s and turns the fader image off. A fade-in is
		// unfinished at 0.5 s but done by 0.75 s, with alpha at least 1 and the image on.
		Wait(0.25f);
		Assert.True(fader.FadingOutDone);
		Assert.False(fader.Fader.enabled);

		fader.StartFadeIn();
		Wait(0.5f);
		Assert.False(fader.FadingInDone);
		Wait(0.25f);
		Assert.True(fader.FadingInDone);
		Assert.True(fader.Fader.color.a >= 1);
		Assert.True(fader.Fader.enabled);
	}

	[Fact]
	public void SetAlphaZeroStopsAFadeAtOnceAndShowAdvertisementShowsAndLogsAnAd()
	{
		Load("LevelSelection");
		ScreenFader fader = Find("ScreenFader").GetComponent<ScreenFader>();
		fader.StartFadeIn();
		Wait(0.25f);
		// SetAlphaZero in the middle of a fade clears the alpha, stops the fade-in and disables
		// the image.
		fader.SetAlphaZero();
		Wait(0.5f);
		Assert.Equal(0, fader.Fader.color.a);
		Assert.False(fader.FadingIn);
		Assert.False(fader.Fader.enabled);

		fader.ShowAdvertisement();
		Assert.Contains("[ads] interstitial shown", Output);
		Assert.Contains("[analytics] event Ads Interstitial Called 1", Output);
	}

	[Fact]
	public void PurchasesInitialiseWithFiveProductsAnswerUnpaidAndRestoreIsNotSupported()
	{
		Load("Main");
		PurchasingScript store = Find("Store").GetComponent<PurchasingScript>();
		// The five buy methods map to the five product ids listed below. Each fails through the
		// stub and leaves PlayerPrefs unchanged.
		store.BuyConsumable();
		store.BuyNonConsumable();
		store.BuySubscription();
		store.BuyMyProduct1();
		store.BuyMyProduct2();
		foreach (string id in new[] { "consumable", "nonconsumable", "subscription", "noads_pack", "unlockall_pack" }) {
			Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + id + "'", Output);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("isAdsoff"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevels"));
		store.RestorePurchases();
		// Restore reports that it is unsupported, naming Android as the current platform.
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Output);
	}

	/// <summary>
	/// Builds a product with only its id set, which is all ProcessPurchase needs here.
	/// </summary>
	static Product Pack(string id)
	{
		return new Product { definition = new ProductDefinition { id = id } };
	}

	[Fact]
	public void ProcessedNoAdsPackTurnsAdsOffAndUnlockAllAlsoOpensEveryLevel()
	{
		Load("Main");
		PurchasingScript store = Find("Store").GetComponent<PurchasingScript>();
		// noads_pack sets isAdsoff to 1 and leaves levels locked; unlockall_pack then sets
		// UnlockLevels to 25.
		store.ProcessPurchase(new PurchaseEventArgs(Pack("noads_pack")));
		Assert.Equal(1, PlayerPrefs.GetInt("isAdsoff"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevels"));
		store.ProcessPurchase(new PurchaseEventArgs(Pack("unlockall_pack")));
		Assert.Equal(25, PlayerPrefs.GetInt("UnlockLevels"));

		Load("LevelSelection");
		// With ads off, the reloaded level selection prints no ad line.
		Assert.True(Find("Level9").GetComponent<Button>().interactable);
		Assert.DoesNotContain("[ads]", Output);
	}

	[Fact]
	public void PlaySceneEffectsHideArrowTurnTextureScrollAndWebPushed()
	{
		Play(1);
		Transform arrow = Find("Arrow").transform;
		Wait(Program.Frame);
		// One frame after the level starts, the arrow faces yaw 270, the road texture has scrolled
		// in y, and the web has the player set and a positive z speed.
		Assert.Equal(270, arrow.eulerAngles.y, 2);
		Assert.True(Find("Road").GetComponent<Renderer>().material.mainTextureOffset.y > 0);
		WebScript web = Find("Web").GetComponent<WebScript>();
		Assert.Same(Find("SpiderMan"), web.player);
		Assert.True(web.GetComponent<Rigidbody>().velocity.z > 0);
		web.Destroy();
		Assert.Null(Find("Web"));

		GameObject hint = Find("SwipeHint");
		// The swipe hint hides itself within three seconds. Shown again, it hides between 2.9 s
		// and 3.1 s later.
		Wait(3);
		Assert.False(hint.activeSelf);
		hint.SetActive(true);
		Wait(2.9f);
		Assert.True(hint.activeSelf);
		Wait(0.2f);
		Assert.False(hint.activeSelf);
	}

	[Fact]
	public void HouseAdPulsesItsScaleAndOpensItsGame()
	{
		Load("Main");
		Transform banner = Find("HouseAd").transform;
		Wait(0.5f);
		float grown = banner.localScale.x;
		Wait(0.5f);
		// The banner grows above scale 1 in the first half second and shrinks again in the next.
		Assert.True(grown > 1 && banner.localScale.x < grown);
		Program.Click("HouseAd", "OnClicked");
		Assert.Contains("[url] open https://play.google.com/store/apps/details?id=com.example.housead", Output);
	}

	[Fact]
	public void IsSameOrSubclassOfTellsAComponentsType()
	{
		Load("LevelSelection");
		Component fader = Find("Fader").GetComponent<Fader>();
		// A Fader component is expected to count as a ScreenFader, and a null component gives
		// false instead of throwing.
		Assert.True(fader.IsSameOrSubclassOf<ScreenFader>());
		Assert.False(fader.IsSameOrSubclassOf<Button>());
		Assert.False(((Component)null).IsSameOrSubclassOf<ScreenFader>());
	}
}
