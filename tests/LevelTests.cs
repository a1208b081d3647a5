/*
 * Drives the play scene end to end. Each test starts from the emptied engine and PlayerPrefs that
 * GameTest sets up, loads GamePlay, acts by clicking named buttons, touching named objects and
 * waiting simulated seconds, then checks objects found by name, GameManager.instance's fields,
 * PlayerPrefs and printed console lines. Play(level) goes through level selection and skips the
 * intro, so most tests begin with the level's first objective open. Timed behaviour is checked by
 * sampling just before and just after the expected moment. PlayerPrefs set before Play, such as
 * UnlockLevels, ShowRate or isAdsoff, steer how the scene reacts.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Reads GameManager.instance afresh on every use rather than caching it.
	/// </summary>
	static GameManager Game => GameManager.instance;

	[Fact]
	public void StartLevelPlacesPlayerRunsIntroAndOpensFirstObjective()
	{
		Load("GamePlay");
		// Pressing the level button directly instead of calling Play leaves the intro running, so
		// its length can be measured.
		Program.Click("Level1", "LevelButtonPressed");
		Assert.NotNull(Find("Intro"));
		Assert.Equal("Level 1: Fly through the rings", Find("Instruction").GetComponent<Text>().text);
		Assert.Equal(new Vector3(10, 0, 0), Game.player.position);
		Assert.False(Game.TimerRef.stop);
		// The intro lasts about eight seconds. At 7.9 s neither the controls nor the first ring
		// exist yet; by 8.1 s, after the next 0.2 s wait, the intro is gone and both are present.
		Wait(7.9f);
		Assert.Null(Find("Controls"));
		Assert.Null(Find("Ring1"));

		Wait(0.2f);
		Assert.Null(Find("Intro"));
		Assert.Null(Find("Instruction"));
		Assert.NotNull(Find("Controls"));
		Assert.NotNull(Find("HelpDialog"));
		Assert.True(Game.mainCam.enabled);
		Assert.Same(Find("Ring1").transform, Game.arrow.target);
		Assert.Contains("[analytics] screen Start Level:1", Output);
	}

	[Fact]
	public void SkipIntroEndsItAtOnceWithAnAdAndNoHelpPastLevelOne()
	{
		Play(2);
		Assert.Null(Find("Intro"));
		Assert.NotNull(Find("PickUp"));
		Assert.Null(Find("HelpDialog"));
		Assert.Contains("[ads] interstitial shown", Output);
		// Nine more seconds is longer than a full intro, so a second Start Level line would appear
		// here if the skipped intro still ended later. Exactly one match is required.
		Wait(9);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "Start Level"));
	}

	[Fact]
	public void LastObjectiveStopsTimerAndWinsThreeSecondsLater()
	{
		// The win is expected to show the rating prompt when ShowRate is 2, and to reset ShowRate
		// to 0.
		PlayerPrefs.SetInt("ShowRate", 2);
		Play(1);
		Program.Touch("Ring1");
		Program.Touch("Ring2");
		Program.Touch("Ring3");
		Assert.True(Game.TimerRef.stop);
		Assert.False(Game.arrow.gameObject.activeSelf);
		ScreenFader fader = Find("ScreenFader").GetComponent<ScreenFader>();
		// The fade-in starts about three seconds after the last ring: the fader is still idle at
		// 2.9 s and fading by 3.1 s.
		Wait(2.9f);
		Assert.False(fader.FadingIn);
		Wait(0.2f);
		Assert.True(fader.FadingIn);

		// By 5.1 s after the last ring the win dialog is up, and UnlockLevels has gone from 0 to
		// 2, one past the won level 1.
		Wait(2);
		Assert.NotNull(Find("WinDialog"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowRate"));
		Assert.Contains("[rateme] rating prompt shown", Output);
		Assert.Contains("[analytics] event Ads Interstitial Called 1", Output);
		Assert.Contains("[analytics] screen Win Level:1", Output);
		Assert.All(Game.GetComponent<UIManager1>().stopAudios, a => Assert.False(a.enabled));
	}

	[Fact]
	public void NextLevelUnlocksOnlyFromTheHighestOpenLevelAndNextHidesAtTwentyFive()
	{
		Load("GamePlay");
		UIManager1 ui = Game.GetComponent<UIManager1>();
		PlayerPrefs.SetInt("UnlockLevels", 3);
		PlayerPrefs.SetInt("CurrentLevel", 2);
		// With UnlockLevels 3 and CurrentLevel 2 the player is below the highest open level, so
		// nothing is unlocked and Next stays visible.
		ui.UnlockNextLevel();
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockLevels"));
		Assert.True(ui.nextButton.gameObject.activeSelf);

		PlayerPrefs.SetInt("UnlockLevels", 25);
		PlayerPrefs.SetInt("CurrentLevel", 25);
		// At level 25 with 25 unlocked the count stays at 25 and the Next button is hidden.
		ui.UnlockNextLevel();
		Assert.Equal(25, PlayerPrefs.GetInt("UnlockLevels"));
		Assert.False(ui.nextButton.gameObject.activeSelf);
	}

	[Fact]
	public void RingSoundsAndOpensTheNextObjectiveOnce()
	{
		Play(1);
		GameObject ring = Find("Ring1");
		Program.Touch("Ring1");
		Assert.Contains("[audio] GameManager plays ring", Output);
		Assert.False(ring.activeSelf);
		Assert.NotNull(Find("Ring2"));
		// A second touch of the same, now inactive, ring must not open another objective, so
		// currentObjective stays at 1.
		Engine.Touch(ring, Find("SpiderMan"));
		Assert.Equal(1, Game.currentObjective);
	}

	[Fact]
	public void PickUpMovesTheBoxToHandAndTheDropPointTakesItAway()
	{
		Play(2);
		Program.Touch("PickUp");
		// Picking up starts a fade-in. About two seconds later the box is in the hand and the
		// fader is fading out; one second after that the pick-up marker is gone and objective 1 is
		// open.
		Assert.True(Fader.Instance.FadingIn);
		Wait(2.1f);
		Assert.Null(Find("Box"));
		Assert.NotNull(Find("BoxInHand"));
		Assert.True(Fader.Instance.FadingOut);
		Wait(1);
		Assert.Null(Find("PickUp"));
		Assert.Equal(1, Game.currentObjective);

		Program.Touch("DropPoint");
		// The drop point takes a little over three seconds to remove the box in hand and open
		// objective 2.
		Wait(3.1f);
		Assert.Null(Find("BoxInHand"));
		Assert.Equal(2, Game.currentObjective);
	}

	[Fact]
	public void ThrowTurnsThePlayerTakesControlsAndThrowsTheCrate()
	{
		Play(3);
		Program.Touch("ThrowPoint");
		Wait(2.1f);
		// About two seconds after the throw point is touched, the player faces yaw 180 (to two
		// decimals) and the controls are hidden for the throw.
		Assert.Equal(180, Game.player.eulerAngles.y, 2);
		Assert.Null(Find("Controls"));
		Wait(2);
		// By 4.1 s the crate has a velocity of 12000 along x. The controls return and the
		// objective advances one second after that.
		Assert.Equal(new Vector3(12000, 0, 0), Find("Crate").GetComponent<Rigidbody>().velocity);
		Wait(1);
		Assert.NotNull(Find("Controls"));
		Assert.Null(Find("ThrowPoint"));
		Assert.Equal(1, Game.currentObjective);
	}

	[Fact]
	public void CarDrivesToItsWaypointsInTurnWrapsAndStopsWhenTouched()
	{
		Play(4);
		WayPoints car = Find("Car").GetComponent<WayPoints>();
		Wait(1);
		Assert.True(car.transform.position.z > -20);
		Assert.NotEqual(Quaternion.identity.eulerAngles, car.wheels[0].localEulerAngles);
		Program.Touch("WP1", "Car");
		// Touching WP1 twice moves the index only from 0 to 1, so the repeated touch does not skip
		// a waypoint.
		Program.Touch("WP1", "Car");
		Assert.Equal(1, car.currentTargetIndex);
		Program.Touch("WP2", "Car");
		Program.Touch("WP3", "Car");
		Program.Touch("WP4", "Car");
		// After WP4 the target has wrapped back to wayPoints[0].
		Assert.Same(car.wayPoints[0], car.currentTarget);

		Program.Touch("Car");
		// Two touches on the car raise the objective by one only. Once stopped, the car stays put
		// for a second and its Rigidbody is kinematic.
		Program.Touch("Car");
		Vector3 stopped = car.transform.position;
		Wait(1);
		Assert.Equal(stopped, car.transform.position);
		Assert.True(car.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(1, Game.currentObjective);
	}

	[Fact]
	public void ThiefFallsIsWebbedForTwoSecondsAndTheObjectiveAdvancesThreeSecondsLater()
	{
		Play(5);
		Program.Touch("EscapingTheif");
		Assert.Contains("[animator] EscapingTheif Fall", Output);
		Assert.NotNull(Game.player.GetComponent<LineRenderer>());
		// The web line shows while the thief is held and is gone by 2.1 s. The objective moves on
		// only one second later, about three seconds after the touch.
		Wait(2.1f);
		Assert.Null(Game.player.GetComponent<LineRenderer>());
		Assert.Equal(0, Game.currentObjective);
		Wait(1);
		Assert.Equal(1, Game.currentObjective);
	}

	[Fact]
	public void SwingWithinTwoSecondsOfAWebShotKeepsItsLineUntilTheWebBreaks()
	{
		Play(5);
		Program.Touch("EscapingTheif");
		// The player has to be airborne for X to start a swing.
		Game.player.GetComponent<vThirdPersonController>().isGrounded = false;
		Wait(1);
		CrossPlatformInputManager.SetButtonDown("X");
		// The swing starts one second after the web shot. At 2.1 s after the touch the line is
		// still present because the swing keeps it; by 2.4 s the swing has broken and the hinge
		// and line are both gone.
		Wait(1.1f);
		Assert.NotNull(Game.player.GetComponent<LineRenderer>());
		Wait(0.3f);
		Assert.Null(Game.player.GetComponent<HingeJoint>());
		Assert.Null(Game.player.GetComponent<LineRenderer>());
	}

	[Fact]
	public void ThiefReachedDuringASwingIsStillWebbedAndItsObjectiveAdvances()
	{
		Play(5);
		Game.player.GetComponent<vThirdPersonController>().isGrounded = false;
		CrossPlatformInputManager.SetButtonDown("X");
		Wait(0.1f);
		// Here the swing is already under way when the thief is touched, and three seconds later
		// the objective has still advanced.
		Program.Touch("EscapingTheif");
		Wait(3);
		Assert.Equal(1, Game.currentObjective);
	}

	[Fact]
	public void SwingStartsOnlyInTheAirBreaksAfterItsTimeAndTheGroundBringsTheNormalCamera()
	{
		Play(1);
		SpiderManController spider = Game.player.GetComponent<SpiderManController>();
		SmoothFollow follow = Find("MainCamera").GetComponent<SmoothFollow>();
		CrossPlatformInputManager.SetButtonDown("X");
		Wait(0.1f);
		// On the ground X starts nothing, so no hinge is added.
		Assert.Null(Game.player.GetComponent<HingeJoint>());

		Game.player.GetComponent<vThirdPersonController>().isGrounded = false;
		CrossPlatformInputManager.SetButtonDown("X");
		// Holding Horizontal at 1 for half a second steers the swing, so the yaw is expected to
		// differ from 90.
		CrossPlatformInputManager.SetAxis("Horizontal", 1);
		Wait(0.5f);
		CrossPlatformInputManager.SetAxis("Horizontal", 0);
		Assert.NotNull(Game.player.GetComponent<HingeJoint>());
		Assert.NotNull(Game.player.GetComponent<LineRenderer>());
		Assert.Same(spider.swingCamPos, follow.target);
		Assert.NotEqual(90, Game.player.eulerAngles.y, 0);
		// The swing breaks between 0.5 s and 1.35 s after it starts. The player then leaves at
		// swingEndSpeed, and canSwing stays false for a cooldown that ends within another 0.5 s.
		Wait(0.85f);
		Assert.Null(Game.player.GetComponent<HingeJoint>());
		Assert.Equal(spider.swingEndSpeed, Game.player.GetComponent<Rigidbody>().velocity.magnitude, 0);
		Assert.False(spider.canSwing);
		Wait(0.5f);
		Assert.True(spider.canSwing);

		// Landing switches the camera target back to normalCamPos within 0.1 s.
		Game.player.GetComponent<vThirdPersonController>().isGrounded = true;
		Wait(0.1f);
		Assert.Same(spider.normalCamPos, follow.target);
	}

	[Fact]
	public void ExplosionKillsAndTheLoseDialogShowsFourSecondsAfterDeath()
	{
		Play(1);
		Program.Touch("Explosion");
		Assert.True(Game.player.GetComponent<vThirdPersonController>().isDead);
		// Death is immediate, but gameOver and the lose dialog come between 3.9 s and 5.9 s after
		// the explosion.
		Wait(3.9f);
		Assert.False(Game.gameOver);
		Wait(2);
		Assert.True(Game.gameOver);
		Assert.NotNull(Find("LoseDialog"));
		Assert.Contains("[analytics] screen Lose Level:1", Output);
	}

	[Fact]
	public void TimerCountsDownInMinutesAndSecondsAndLosesAtZero()
	{
		Play(1);
		Wait(10);
		// Reading 01:00 after 10 s means level 1 starts with about 70 seconds, shown as two-digit
		// minutes and seconds. It reaches 00:00 and sets gameOver between 70 s and 70.1 s.
		Assert.Equal("01:00", Find("TimerText").GetComponent<Text>().text);
		Wait(60);
		Assert.False(Game.gameOver);
		Wait(0.1f);
		Assert.True(Game.gameOver);
		Assert.Equal("00:00", Find("TimerText").GetComponent<Text>().text);
	}

	[Fact]
	public void SubObjectiveAdvancesFourSecondsLaterOnlyWhenNoChildrenAreLeft()
	{
		Play(1);
		// On level 1 the sub-objective completes between 3.9 s and 4.1 s after the call.
		Game.updateSubObjective();
		Wait(3.9f);
		Assert.Equal(0, Game.currentObjective);
		Wait(0.2f);
		Assert.Equal(1, Game.currentObjective);

		Play(4);
		// On level 4 the same call still has not advanced the objective after 4.1 s.
		Game.updateSubObjective();
		Wait(4.1f);
		Assert.Equal(0, Game.currentObjective);
	}

	[Fact]
	public void PauseStopsTimeAndListedAudioResumeRestoresThemAndDialogButtonsClose()
	{
		Play(1);
		UIManager1 ui = Game.GetComponent<UIManager1>();
		Program.Click("GameManager", "HelpOK");
		Assert.Null(Find("HelpDialog"));
		// The skip dialog is opened by hand so that NoVideoOK has something to close.
		ui.skipDailog.SetActive(true);
		Program.Click("GameManager", "NoVideoOK");
		Assert.Null(Find("SkipDialog"));
		Program.Click("GameManager", "ShowMoreGames");
		Assert.Contains("[moregames] shown", Output);

		Program.Click("GameManager", "PauseGame");
		// One frame lets the pause take effect before the timer text is sampled. Five seconds
		// later the text must be unchanged and timeScale must be 0.
		Wait(Program.Frame);
		string shown = Find("TimerText").GetComponent<Text>().text;
		Wait(5);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(shown, Find("TimerText").GetComponent<Text>().text);
		Assert.NotNull(Find("PauseDialog"));
		Assert.All(ui.stopAudios, a => Assert.False(a.enabled));
		Program.Click("GameManager", "ResumeGame");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PauseDialog"));
		Assert.All(ui.stopAudios, a => Assert.True(a.enabled));
	}

	[Fact]
	public void RestartMainMenuAndNextLevelReloadTheSceneWithTimeRunning()
	{
		foreach (string button in new[] { "RestartGame", "MainMenu", "NextLevel" }) {
			Play(1);
			Program.Click("GameManager", "PauseGame");
			// Each button is pressed from a paused game, so the reload must also set timeScale
			// back to 1. The reloaded scene opens on level selection with no stage loaded.
			Program.Click("GameManager", button);
			Wait(Program.Frame);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("GamePlay", Engine.ActiveScene);
			Assert.NotNull(Find("LevelSelection"));
			Assert.Null(Find("Stage1"));
		}
	}

	[Fact]
	public void SkipLevelByVideoMovesOnOneFromTheHighestOpenLevelUpToNineWithAdsOn()
	{
		PlayerPrefs.SetInt("UnlockLevels", 9);
		Play(9);
		// Skipping from level 9 with 9 unlocked raises both UnlockLevels and CurrentLevel to 10,
		// and the stage is gone a frame later.
		Program.Click("GameManager", "ShowRewardedVideo");
		Assert.Equal(10, PlayerPrefs.GetInt("UnlockLevels"));
		Assert.Equal(10, PlayerPrefs.GetInt("CurrentLevel"));
		Wait(Program.Frame);
		Assert.Null(Find("Stage9"));

		Play(10);
		// From level 10 the skip is refused and UnlockLevels stays at 10.
		Program.Click("GameManager", "ShowRewardedVideo");
		Assert.Equal(10, PlayerPrefs.GetInt("UnlockLevels"));

		PlayerPrefs.SetInt("isAdsoff", 1);
		Play(2);
		PlayerPrefs.SetInt("UnlockLevels", 2);
		// With isAdsoff set to 1 the rewarded video unlocks nothing: UnlockLevels stays at 2.
		Program.Click("GameManager", "ShowRewardedVideo");
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels"));
	}

	/// <summary>
	/// Touches all three rings, then waits five seconds, past the roughly three-second win delay
	/// and the fade, so the win dialog is showing.
	/// </summary>
	static void WinLevelOne()
	{
		Play(1);
		Program.Touch("Ring1");
		Program.Touch("Ring2");
		Program.Touch("Ring3");
		Wait(5);
	}

	[Fact]
	public void RateUsStepsOpenOnAWonLevelOneUntilThePlayerRates()
	{
		WinLevelOne();
		Assert.NotNull(Find("RateUs1"));
		Program.Click("GameManager", "OpenRateUs2");
		Assert.Null(Find("RateUs1"));
		Assert.NotNull(Find("RateUs2"));
		Program.Click("GameManager", "OpenRateUs3");
		Assert.Null(Find("RateUs2"));
		Assert.NotNull(Find("RateUs3"));
		// Rating closes the last step and prints the store page to open.
		Program.Click("GameManager", "RateGame");
		Assert.Null(Find("RateUs3"));
		Assert.Contains("[url] open https://play.google.com/store/apps/details?id=com.example.webhero", Output);

		// After the player has rated, a second win of level 1 shows only the win dialog.
		WinLevelOne();
		Assert.NotNull(Find("WinDialog"));
		Assert.Null(Find("RateUs1"));
	}
}
