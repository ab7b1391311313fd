/*
 * Drives the menu scenes through host commands and checks scene changes, PlayerPrefs values,
 * static mode flags, printed output and the AdMob banner list. Each test starts from the fresh
 * launch GameTest sets up. Launch plays the splash into the main menu, and Relaunch does it again
 * over the same prefs so a test can check what persists between runs. Most assertions match text
 * returned by Run, so they depend on the exact wording the host prints for "show" and "press".
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The menus: start-up, main menu, toggles, mode, battle choice, perks, back key, ads, share, rate
/// and links.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// 2.5 s passes the splash: at 1 s Intro is still loaded, by 2.5 s MainMenu is. The printed
	/// output is returned so callers can look for start-up messages such as the AdMob init.
	/// </summary>
	string Launch()
	{
		return Run("load Intro", "wait 2.5");
	}

	/// <summary>
	/// A second launch of the game: the world is new, the saved prefs stay.
	/// </summary>
	string Relaunch()
	{
		// Only the engine is reset; the PLAYERPREFS_FILE path chosen in GameTest's constructor is
		// left as it is, so saved values such as rateCount carry over.
		Engine.Reset();
		return Launch();
	}

	[Fact]
	public void StartUpCountsTheLaunchAndOpensTheMenuAfterTheSplash()
	{
		Run("load Intro", "wait 1");
		Assert.Equal("Intro", Application.loadedLevelName);
		Run("wait 1.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// rateCount counts launches: 1 after the first, 2 after Relaunch.
		Assert.Equal(1, PlayerPrefs.GetInt("rateCount"));
		Assert.Contains("AdMob: init", Relaunch());
		Assert.Equal(2, PlayerPrefs.GetInt("rateCount"));
	}

	[Fact]
	public void MainMenuResetsTheModePlaysItsMusicAndItsButtonsWork()
	{
		Launch();
		Assert.Null(GameObject.Find("ExtremeBtn"));
		Assert.Contains("music mainMenuMusic playing", Run("show"));
		// Waiting 61 s checks that the menu music is still playing more than a minute later.
		Assert.Contains("music mainMenuMusic playing", Run("wait 61", "show"));
		// Extreme state is set before MainMenu is reloaded, to show that loading it clears the
		// mode, the difficulty and the RandomWeather key while the saved flag keeps ExtremeBtn
		// shown.
		ManagerPlayerPrefs.SetBool("isExtremeModeEnabled", true);
		BattleSelect1.isInExtremeMode = true;
		DiffericultLevel.differicult = DiffericultLevel.Difficulty.Extreme;
		PlayerPrefs.SetInt("RandomWeather", 2);
		Load("MainMenu");
		Assert.NotNull(GameObject.Find("ExtremeBtn"));
		Assert.False(BattleSelect1.isInExtremeMode);
		Assert.Equal(DiffericultLevel.Difficulty.Defluat, DiffericultLevel.differicult);
		Assert.False(PlayerPrefs.HasKey("RandomWeather"));

		GameObject credits = GameObject.Find("CreditsBtn");
		// Press and Release are called directly so the pressed look can be checked between them;
		// the load of BattleSelect1 shows only after a wait.
		UICamera.Press(credits);
		Assert.Equal("pressed", credits.GetComponent<UISlicedSprite>().material.name);
		UICamera.Release(credits);
		GameObject play = GameObject.Find("PlayBtn");
		Assert.True(UICamera.Press(play));
		Assert.Equal("playBtnDown", play.GetComponent<UISlicedSprite>().spriteName);
		UICamera.Release(play);
		Run("wait 0.1");
		Assert.Equal("BattleSelect1", Application.loadedLevelName);
	}

	[Fact]
	public void MusicOffPausesTheMusicAndIsRememberedOnTheNextRun()
	{
		Launch();
		Run("press MusicToggle");
		Assert.Contains("music mainMenuMusic not playing", Run("show"));
		Relaunch();
		string shown = Run("show");
		Assert.Contains("music mainMenuMusic not playing", shown);
		Assert.Contains("sprite MusicToggle: musicOff", shown);
		Run("press MusicToggle");
		Assert.Contains("music mainMenuMusic playing", Run("show"));
	}

	[Fact]
	public void SoundOffSilencesClicksAndIsRememberedOnTheNextRun()
	{
		Launch();
		Assert.Contains("Sound: click", Run("press SoundToggle"));
		Assert.DoesNotContain("Sound:", Run("press CreditsBtn"));
		Relaunch();
		Assert.DoesNotContain("Sound:", Run("press SoundToggle"));
		Assert.Contains("Sound: click", Run("press CreditsBtn"));
	}

	[Fact]
	public void PlayAndExtremeSetTheModeAndStageButtonsOpenTheirBattles()
	{
		// The flag must be saved before Launch, or the main menu has no ExtremeBtn.
		ManagerPlayerPrefs.SetBool("isExtremeModeEnabled", true);
		Launch();
		Run("press ExtremeBtn");
		Assert.True(BattleSelect1.isInExtremeMode);
		Assert.NotNull(GameObject.Find("ExtremePopup"));
		// While ExtremePopup is open, stage buttons can't be pressed.
		Assert.Contains("StreetBtn can't be pressed", Run("press StreetBtn"));
		Run("press ExtremeOkBtn", "key Escape", "press PlayBtn");
		Assert.False(BattleSelect1.isInExtremeMode);
		Assert.Null(GameObject.Find("ExtremePopup"));
		Run("press NoFortsBtn");
		Assert.False(Battle.canBuildForts);
		string shown = Run("press StreetBtn", "show");
		Assert.Equal(Stage.street, Battle.currentStage);
		Assert.Contains("label Bt1/Label: \"20\"", shown);
		Assert.Contains("label Bt10/Label: \"29\"", shown);
	}

	[Fact]
	public void BattleButtonsPastTheHighestLevelAreLockedPerMode()
	{
		// The street's buttons start at battle 20, so Bt4 is 23, the last open one, and Bt5 is 24,
		// locked and drawn at half alpha.
		PlayerPrefs.SetInt("highestLevelReached", 23);
		Battle.currentStage = Stage.street;
		Load("BattleSelect2");
		Assert.Contains("Bt5 can't be pressed", Run("press Bt5"));
		Assert.Contains("label Bt5/Label: \"24\" (alpha 0.5)", Run("show"));
		Run("press Bt4");
		Assert.Equal("Battle", Application.loadedLevelName);
		Assert.Equal(23, Battle.currentBattleIndex);

		// With the same highestLevelReached, Bt2 is already locked in extreme mode.
		BattleSelect1.isInExtremeMode = true;
		Load("BattleSelect2");
		Assert.Contains("Bt2 can't be pressed", Run("press Bt2"));

		BattleSelect1.isInExtremeMode = false;
		// The backyard has no Bt10, and its Bt1 opens HowToPlay instead of the battle.
		Battle.currentStage = Stage.Backyard;
		Load("BattleSelect2");
		Assert.Null(GameObject.Find("Bt10"));
		Run("press Bt1");
		Assert.Equal("HowToPlay", Application.loadedLevelName);
	}

	[Fact]
	public void AReachedPerkCanBeActivatedAndStopsFlashing()
	{
		// Level 20 reaches a perk, so something on the main menu flashes; DBW12 stays locked.
		PlayerPrefs.SetInt("highestLevelReached", 20);
		Launch();
		Assert.Contains("(flashing)", Run("show"));
		Load("Perks");
		Assert.Contains("DBW12 can't be pressed", Run("press DBW12"));
		Assert.Contains("label Upgrade1/Label: \"UPGRADE 1\" (flashing)", Run("show"));
		Run("press Upgrade1", "press ActivateBtn");
		Assert.True(ManagerPlayerPrefs.GetBool("Upgrade1"));
		// Carriage returns are stripped and a newline is required, so the match fails if
		// "(flashing)" still follows the label.
		Assert.Contains("label Upgrade1/Label: \"UPGRADE 1\"\n", Run("show").Replace("\r", ""));
	}

	[Fact]
	public void BackKeyGoesBackAScreenAndRemovesTheBanner()
	{
		Launch();
		Assert.Single(AdMobAndroid.banners);
		Run("press PlayBtn", "key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("key Escape");
		// The first Escape goes from BattleSelect1 back to MainMenu; only a second one, on
		// MainMenu, removes the banner.
		Assert.Empty(AdMobAndroid.banners);
		Load("MainMenu");
		Assert.Single(AdMobAndroid.banners);
		Run("press RemoveAdBtn");
		Assert.Empty(AdMobAndroid.banners);
	}

	[Fact]
	public void ShareRateAndLinksDoTheirJobs()
	{
		Launch();
		// Only the start of the share message is checked.
		Assert.Contains("showSystemShareDialog(\"Share Via:\", \"Check out my awesome game", Run("press ShareBtn"));
		Assert.Contains("showSystemShareDialog(\"Share Via:\", \"Check out my awesome app!!!\")", Run("click Show Share Options"));
		Assert.Contains("Rate this app!", Run("click Ask the user to rate"));
		Assert.Contains("Rate button clicked", Run("rate rate"));
		Assert.Contains("RemindMe button clicked", Run("rate remind"));
		Assert.Contains("Cancel button clicked", Run("rate cancel"));
		Assert.Contains("OpenURL: https://", Run("press PremiumBtn"));
		Load("Credits");
		Assert.Contains("OpenURL: https://example.com/", Run("press WebLink"));
	}

	[Fact]
	public void PrefsDefaultsApplyOnlyToMissingKeys()
	{
		// A default is returned only for a missing key: once false is saved it wins over the
		// default true, and GetBool with no default gives false for the missing Upgrade1.
		Assert.True(ManagerPlayerPrefs.GetBool("AudioSetting", true));
		ManagerPlayerPrefs.SetBool("AudioSetting", false);
		Assert.False(ManagerPlayerPrefs.GetBool("AudioSetting", true));
		Assert.False(ManagerPlayerPrefs.GetBool("Upgrade1"));
		Assert.Equal(1, ManagerPlayerPrefs.GetInt("highestLevelReached", 1));
	}
}
