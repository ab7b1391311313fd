using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tutorial, building forts, moving, weapons, battle progression and enemy attacks; then the rules
/// of Ammo, Battle.LoadNextLevel and SelectFort.
/// </summary>
public class BattleTests : GameTest
{
	static Transform Player()
	{
		return GameObject.FindGameObjectWithTag("Player").transform;
	}

	static Ai[] Enemies()
	{
		return Object.FindObjectsOfType(typeof(Ai)).Cast<Ai>().ToArray();
	}

	static WaterBalloon[] Balloons()
	{
		return Object.FindObjectsOfType(typeof(WaterBalloon)).Cast<WaterBalloon>().Where(b => b.tag == "PlayerWaterBalloon").ToArray();
	}

	static float Spread()
	{
		return Balloons().Max(b => b.transform.position.x) - Balloons().Min(b => b.transform.position.x);
	}

	/// <summary>
	/// Runs the game in tenths of a second until show prints text (30 s at most); returns that show.
	/// </summary>
	string Until(string text)
	{
		string shown = "";
		for (int i = 0; i < 300 && !shown.Contains(text); i++)
		{
			shown = Run("wait 0.1", "show");
		}
		Assert.Contains(text, shown);
		return shown;
	}

	/// <summary>
	/// The joystick's touch zone, at 960x640, is the 64-pixel inset doubled and centred on the dpad's screen point.
	/// </summary>
	static void AssertStickOverDpad()
	{
		Transform dpad = GameObject.Find("Dpad").transform;
		Vector3 at = NGUITools.FindCameraForLayer(dpad.gameObject.layer).WorldToScreenPoint(dpad.position);
		Assert.Equal(new Rect(at.x - 64f, at.y - 64f, 128f, 128f), Find<Joystick>("Joystick").touchZone);
	}

	static int Count(string text, string part)
	{
		return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
	}

	/// An arrow asks to set the fort (here the mine); setting it shows "Start Game", fades and opens Battle with the player where it stood; skip does the same.
	[Fact]
	public void TutorialFortOrSkipOpensTheBattleWhereThePlayerStood()
	{
		Load("HowToPlay");
		Assert.Contains("AddFortBtn can't be pressed", Run("press AddFortBtn"));
		Assert.Contains("TutorialLabel: \"TOUCH FORT TO SET IT\"", Run("press NextFortBtn", "press NextFortBtn", "show"));
		Run("stick 1 0", "wait 1", "stick");
		AssertStickOverDpad();
		Vector3 stood = Player().position;
		string placed = Run("press AddFortBtn", "show", "wait 0.5");
		Assert.Contains("TutorialLabel: \"Start Game\"", placed);
		Assert.Contains("Fort Mine(Clone)", placed);
		Assert.DoesNotContain("Exception", placed);
		Assert.InRange(Find<exSprite>("Bg").color.a, 0.2f, 0.8f);
		Run("wait 1");
		Assert.Equal("Battle", Application.loadedLevelName);
		Assert.True(stood.x > 3f);
		Assert.Equal(stood, Player().position);

		Load("HowToPlay");
		Run("press SkipBtn", "wait 1.5");
		Assert.Equal("Battle", Application.loadedLevelName);
	}

	/// The countdown, prev/next over the stage's forts, two of each placed, spent types leave, none left places nothing; no forts starts at once.
	[Fact]
	public void BuildFortsCountsDownAndPlacesTwoOfEachFort()
	{
		Battle.currentBattleIndex = 31;
		Battle.currentStage = Stage.desert;
		string shown = Load("Battle") + Run("show");
		Assert.Contains("BattleLabel: \"BUILD FORTS\"", shown);
		Assert.Contains("CountDownLabel: \"5\"", shown);
		Assert.Contains("CountDownLabel: \"4\"", Run("wait 1.1", "show"));
		Assert.Contains("AddFortBtn: sandcastle1", Run("press PrevFortBtn", "show"));
		Assert.Contains("AddFortBtn: catapult1", Run("press NextFortBtn", "show"));
		shown = Run("press AddFortBtn", "show");
		Assert.Contains("FortCountLabel: \"1X\"", shown);
		Assert.Contains("Fort Catapult x 0 z -3.5", shown);
		Assert.Contains("AddFortBtn: sandcastle1", Run("press AddFortBtn", "show"));
		for (int i = 0; i < 9; i++)
		{
			Run("press AddFortBtn");
		}
		Assert.Equal(10, Count(Run("show"), "  Fort "));
		Assert.Contains("BattleLabel: \"BATTLE 31\"", Run("wait 3.5", "show"));

		Battle.canBuildForts = false;
		shown = Load("Battle") + Run("show");
		Assert.Contains("BattleLabel: \"BATTLE 31\"", shown);
		Assert.DoesNotContain("CountDownLabel", shown);
	}

	/// The joystick, its touch zone over the dpad, walks the player at its speed, clamped to the screen, idle when let go; on snow it slides to a stop.
	[Fact]
	public void JoystickMovesThePlayerInsideTheScreenAndSnowSlides()
	{
		Load("Battle");
		exSpriteAnimation anim = Find<exSpriteAnimation>("PlayerSprite");
		Run("wait 0.2", "stick 1 0", "wait 1");
		AssertStickOverDpad();
		Assert.InRange(Player().position.x, 3.5f, 3.9f);
		Assert.True(anim.IsPlaying("Player_Walk"));
		Run("wait 4", "stick", "wait 0.5");
		Assert.Equal(14f, Player().position.x, 3);
		Assert.True(anim.IsPlaying("Player_Idle"));

		Battle.currentBattleIndex = 41;
		Battle.currentStage = Stage.snow;
		Load("Battle");
		Run("wait 0.2", "stick -1 0", "wait 1", "stick", "wait 0.5");
		Assert.True(Player().position.x < -4.5f);
		Run("wait 4");
		float stop = Player().position.x;
		Run("wait 1");
		Assert.Equal(stop, Player().position.x, 2);
	}

	/// Attack throws on the clip's event; ammo spent, shown, saved, refused when short; the weapon button cycles Default, perks and pick-ups; volleys fly apart.
	[Fact]
	public void AttackThrowsTheSelectedWeaponAndSpendsItsAmmo()
	{
		ManagerPlayerPrefs.SetBool("W4", true);
		ManagerPlayerPrefs.SetBool("DBW12", true);
		PlayerPrefs.SetInt("W4Ammo", 5);
		Battle.canBuildForts = false;
		Load("Battle");
		Run("press AttackBtn");
		Assert.Empty(Balloons());
		Run("wait 0.3");
		Assert.Single(Balloons());
		Run("wait 1.5");
		Assert.Contains("WeaponBtn: m16ccsoaker", Run("press WeaponBtn", "show"));
		Run("press AttackBtn", "wait 0.5");
		Assert.Equal(3, Balloons().Count(b => b.transform.parent == null));
		Assert.Contains("AmmoLabel: \"2\"", Run("show"));
		Assert.Equal(2, PlayerPrefs.GetInt("W4Ammo"));
		Run("wait 1.5", "press AttackBtn", "wait 0.5");
		Assert.Empty(Balloons());

		Object.Instantiate(Find<ManagerPowerUps>("Battle").trippleWaterBalloons, Player().position, Quaternion.identity);
		Assert.Contains("WeaponBtn: TrippleWaterBalloon", Run("wait 0.1", "show"));
		Run("press AttackBtn", "wait 0.3");
		Assert.Equal(3, Balloons().Length);
		float spread = Spread();
		Run("wait 0.3");
		Assert.True(Spread() > spread + 1f);
		Assert.Contains("WeaponBtn: Defualt", Run("press WeaponBtn", "show"));
		Assert.Contains("WeaponBtn: m16ccsoaker", Run("press WeaponBtn", "show"));
		Assert.Contains("WeaponBtn: shotgubnsoaker", Run("press WeaponBtn", "show"));
		Assert.Contains("WeaponBtn: TrippleWaterBalloon", Run("press WeaponBtn", "show"));
	}

	/// Kills are replaced until the battle's count, then the next battle is saved; battle 10 fades to the cafeteria with its weather and alert, clearing forts, power-ups and old ladies.
	[Fact]
	public void ClearingBattle9ChangesTheStageForBattle10()
	{
		ManagerPlayerPrefs.SetBool("Upgrade1", true);
		Battle.currentBattleIndex = 9;
		Load("Battle");
		Run("press PrevFortBtn", "press AddFortBtn", "wait 5");
		for (int kill = 1; kill <= 3; kill++)
		{
			Assert.Equal(3, Enemies().Length);
			Assert.Equal(9, Battle.currentBattleIndex);
			Enemies()[0].AddDamageToEnemy(Enemies()[0].health.health);
			if (kill < 3)
			{
				Run("wait 2");
			}
		}
		Object.Instantiate(Find<ManagerPowerUps>("Battle").life, new Vector3(8f, 0f, 6f), Quaternion.identity);
		Object.Instantiate(Find<ManagerOldLadies>("Battle").oldLady, new Vector3(12f, 0f, 6f), Quaternion.identity);
		Run("wait 2");
		Assert.Equal(10, Battle.currentBattleIndex);
		Assert.Equal(10, PlayerPrefs.GetInt("highestLevelReached"));
		Assert.InRange(Find<exSprite>("Bg").color.a, 0.1f, 0.9f);
		Assert.Equal("originalstage", Find<exSprite>("Bg").spriteName);
		string shown = Run("wait 1", "show");
		Assert.Equal("Maincafeteria", Find<exSprite>("Bg").spriteName);
		Assert.NotNull(GameObject.Find("CafeteriaEnv"));
		Assert.Null(GameObject.Find("BackyardEnv"));
		Assert.NotNull(GameObject.Find("Fog"));
		Assert.DoesNotContain("Fort ", shown);
		Assert.DoesNotContain("Powerup", shown);
		Assert.Null(GameObject.FindGameObjectWithTag("OldLady"));
		Assert.Contains("AlertLabel: \"Fog Alert\"", Run("wait 1.2", "show"));
		shown = Run("press SkipAlertBtn", "show");
		Assert.DoesNotContain("AlertLabel", shown);
		Assert.Contains("BattleLabel: \"BUILD FORTS\"", shown);
	}

	/// A kill reported while the clear is being handled starts no second battle, and the cleared battle's aliens, zombies and trucks leave the field.
	[Fact]
	public void LateKillsOfAClearedBattleStartOnlyTheNextOne()
	{
		Load("Battle");
		Find<Health>("Player").health = 20;
		Run("wait 5");
		ManagerEnemies foes = Find<ManagerEnemies>("Battle");
		Object.Instantiate(foes.alien, new Vector3(-8f, 0f, 12f), Quaternion.identity);
		Object.Instantiate(foes.zombie, new Vector3(8f, 0f, 12f), Quaternion.identity);
		Object.Instantiate(foes.toyTruck, new Vector3(13f, 0f, 12f), Quaternion.identity);
		Run("wait 0.5");
		Enemies()[0].AddDamageToEnemy(1);
		Run("wait 2");
		foreach (Ai kid in Enemies())
		{
			kid.AddDamageToEnemy(1);
			Run("wait 1");
		}
		Run("wait 1");
		string shown = Run("show");
		Assert.Equal(2, Battle.currentBattleIndex);
		Assert.DoesNotContain("Alien", shown);
		Assert.DoesNotContain("Zombie", shown);
		Assert.DoesNotContain("ToyTruck", shown);
		Assert.Contains("BattleLabel: \"BATTLE 2\"", Run("wait 4", "show"));
		Assert.Equal(2, PlayerPrefs.GetInt("highestLevelReached"));
	}

	/// Without forts: a foe still dying and a truck on the field when battle 50 clears leave with it, so the boss battle starts and its boss stays.
	[Fact]
	public void NoFortsClearOfBattle50LeavesTheBossBattleToItsBoss()
	{
		Battle.currentBattleIndex = 50;
		Battle.currentStage = Stage.garvyard;
		Battle.canBuildForts = false;
		Load("Battle");
		ManagerEnemies foes = Find<ManagerEnemies>("Battle");
		foes.battleData[49] = new BattleData { numOfBully = 0, numOfWerewolfs = 0, numOfAliens = 0, numOfToyTruck = 0, numOfZombie = 0 };
		Run("wait 8");
		Object.Instantiate(foes.weakKid, new Vector3(-6f, 0f, 12f), Quaternion.identity);
		Object.Instantiate(foes.toyTruck, new Vector3(13f, 0f, 12f), Quaternion.identity);
		Run("wait 0.5");
		Ai[] kids = Enemies();
		kids[0].AddDamageToEnemy(1);
		Run("wait 0.1");
		kids[1].AddDamageToEnemy(1);
		Run("wait 6");
		Assert.Equal(51, Battle.currentBattleIndex);
		Assert.Contains("Enemy BossEnemy", Run("show"));
		Assert.Equal("Battle", Application.loadedLevelName);
		Assert.Equal(51, PlayerPrefs.GetInt("highestLevelReached"));
	}

	/// Ai enemies walk at the player, one stops to attack the fort in its way; hits lower the health label, flash, flash forever at 1 and end the game at 0.
	[Fact]
	public void EnemiesAttackTheFortInTheWayAndHitThePlayerUntilGameOver()
	{
		Load("Battle");
		Run("press PrevFortBtn", "press PrevFortBtn", "press AddFortBtn", "wait 5");
		float z = Enemies()[0].transform.position.z;
		Run("wait 2");
		Assert.True(Enemies()[0].transform.position.z < z - 3f);
		Assert.Contains("HealthLabel: \"x 3\"", Until("Fort SmallFence(Clone) x 0 z -3.5 health 3"));
		Flash flash = Find<Flash>("Player");
		Until("HealthLabel: \"x 2\"");
		Assert.True(flash.IsFlashing());
		Assert.False(flash.flashForever);
		Until("HealthLabel: \"x 1\"");
		Assert.True(flash.flashForever);
		Run("wait 2");
		Assert.True(flash.IsFlashing());
		Until("HealthLabel: \"x 0\"");
		Assert.Null(GameObject.Find("GameOverPopup"));
		Run("wait 1.6");
		Assert.NotNull(GameObject.Find("GameOverPopup"));
	}

	/// Ammo: DBW12 costs 6, W4 3, freeze, triple and grenade 1, each refused when short and saved; the last triple or grenade removes its weapon.
	[Fact]
	public void AmmoSpendsEachWeaponsCostAndRefusesWhenShort()
	{
		PlayerPrefs.SetInt("DBW12_Ammo", 11);
		PlayerPrefs.SetInt("W4Ammo", 5);
		PlayerPrefs.SetInt("FreezeWaterBalloonAmmo", 1);
		Load("Battle");
		Ammo ammo = Find<Ammo>("Player");
		string[] keys = { "DBW12_Ammo", "W4Ammo", "FreezeWaterBalloonAmmo" };
		Weapon[] weapons = { Weapon.DBW12, Weapon.W4, Weapon.FreezeWaterBalloon };
		int[] left = { 5, 2, 0 };
		for (int i = 0; i < weapons.Length; i++)
		{
			Assert.True(ammo.HasAmmoFor(weapons[i]));
			Assert.False(ammo.HasAmmoFor(weapons[i]));
			Assert.Equal(left[i], PlayerPrefs.GetInt(keys[i]));
		}
		SelectWeapon select = Find<SelectWeapon>("Player");
		foreach (Weapon w in new[] { Weapon.TrippleWaterBalloon, Weapon.Grenade })
		{
			Assert.False(ammo.HasAmmoFor(w));
			select.AddWeapon(w);
			ammo.SetAmmoForWeapon(w, 2);
			Assert.True(ammo.HasAmmoFor(w));
			Assert.Equal(w, PlayerInputs.weapon);
			Assert.True(ammo.HasAmmoFor(w));
			Assert.Equal(Weapon.Defualt, PlayerInputs.weapon);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("grenadeAmmo"));
		Assert.Contains("WeaponBtn: Defualt", Run("press WeaponBtn", "show"));
	}

	/// Battle.LoadNextLevel: the stage follows the tens (1-9 backyard ... 40-49 snow, 50 on graveyard); the highest level is saved only upward, per mode.
	[Fact]
	public void LoadNextLevelPicksTheStageByTensAndSavesTheHighestLevelPerMode()
	{
		PlayerPrefs.SetInt("highestLevelReached", 30);
		Battle.canBuildForts = false;
		Load("Battle");
		Battle battle = Find<Battle>("Battle");
		int[] next = { 9, 10, 19, 20, 29, 30, 39, 40, 49, 50, 51 };
		Stage[] stages = { Stage.Backyard, Stage.Cafertia, Stage.Cafertia, Stage.street, Stage.street, Stage.desert, Stage.desert,
			Stage.snow, Stage.snow, Stage.garvyard, Stage.garvyard };
		for (int i = 0; i < next.Length; i++)
		{
			Battle.currentBattleIndex = next[i] - 1;
			battle.LoadNextLevel();
			Assert.Equal(next[i], Battle.currentBattleIndex);
			Assert.Equal(stages[i], Battle.currentStage);
			Assert.Equal(Math.Max(30, next[i]), PlayerPrefs.GetInt("highestLevelReached"));
		}
		BattleSelect1.isInExtremeMode = true;
		Battle.currentBattleIndex = 4;
		battle.LoadNextLevel();
		Assert.Equal(5, PlayerPrefs.GetInt("highestLevelReachedExtremeMode"));
		Assert.Equal(51, PlayerPrefs.GetInt("highestLevelReached"));
	}

	/// SelectFort: prev before the first fort wraps to the last, next after the last to the first; a removed fort steps the selection back, from index 1 to the first and from index 0 to the last, and an empty list keeps the last pick.
	[Fact]
	public void SelectFortWrapsBothWaysAndStepsBackOnRemoval()
	{
		Load("Battle");
		AddFortOnClick add = Find<AddFortOnClick>("AddFortBtn");
		SelectFort select = Find<SelectFort>("AddFortBtn");
		Run("press PrevFortBtn");
		Assert.Equal(FortType.TreeFort, add.fortToAdd);
		Run("press NextFortBtn", "press NextFortBtn", "press NextFortBtn");
		Assert.Equal(FortType.Mine, add.fortToAdd);
		FortType[] removed = { FortType.Mine, FortType.FootTrap, FortType.TreeFort, FortType.SmallFence, FortType.Catapult };
		FortType[] picked = { FortType.FootTrap, FortType.Catapult, FortType.SmallFence, FortType.Catapult, FortType.Catapult };
		for (int i = 0; i < removed.Length; i++)
		{
			select.RemoveFortFromSelection(removed[i]);
			Assert.Equal(picked[i], add.fortToAdd);
		}
	}
}
