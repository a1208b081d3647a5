using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LevelButtonsNumberFromNameLockAboveUnlockedAndStartOpenLevels()
	{
		PlayerPrefs.SetInt("UnlockLevels", 3);
		Load("LevelSelection");
		Assert.Equal("03", Find("Label3").GetComponent<Text>().text);
		Assert.Null(Find("Lock3"));
		Assert.NotNull(Find("Lock4"));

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
}
