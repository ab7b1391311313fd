/*
 * Drives battle scenes through the host commands GameTest provides: each test sets Battle's static
 * battle index, stage and fort flag, loads the Battle scene, then moves time with "wait", gives
 * input with "stick", "press" and "key", and checks either the text printed by "show" or the
 * scene's objects. Start has to run before Player, Weather or KillEnemies, since they look up
 * objects in the loaded scene. Because the tests share Battle's statics and PlayerPrefs, they
 * depend on GameTest's reset and on tests not running in parallel. The last test drives
 * StateMachine directly, with a List<string> as owner and no scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Weather, perk unlock, game over, boss and win, and in battle the pause, back key and
/// interstitial; and StateMachine's order of calls.
/// </summary>
public class StageTests : GameTest
{
	/// <summary>
	/// The names of the weather root objects. Their order sets the order in which Weather lists
	/// them.
	/// </summary>
	static readonly string[] weathers = { "Fog", "SandStorm", "RainThunder", "Hail" };

	/// <summary>
	/// The statics are written before Load so that the battle it builds starts from them. The
	/// return value is what the load printed, which the boss test joins with later "show" output.
	/// </summary>
	string Start(int battle, Stage stage, bool forts = true)
	{
		Battle.currentBattleIndex = battle;
		Battle.currentStage = stage;
		Battle.canBuildForts = forts;
		return Load("Battle");
	}

	/// <summary>
	/// Lists the weather objects present in the scene, separated by spaces, so one stage gives a
	/// single name such as "Fog".
	/// </summary>
	static string Weather()
	{
		return string.Join(" ", weathers.Where(w => GameObject.Find(w) != null));
	}

	static GameObject Player()
	{
		return GameObject.Find("Player");
	}

	/// <summary>
	/// Deals each enabled Ai with a transform its whole remaining health, so it dies from one hit.
	/// Mini-bosses are skipped, so only the boss's own death clears them. The 1.6 s wait lets the
	/// deaths play out so the battle can move on.
	/// </summary>
	void KillEnemies()
	{
		foreach (Ai ai in Object.FindObjectsOfType(typeof(Ai)))
		{
			if (ai.enabled && ai._transform != null && !ai.isMiniBoss)
			{
				ai.AddDamageToEnemy(ai.health.health);
			}
		}
		Run("wait 1.6");
	}

	/// <summary>Each stage's weather, after a fade, behind an alert that skip cuts short.</summary>
	[Fact]
	public void EachStageHasItsWeatherAfterASkippableAlert()
	{
		// Each tuple is battle index, stage, expected weather object and the start of the alert
		// text.
		var stages = new[] { (10, Stage.Cafertia, "Fog", "Fog Alert"), (20, Stage.street, "RainThunder", "ThunderStorm Alert"),
			(30, Stage.desert, "SandStorm", "SandStorm Alert"), (40, Stage.snow, "Hail", "Slippery ice") };
		foreach (var (battle, stage, weather, alert) in stages)
		{
			Start(battle, stage);
			Assert.Equal(weather, Weather());
			// After 2.2 s the alert is up, and fort building is not offered while it shows.
			string shown = Run("wait 2.2", "show");
			Assert.Contains("label GUI/AlertLabel: \"" + alert, shown);
			Assert.DoesNotContain("BUILD FORTS", shown);
			// Skipping removes the alert and brings BUILD FORTS at once.
			Assert.Contains("BUILD FORTS", Run("press SkipAlertBtn", "show"));
			Assert.Null(GameObject.Find("AlertLabel"));
		}
	}

	/// <summary>Lightning hurts the player under it, sandstorm halves its speed while it blows, snow slides.</summary>
	[Fact]
	public void WeatherActsOnThePlayer()
	{
		Start(20, Stage.street);
		// The player walks left for 1.6 s and stops, still at 3 health; after 6 more seconds under
		// the storm one point is gone.
		Run("stick -1 0", "wait 1.6", "stick");
		Assert.Equal("x 3", Find<UILabel>("HealthLabel").text);
		Run("wait 6");
		Assert.Equal("x 2", Find<UILabel>("HealthLabel").text);

		Start(30, Stage.desert);
		MoveController move = Player().GetComponent<MoveController>();
		List<float> speeds = new List<float>();
		for (int i = 0; i < 3; i++)
		{
			// Speed is sampled every 6 s. 1.875 is half of 3.75, so the sandstorm is blowing at
			// the first and third samples and has stopped at the second.
			Run("wait 6");
			speeds.Add(move.speed);
		}
		Assert.Equal(new[] { 1.875f, 3.75f, 1.875f }, speeds);

		Start(40, Stage.snow);
		// After the alert is skipped, the stick is pushed right for 0.5 s and then released. The
		// player must still cover more than 0.5 units in the next 0.5 s with no input.
		Run("wait 2.2", "press SkipAlertBtn", "stick 1 0", "wait 0.5", "stick");
		float x = Player().transform.position.x;
		Run("wait 0.5");
		Assert.True(Player().transform.position.x > x + 0.5f);
	}

	/// <summary>Fog and sandstorm pieces wrap round the screen as they scroll.</summary>
	[Fact]
	public void FogAndSandPiecesScrollWithoutEnd()
	{
		foreach (var (battle, stage, pieces) in new[] { (10, Stage.Cafertia, "FogPieces"), (30, Stage.desert, "SandStormPieces") })
		{
			Start(battle, stage);
			// Movement of the first piece within 0.5 s shows the pieces scroll. After 30 s every
			// piece is still within z -16..16, so they wrap round rather than drift away.
			Transform first = GameObject.Find(pieces).transform.GetChild(0);
			float z = first.position.z;
			Run("wait 0.5");
			Assert.NotEqual(z, first.position.z);
			Run("wait 30");
			foreach (Transform piece in GameObject.Find(pieces).transform)
			{
				Assert.InRange(piece.position.z, -16f, 16f);
			}
		}
	}

	/// <summary>The graveyard's random weather is kept until another stage; only a stage's first battle alerts, unskipped for its time.</summary>
	[Fact]
	public void GraveyardKeepsItsWeatherAndAlertsComeOnlyAtAStagesStart()
	{
		Start(50, Stage.garvyard);
		// The graveyard saves its random pick under "RandomWeather". The loop shows four reloads
		// bring back the same weather.
		string weather = Weather(), saved = PlayerPrefs.GetString("RandomWeather");
		Assert.Contains(saved, new[] { "fog", "snadStore", "rainThunder" });
		for (int i = 0; i < 4; i++)
		{
			Start(50, Stage.garvyard);
			Assert.Equal(weather, Weather());
		}
		// Moving to another stage deletes the key. Battle 11 is not the stage's first, so no alert
		// holds back fort building.
		Start(11, Stage.Cafertia);
		Assert.False(PlayerPrefs.HasKey("RandomWeather"));
		Assert.Contains("BUILD FORTS", Run("show"));

		Start(20, Stage.street);
		// Battle 20 opens the street stage, so its alert holds BUILD FORTS back: not there at 4.9
		// s, there by 5.1 s.
		Assert.DoesNotContain("BUILD FORTS", Run("wait 4.9", "show"));
		Assert.Contains("BUILD FORTS", Run("wait 0.2", "show"));
	}

	/// <summary>Clearing battle 9 offers Upgrade 1; Activate now saves it, gives health 6, speed and clips, and starts battle 10.</summary>
	[Fact]
	public void ClearingBattle9OffersUpgrade1AndActivatingItAppliesIt()
	{
		// Waves are killed until the perk popup appears. The bound of ten keeps a failing run from
		// looping forever.
		Start(9, Stage.Backyard, false);
		for (int i = 0; i < 10 && GameObject.Find("PerkPopup") == null; i++)
		{
			KillEnemies();
		}
		string popup = Run("show");
		Assert.Contains("label PerkPopup/PerkTitleLabel: \"You Have Unlocked Upgrade 1\"", popup);
		Assert.Contains("label PerkPopup/PerkMessageLabel: \"INCREASE MOVE SPEED 1X.\\nINCREASE THROW SPEED 1X.\\nINCREASE LIFE 3X.\"", popup);
		Assert.Contains("sprite PerkPopup/PerkSprite1: shoegreen", popup);
		// The index stays at 9 while the popup waits; Activate now is what moves it on.
		Assert.Equal(9, Battle.currentBattleIndex);

		Run("press ActivateNowBtn");
		Assert.True(ManagerPlayerPrefs.GetBool("Upgrade1"));
		Assert.Equal(10, Battle.currentBattleIndex);
		Assert.Null(GameObject.Find("PerkPopup"));
		Assert.Equal("x 6", Find<UILabel>("HealthLabel").text);
		Assert.Equal(6, Player().GetComponent<Health>().maxHealth);
		Assert.Equal(4.5f, Player().GetComponent<MoveController>().speed);
		// The upgrade's green throw animation has been added to the player's sprite animations.
		Assert.Contains(Player().GetComponent<ApplyUpgrades>().throwGreenUpgrade, Player().GetComponentInChildren<exSpriteAnimation>().animations);
	}

	/// <summary>Each perk battle offers its own perk until bought; tiers set health and speed; extreme keeps 1.</summary>
	[Fact]
	public void EachPerkBattleOffersItsPerkUntilBought()
	{
		// Battle 3 is loaded only to reach ManagerPerksPopup. After that the index is set directly
		// and the check is called with no reload.
		Start(3, Stage.Backyard, false);
		ManagerPerksPopup perks = Find<ManagerPerksPopup>("Battle");
		foreach (var (battle, title, ammo) in new[] { (34, "Freeze\nWater Balloons", "10"), (39, "DBW12", "36"), (44, "W4", "36") })
		{
			Battle.currentBattleIndex = battle;
			Assert.True(perks.CheckIfPerksUnlocked());
			Assert.Equal("You Have Unlocked " + title, perks.titleLabel.text);
			Assert.Equal(ammo, perks.ammoLabel.text);
		}
		// Each tier adds 3 health and 0.75 speed to Upgrade 1's 6 and 4.5, giving 9/5.25 and then
		// 12/6.
		foreach (var (battle, health, speed) in new[] { (19, 9, 5.25f), (29, 12, 6f) })
		{
			Battle.currentBattleIndex = battle;
			Assert.True(perks.CheckIfPerksUnlocked());
			Run("press ActivateNowBtn");
			Assert.Equal(health, Player().GetComponent<Health>().health);
			Assert.Equal(health, Player().GetComponent<Health>().maxHealth);
			Assert.Equal(speed, Player().GetComponent<MoveController>().speed);
			// Activation advances the index, so it is set back before the check. The check then
			// returns false because the perk is already bought.
			Battle.currentBattleIndex = battle;
			Assert.False(perks.CheckIfPerksUnlocked());
		}

		// In extreme mode, activating Upgrade 1 still leaves health and max health at 1.
		BattleSelect1.isInExtremeMode = true;
		Start(9, Stage.Backyard, false);
		Find<ManagerPerksPopup>("Battle").CheckIfPerksUnlocked();
		Run("press ActivateNowBtn");
		Assert.Equal("x 1", Find<UILabel>("HealthLabel").text);
		Assert.Equal(1, Player().GetComponent<Health>().maxHealth);
	}

	/// <summary>
	/// Keeps only the enemy and powerup lines of "show" output, so field snapshots ignore GUI
	/// changes.
	/// </summary>
	static string Field(string shown)
	{
		return string.Join("\n", shown.Split('\n').Where(l => l.Contains("Enemy ") || l.Contains("Powerup ")));
	}

	/// <summary>The death clip plays, then the popup, two banners and an interstitial; the field stops, a frozen alien too once it thaws.</summary>
	[Fact]
	public void GameOverPlaysTheDeathThenShowsThePopupAndAdsAndStopsTheField()
	{
		Start(11, Stage.Cafertia, false);
		Run("wait 4");
		// The field is filled before the death: a life powerup, a called plane, and an alien that
		// a freeze balloon from Thing hits.
		Object.Instantiate(Find<ManagerPowerUps>("Battle").life, new Vector3(5f, 0f, 5f), Quaternion.identity);
		Player().GetComponent<CallPlaneInput>().Activate();
		GameObject alien = (GameObject)Object.Instantiate(Find<ManagerEnemies>("Battle").alien, new Vector3(-8f, 0f, 8f), Quaternion.identity);
		Run("wait 0.1");
		alien.SendMessage("OnTriggerEnter", Thing("FreezeWaterBalloon"));
		// Three damage takes all of the player's starting 3 health, so the death clip starts at
		// once and the popup waits for it.
		Player().GetComponent<Player>().AddDamageToPlayer(3);
		Assert.True(Player().GetComponentInChildren<exSpriteAnimation>().IsPlaying("Player_GameOver"));
		Assert.Null(GameObject.Find("GameOverPopup"));
		string ads = Run("wait 1.6");
		Assert.NotNull(GameObject.Find("GameOverPopup"));
		Assert.Equal(2, AdMobAndroid.banners.Count);
		Assert.Contains("AdMob: interstitial shown", ads);

		// The field is captured after the popup, including the powerup. Fourteen seconds later it
		// must be unchanged, so the frozen alien also stays put after thawing. By then the plane
		// is gone and no powerup or old-lady spawns are scheduled.
		string field = Field(Run("show"));
		Assert.Contains("Powerup", field);
		Run("wait 4");
		Assert.Null(GameObject.Find("Plane"));
		Assert.Equal(field, Field(Run("wait 10", "show")));
		Assert.False(Find<ManagerPowerUps>("Battle").IsInvoking("AddPowerUp"));
		Assert.False(Find<ManagerOldLadies>("Battle").IsInvoking("AddOldLady"));
	}

	/// <summary>A game over while building forts cancels the battle's start.</summary>
	[Fact]
	public void GameOverWhileBuildingFortsCancelsTheBattleStart()
	{
		// The player dies 1 s into fort building. Eight seconds later the popup is up, but no
		// BATTLE 1 banner or enemy ever came.
		Start(1, Stage.Backyard);
		Run("wait 1");
		Player().GetComponent<Player>().AddDamageToPlayer(3);
		string shown = Run("wait 8", "show");
		Assert.Contains("GameOverPopup", shown);
		Assert.DoesNotContain("BATTLE 1", shown);
		Assert.DoesNotContain("Enemy", shown);
	}

	/// <summary>The boss comes with two mini-bosses that return until it dies; its death plays the jingle and opens Congulations, which unlocks extreme mode.</summary>
	[Fact]
	public void BossMiniBossesReturnUntilItDiesThenCongulationsUnlocksExtremeMode()
	{
		Run("load Intro", "wait 2.5");
		string shown = Start(51, Stage.garvyard, false) + Run("show");
		// The boss enters at x 0, z 12 with 20 health, with two mini-bosses.
		Assert.Contains("Enemy BossEnemy x 0 z 12 health 20", shown);
		Assert.Contains("Zombie MiniBoss1", shown);
		Assert.Contains("Zombie MiniBoss2", shown);
		Ai mini = GameObject.Find("MiniBoss1").GetComponent<Ai>();
		// A single hit leaves the mini-boss enabled at 1 health, pushed back past z 14 instead of
		// killed.
		mini.AddDamageToEnemy(1);
		Run("wait 1.6");
		Assert.True(mini.enabled && mini.health.health == 1 && mini.transform.position.z > 14f);

		Ai boss = GameObject.Find("BossEnemy").GetComponent<Ai>();
		boss.AddDamageToEnemy(boss.health.health);
		// 1.7 s after the boss dies, the mini-bosses are gone and the jingle plays. Extreme mode
		// is only unlocked once Congulations has loaded, 4.2 s later.
		shown = Run("wait 1.7", "show");
		Assert.DoesNotContain("MiniBoss", shown);
		Assert.Contains("music bossDefeated playing", shown);
		Assert.False(ManagerPlayerPrefs.GetBool("isExtremeModeEnabled"));
		Assert.Contains("music endingSong playing", Run("wait 4.2", "show"));
		Assert.Equal("Congulations", Application.loadedLevelName);
		Assert.True(ManagerPlayerPrefs.GetBool("isExtremeModeEnabled"));
	}

	/// <summary>The boss slaps away some of the balloons that come near it, not all.</summary>
	[Fact]
	public void BossSlapsSomeBalloonsAway()
	{
		Start(51, Stage.garvyard, false);
		Ai boss = GameObject.Find("BossEnemy").GetComponent<Ai>();
		GameObject balloon = Player().GetComponent<PlayerInputs>().waterBalloon;
		List<GameObject> balloons = new List<GameObject>();
		bool slapped = false;
		// Twelve balloons are spawned beside the boss 0.1 s apart, recording whether the boss was
		// in its slap state after any of them. After 1 s, between 1 and 11 balloons must be
		// destroyed, and the boss must still have all 20 health.
		for (int i = 0; i < 12; i++)
		{
			balloons.Add((GameObject)Object.Instantiate(balloon, boss.transform.position + new Vector3(1.5f, 1f, 0f), Quaternion.identity));
			Run("wait 0.1");
			slapped |= boss.currentAiState is AiSlapState;
		}
		Run("wait 1");
		int gone = balloons.Count(b => b == null);
		Assert.True(slapped);
		Assert.InRange(gone, 1, 11);
		Assert.Equal(20, boss.health.health);
	}

	/// <summary>Extreme mode gives 1 health and harder enemies (a balloon speed left at 0 keeps the enemy's own), a boss after each cleared battle, and WinExtremeMode at the end.</summary>
	[Fact]
	public void ExtremeModeAddsABossAfterEachBattleAndEndsInWinExtremeMode()
	{
		BattleSelect1.isInExtremeMode = true;
		DiffericultLevel.differicult = DiffericultLevel.Difficulty.Extreme;
		string shown = Start(5, Stage.Backyard, false) + Run("show");
		// Extreme difficulty: the player has 1 health, and a WeakKid has 2 health and speed 3.
		Assert.Contains("label GUI/HealthLabel: \"x 1\"", shown);
		GameObject kid = GameObject.Find("WeakKid(Clone)");
		Assert.Equal(2, kid.GetComponent<Health>().health);
		Assert.Equal(3f, kid.GetComponent<NavMeshAgent>().speed);
		ManagerEnemies foes = Find<ManagerEnemies>("Battle");
		// A copy of the prefab, made with the balloon speed set to 0, keeps the prefab's own
		// Attack speed. It is placed far away at z 30 so it does not join the fight, then
		// destroyed.
		foes.weakKid.GetComponent<DiffericultLevel>().waterballoonSpeed = 0f;
		GameObject unset = (GameObject)Object.Instantiate(foes.weakKid, new Vector3(0f, 0f, 30f), Quaternion.identity);
		Run("wait 0.1");
		Assert.Equal(foes.weakKid.GetComponent<Attack>().speed, unset.GetComponent<Attack>().speed);
		Object.Destroy(unset);
		// God mode keeps the 1-health player alive. Once the battle is cleared a boss appears, and
		// the index only moves from 5 to 6 after the boss dies.
		Player().GetComponent<GodMode>().EnterGodMode();
		KillEnemies();
		Ai boss = GameObject.Find("BossEnemy").GetComponent<Ai>();
		Assert.Equal(5, Battle.currentBattleIndex);
		boss.AddDamageToEnemy(boss.health.health);
		Run("wait 1.6");
		Assert.Equal(6, Battle.currentBattleIndex);

		// Clearing battle 51 in extreme mode leads to WinExtremeMode instead of Congulations.
		Start(51, Stage.garvyard, false);
		Player().GetComponent<GodMode>().EnterGodMode();
		KillEnemies();
		Run("wait 4.2");
		Assert.Equal("WinExtremeMode", Application.loadedLevelName);
	}

	/// <summary>The pause popup stops time, the stick and the GUI under it; resume; the back key pauses too.</summary>
	[Fact]
	public void PauseStopsTimeAndTheGuiAndTheBackKeyPausesToo()
	{
		Start(3, Stage.Backyard);
		// While paused, the time scale is 0, the joystick is off and buttons under the popup
		// refuse presses. Six seconds bring no enemies.
		Run("wait 1", "press PauseBtn");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Find<Joystick>("Joystick").enabled);
		Assert.Contains("AttackBtn can't be pressed", Run("press AttackBtn"));
		Assert.DoesNotContain("Enemy", Run("wait 6", "show"));

		Run("press ResumeBtn");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Find<Joystick>("Joystick").enabled);
		Assert.True(GameObject.Find("AttackBtn").collider.enabled);

		// Escape opens the same popup and disables PauseBtn's collider.
		Run("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("PausePopup"));
		Assert.False(GameObject.Find("PauseBtn").collider.enabled);
	}

	/// <summary>The pause popup's menu button flags the battle's interstitial, and the main menu shows it.</summary>
	[Fact]
	public void PauseMenuButtonFlagsTheBattlesInterstitialForTheMainMenu()
	{
		Start(1, Stage.Backyard, false);
		// GameTest clears canShowInterstitalAds, so the shown ad comes from the flag set by the
		// menu button. The main menu clears the flag again once the ad is shown.
		string menu = Run("wait 1", "press PauseBtn", "press QuitBtn", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("AdMob: interstitial shown", menu);
		Assert.False(InterstitalAds.canShowInterstitalAds);
	}

	/// <summary>
	/// Logs every callback under its name into the owner list, so the call order can be compared.
	/// </summary>
	class Logged : State<List<string>>
	{
		readonly string name;
		public Logged(string name) { this.name = name; }
		public override void OnEnter(List<string> log) { log.Add(name + " enter"); }
		public override void OnUpdate(List<string> log) { log.Add(name + " update"); }
		public override void OnExit(List<string> log) { log.Add(name + " exit"); }
	}

	/// <summary>StateMachine: ChangeState exits the old state before entering the new, resets time and keeps the old as previous.</summary>
	[Fact]
	public void StateMachineExitsTheOldStateBeforeEnteringTheNew()
	{
		List<string> log = new List<string>();
		StateMachine<List<string>> machine = new StateMachine<List<string>>();
		machine.SetOwner(log);
		// Updating with no state adds no log line and leaves time at 0.
		machine.OnUpdate();
		Assert.Equal(0, machine.time);
		Logged a = new Logged("a"), b = new Logged("b");
		// Setting a state logs its enter. The two updates that follow bring time to 2.
		machine.SetCurrentState(a);
		machine.OnUpdate();
		machine.OnUpdate();
		Assert.Equal(2, machine.time);
		// ChangeState exits a before entering b and resets time to 0.
		machine.ChangeState(b);
		Assert.Equal(new[] { "a enter", "a update", "a update", "a exit", "b enter" }, log);
		Assert.Equal(0, machine.time);
		Assert.Same(a, machine.PreviousState);
		Assert.Same(b, machine.CurrentState);
	}
}
