using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Hurting enemies, forts and traps, zombies, toy trucks, old ladies, power-ups, the plane and
/// grenades; then the damage rules of Ai and Enemy.
/// </summary>
public class FightTests : GameTest
{
	/// <summary>
	/// Starts battle n on its stage without its own foes: the test brings them.
	/// </summary>
	void Fight(int battle = 1, Stage stage = Stage.Backyard, params string[] build)
	{
		Battle.currentBattleIndex = battle;
		Battle.currentStage = stage;
		Load("Battle");
		for (int i = 0; i < Foes.battleData.Length; i++)
		{
			Foes.battleData[i] = new BattleData { numOfWeakKid = 0, numOfBully = 0, numOfWerewolfs = 0, numOfAliens = 0, numOfToyTruck = 0, numOfZombie = 0 };
		}
		Run(build);
		Run("wait 5");
	}

	static ManagerEnemies Foes
	{
		get { return Find<ManagerEnemies>("Battle"); }
	}

	static GameObject Spawn(GameObject prefab, float x, float z)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, 0f, z), Quaternion.identity);
	}

	static AddFortOnClick Forts
	{
		get { return Find<Battle>("Battle").addFortOnClick; }
	}

	static GameObject BossBalloon
	{
		get { return Foes.boss.GetComponentInChildren<Attack>().projectileToUse; }
	}

	static string Sprite(Component c)
	{
		return c.GetComponentInChildren<exSprite>().spriteName;
	}

	static Transform Player
	{
		get { return GameObject.Find("Player").transform; }
	}

	static Ai Foe(Ai prefab, float x, float z)
	{
		return Spawn(prefab.gameObject, x, z).GetComponent<Ai>();
	}

	static int PlaneBalloons()
	{
		return Object.FindObjectsOfType(typeof(WaterBalloon)).Count(w => ((WaterBalloon)w).isPlaneWaterBalloon);
	}

	static float Z(Component c)
	{
		return c.transform.position.z;
	}

	/// <summary>
	/// Waits, up to two minutes, for ManagerPowerUps to drop a power-up of the type, then stands the player under it till it is caught.
	/// </summary>
	void Catch(PowerUpType type)
	{
		PowerUp up = null;
		for (int i = 0; i < 240 && up == null; i++)
		{
			Run("wait 0.5");
			up = Object.FindObjectsOfType(typeof(PowerUp)).Cast<PowerUp>().FirstOrDefault(p => p.type == type);
		}
		Assert.NotNull(up);
		Player.position = new Vector3(up.transform.position.x, 0f, -6f);
		for (int i = 0; i < 30 && up != null; i++)
		{
			Run("wait 0.5");
		}
		Assert.True(up == null);
	}

	/// A thrown balloon takes 1 off, a freeze balloon holds an enemy 5 s, and at 0 it dies, fades, goes and is counted.
	[Fact]
	public void ThrownBalloonsHurtFreezeAndKillEnemies()
	{
		ManagerPlayerPrefs.SetBool("FreezeWaterBalloon", true);
		Fight();
		Ai bully = Spawn(Foes.bully, 0f, 8f).GetComponent<Ai>();
		Run("press WeaponBtn", "press AttackBtn", "wait 1.5");
		float z = Z(bully);
		Run("wait 4");
		Assert.Equal(z, Z(bully));
		Run("wait 1");
		Assert.True(Z(bully) < z);
		Run("press WeaponBtn", "press AttackBtn", "wait 1");
		Assert.Equal(1, bully.health.health);
		Run("press AttackBtn", "wait 0.8");
		Assert.True(bully.anim.IsPlaying("Bully_Die"));
		Run("wait 0.7");
		Assert.InRange(bully.GetComponent<exSprite>().color.a, 0.2f, 0.8f);
		Run("wait 1");
		Assert.Null(GameObject.Find("Bully(Clone)"));
		Assert.Equal(2, Battle.currentBattleIndex);
	}

	/// A placed catapult throws at an enemy in range (2 off a werewolf), which throws back at the fort, and the catapult finishes it.
	[Fact]
	public void APlacedCatapultThrowsAtEnemiesInRange()
	{
		Fight(1, Stage.Backyard, "press AddFortBtn");
		Health fort = GameObject.FindGameObjectWithTag("Fort").GetComponent<Health>();
		Ai wolf = Spawn(Foes.werewolf, 0f, 8f).GetComponent<Ai>();
		Run("wait 2.4");
		Assert.Equal(1, wolf.health.health);
		Run("wait 1.3");
		Assert.Equal(3, fort.health);
		Run("wait 2.5");
		Assert.Null(GameObject.Find("Werewolf(Clone)"));
		Assert.Contains("Fort Catapult x 0 z -3.5 health 3", Run("show"));
	}

	/// Rule (14): a fort loses 1 to an enemy balloon and breaks at 0; boss balloons, trucks, zombies and the boss break it at once, other enemies don't; a broken fort shows its broken sprite, fades and goes.
	[Fact]
	public void FortsLoseHealthToBalloonsAndBreakAtOnceToHeavyFoes()
	{
		Fight();
		GameObject balloon = Foes.weakKid.GetComponent<Attack>().projectileToUse;
		GameObject[] foes = { BossBalloon, Foes.toyTruck, Foes.zombie, Foes.boss, Foes.weakKid, balloon };
		Fort[] forts = new Fort[foes.Length];
		for (int i = 0; i < foes.Length; i++)
		{
			forts[i] = Spawn(Forts.smallFence, 8f * (i % 3) - 8f, 6f - 6f * (i / 3)).GetComponent<Fort>();
			Spawn(foes[i], 8f * (i % 3) - 8f, 6f - 6f * (i / 3));
		}
		Run("wait 0.2");
		Assert.Equal("smallfencebroken smallfencebroken smallfencebroken smallfencebroken fence fence", string.Join(" ", forts.Select(Sprite)));
		Assert.Equal(3, forts[5].GetComponent<Health>().health);
		forts[5].GetComponent<Health>().health = 1;
		Spawn(balloon, 8f, 0f);
		Run("wait 0.5");
		Assert.Equal("smallfencebroken", Sprite(forts[5]));
		Assert.InRange(forts[5].GetComponent<exSprite>().color.a, 0.2f, 0.8f);
		Run("wait 1");
		Assert.Equal(new[] { false, false, false, false, true, false }, forts.Select(f => f != null).ToArray());
	}

	/// Rule (14): a catapult throws only at an enemy in its range, and no more once broken.
	[Fact]
	public void ACatapultThrowsOnlyInRangeAndStopsWhenBroken()
	{
		Fight();
		GameObject catapult = Spawn(Forts.catapult, 0f, 0f);
		Ai bully = Spawn(Foes.bully, 0f, 9f).GetComponent<Ai>();
		Run("wait 1");
		Assert.Equal(2, bully.health.health);
		Run("wait 1.5");
		Assert.Equal(1, bully.health.health);
		Spawn(BossBalloon, 0f, 0f);
		Run("wait 3");
		Assert.Equal("catapultbroken", Sprite(catapult.transform));
		Assert.Equal(1, bully.health.health);
	}

	/// Rule (14): a foot trap springs on an enemy and breaks on a balloon, a mine shows the stage's sprite and goes off under an enemy, and a tombstone's stones stand alone.
	[Fact]
	public void TrapsSpringOrBreakAndTombstonesStandAlone()
	{
		PlayerPrefs.SetString("RandomWeather", "none");
		Fight(1, Stage.garvyard, "press PrevFortBtn", "press AddFortBtn");
		GameObject sprung = Spawn(Forts.footTrap, -8f, 4f), broken = Spawn(Forts.footTrap, 0f, 4f), mine = Spawn(Forts.mine, 8f, 4f);
		Run("wait 0.1");
		Assert.Equal("Mine_Graveyard", Sprite(mine.transform));
		Ai trapped = Spawn(Foes.bully, -8f, 4f).GetComponent<Ai>(), mined = Spawn(Foes.bully, 8f, 4f).GetComponent<Ai>();
		Spawn(Foes.weakKid.GetComponent<Attack>().projectileToUse, 0f, 4f);
		Run("wait 0.2");
		Assert.Equal("foottrapsprung brokentrap", Sprite(sprung.transform) + " " + Sprite(broken.transform));
		Assert.Equal("0 1", trapped.health.health + " " + mined.health.health);
		Assert.True(mine.GetComponentInChildren<exSpriteAnimation>().IsPlaying("WaterBalloon_Expl"));
		Run("wait 1.5");
		Assert.True(sprung == null && broken == null && mine == null);
		Assert.Equal(3, Run("show").Split("Fort TombstoneFort").Length - 1);
		Spawn(BossBalloon, 3f, -3.5f);
		Run("wait 1.5");
		Assert.Equal(2, Run("show").Split("Fort TombstoneFort").Length - 1);
	}

	/// A zombie chases the player and explodes on it, which ends the game.
	[Fact]
	public void AZombieChasesThePlayerAndItsExplosionEndsTheGame()
	{
		Fight();
		GameObject zombie = Spawn(Foes.zombie, 6f, 8f);
		Run("wait 2");
		Assert.True(zombie.transform.position.x < 6f && Z(zombie.transform) < 8f);
		Run("wait 4");
		Assert.Null(GameObject.Find("Zombie(Clone)"));
		Assert.True(Battle.isGameOver);
		Run("wait 1.5");
		Assert.NotNull(GameObject.Find("GameOverPopup"));
	}

	/// Rule (15): in god mode a zombie explodes on the player without ending the game; one explodes on a fort; two balloons kill one; their kills clear the battle once.
	[Fact]
	public void ZombiesExplodeOnGodsAndFortsAndDieToHits()
	{
		Fight();
		Find<GodMode>("Player").EnterGodMode();
		GameObject onPlayer = Spawn(Foes.zombie, 0f, -6f), onFort = Spawn(Foes.zombie, 8f, 6f), hit = Spawn(Foes.zombie, -8f, 6f);
		Spawn(Forts.smallFence, 8f, 6f);
		GameObject balloon = Find<PlayerInputs>("Player").waterBalloon;
		Spawn(balloon, -8f, 6f);
		Run("wait 0.1");
		Spawn(balloon, -8f, 6f);
		Run("wait 2");
		Assert.False(Battle.isGameOver);
		Assert.True(onPlayer == null && onFort == null && hit == null);
		Assert.Equal(2, Battle.currentBattleIndex);
	}

	/// A toy truck drives down, kills an enemy in its way, takes 12 off the player and counts as a kill when it leaves the screen.
	[Fact]
	public void AToyTruckRunsOverEnemiesAndThePlayerAndCountsWhenGone()
	{
		Fight();
		Find<Health>("Player").health = 20;
		Ai kid = Foe(Foes.weakKid.GetComponent<Ai>(), 0f, 4f);
		Spawn(Foes.toyTruck, 0f, 10f);
		Run("wait 2.1");
		Assert.Equal(0, kid.health.health);
		Player.position = new Vector3(0f, 0f, -3f);
		Assert.Contains("label GUI/HealthLabel: \"x 8\"", Run("wait 0.8", "show"));
		Run("wait 0.6");
		Assert.Equal(2, Battle.currentBattleIndex);
		Run("wait 5");
		Spawn(Foes.toyTruck, 8f, 10f);
		Run("wait 5.5");
		Assert.Null(GameObject.Find("ToyTruck(Clone)"));
		Assert.Equal(3, Battle.currentBattleIndex);
	}

	/// Rule (16): a freeze balloon stops a toy truck for 5 s, then it drives on at its own speed, whatever another frozen truck's.
	[Fact]
	public void AFrozenToyTruckStopsFiveSeconds()
	{
		Fight();
		GameObject truck = Spawn(Foes.toyTruck, 8f, 8f), fast = Spawn(Foes.toyTruck, -8f, 8f);
		fast.GetComponent<ToyTruck>().speed = 8f;
		Run("wait 0.1");
		truck.SendMessage("OnTriggerEnter", Thing("FreezeWaterBalloon"));
		Run("wait 1");
		fast.SendMessage("OnTriggerEnter", Thing("FreezeWaterBalloon"));
		float z = Z(truck.transform);
		Run("wait 3.8");
		Assert.Equal(z, Z(truck.transform));
		Run("wait 1");
		Assert.InRange(Z(truck.transform), z - 4f, z - 2f);
		Run("wait 1");
		Assert.Equal("4 8", truck.GetComponent<ToyTruck>().speed + " " + fast.GetComponent<ToyTruck>().speed);
	}

	/// From the cafeteria on, old ladies cross the screen, the first one ever with its warning; hitting one with a thrown balloon costs the player 1.
	[Fact]
	public void OldLadiesCrossTheScreenAndHittingOneCostsALife()
	{
		Fight(11, Stage.Cafertia);
		Run("wait 4.5");
		Transform lady = GameObject.Find("OldLady(Clone)").transform;
		string shown = Run("show");
		Assert.Contains("label OldLady(Clone)/AvoidLabel: \"DON'T HIT THE OLD LADIES!\"", shown);
		Assert.Contains("OldLady OldLady(Clone) x", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("isAvoidLabelShown"));
		Run("wait 3");
		Player.position = new Vector3(lady.position.x - 1.4f, 0f, lady.position.z - 2f);
		Run("press AttackBtn", "wait 1");
		Assert.Contains("label GUI/HealthLabel: \"x 2\"", Run("show"));
		Run("wait 2");
		Assert.Null(GameObject.Find("OldLady(Clone)"));
		Run("wait 12");
		Assert.NotNull(GameObject.Find("OldLady(Clone)"));
		Assert.DoesNotContain("AvoidLabel", Run("show"));
	}

	/// Rule (17): no old ladies in the backyard; plane and catapult balloons, traps and trucks knock one over at no cost, and the remover takes her away.
	[Fact]
	public void OnlyThePlayersOwnBalloonsCostALife()
	{
		Fight();
		Run("wait 10");
		Assert.Null(GameObject.Find("OldLady(Clone)"));
		GameObject prefab = Find<ManagerOldLadies>("Battle").oldLady;
		string[] tags = { "PlaneWaterBalloon", "CatapultWaterBalloon", "FootTrap", "Mine", "ToyTruck", "OldLadyRemoveTrigger" };
		GameObject[] ladies = tags.Select((t, i) => Spawn(prefab, 10f, 8f - 3f * i)).ToArray();
		Run("wait 0.1");
		for (int i = 0; i < tags.Length; i++)
		{
			ladies[i].SendMessage("OnTriggerEnter", Thing(tags[i]));
		}
		Run("wait 0.1");
		Assert.Equal("5 1", ladies.Count(l => l != null && !l.GetComponent<OldLady>().enabled) + " " + ladies.Count(l => l == null));
		Run("wait 2");
		Assert.True(ladies.All(l => l == null));
		Assert.Contains("Player Player x 0 z -6 health 3", Run("show"));
	}

	/// Power-ups drop from the top at random times, picked from all eight, and fall; the player who catches one gets its effect (here DBW12 ammo).
	[Fact]
	public void APowerUpDropsAndTheCatchGivesItsEffect()
	{
		PlayerPrefs.SetInt("DBW12_Ammo", 0);
		Fight();
		Assert.Null(GameObject.FindGameObjectWithTag("Powerup"));
		Run("wait 10");
		PowerUp up = GameObject.FindGameObjectWithTag("Powerup").GetComponent<PowerUp>();
		float z = Z(up);
		Run("wait 1");
		Assert.True(Z(up) < z);
		Catch(PowerUpType.DBW12Ammo);
		Assert.Equal(36, PlayerPrefs.GetInt("DBW12_Ammo"));
	}

	/// Rule (18): god mode keeps the player from harm and faster for its time, then all is as before.
	[Fact]
	public void GodModeProtectsAndSpeedsThePlayerForItsTime()
	{
		Fight();
		Spawn(Find<ManagerPowerUps>("Battle").godMode, 0f, -6f);
		Run("wait 0.1");
		Assert.Equal(7f, Find<MoveController>("Player").speed);
		Find<Player>("Player").AddDamageToPlayer(1);
		Run("wait 9.7");
		Find<Player>("Player").AddDamageToPlayer(1);
		Assert.Contains("label GUI/HealthLabel: \"x 3\"", Run("show"));
		Run("wait 0.3");
		Find<Player>("Player").AddDamageToPlayer(1);
		Assert.Contains("label GUI/HealthLabel: \"x 2\"", Run("show"));
		Assert.Equal(3.75f, Find<MoveController>("Player").speed);
	}

	/// Rule (18): each power-up the player touches gives its effect: life +12, triple and grenade with their ammo, W4, DBW12 and freeze ammo, the plane.
	[Fact]
	public void PowerUpsGiveWeaponsAmmoAndLife()
	{
		foreach (string key in new[] { "W4Ammo", "DBW12_Ammo", "FreezeWaterBalloonAmmo" })
		{
			PlayerPrefs.SetInt(key, 0);
		}
		Fight();
		ManagerPowerUps ups = Find<ManagerPowerUps>("Battle");
		string weapons = "";
		foreach (GameObject up in new[] { ups.life, ups.trippleWaterBalloons, ups.grenadeWaterBalloon, ups.w4Ammo, ups.DBW12Ammo, ups.freezeWaterBalloonAmmo, ups.callPlane })
		{
			Spawn(up, 0f, -6f);
			Run("wait 0.1");
			weapons += PlayerInputs.weapon + " ";
		}
		Assert.Equal("Defualt TrippleWaterBalloon Grenade Grenade Grenade Grenade PlanePowerUp ", weapons);
		Assert.Equal("10 5 36 36 10", string.Join(" ", new[] { "trippleWaterBalloonAmmo", "grenadeAmmo", "W4Ammo", "DBW12_Ammo", "FreezeWaterBalloonAmmo" }.Select(k => PlayerPrefs.GetInt(k))));
		Assert.Contains("label GUI/HealthLabel: \"x 15\"", Run("show"));
		Assert.Null(GameObject.FindGameObjectWithTag("Powerup"));
	}

	/// Rule (18): power-ups stop dropping when a battle is won and at game over, and those left stop where they are and can't be taken.
	[Fact]
	public void PowerUpsStopAtBattleEndAndGameOver()
	{
		Fight();
		ManagerPowerUps ups = Find<ManagerPowerUps>("Battle");
		Assert.True(ups.IsInvoking("AddPowerUp"));
		Find<Battle>("Battle").OnEnemyDestroyed();
		Assert.False(ups.IsInvoking("AddPowerUp"));
		Run("wait 5.5");
		Assert.True(ups.IsInvoking("AddPowerUp"));
		GameObject life = Spawn(ups.life, 8f, 8f);
		Find<Player>("Player").AddDamageToPlayer(3);
		Run("wait 2");
		Assert.False(ups.IsInvoking("AddPowerUp"));
		float z = Z(life.transform);
		Run("wait 1");
		Assert.Equal(z, Z(life.transform));
		life.transform.position = Player.position;
		Run("wait 0.1");
		Assert.True(life != null);
	}

	/// The plane power-up calls the plane for its time: it flies over and back in from the edges across the screen, drop points let its balloons fall, the timer counts down, then the weapon leaves the list.
	[Fact]
	public void ThePlaneDropsBalloonsForItsTimeThenLeavesTheWeapons()
	{
		Fight();
		Catch(PowerUpType.CallPlane);
		Assert.Contains("sprite GUI/WeaponBtn: PlanePowerUp", Run("show"));
		Run("press AttackBtn", "wait 1");
		string shown = Run("show");
		Assert.Contains("label GUI/PlaneTimerLabel: \"9\"", shown);
		Assert.Contains("Plane Plane x 0", shown);
		Assert.True(PlaneBalloons() > 0);
		PlaneScript plane = Find<PlaneScript>("Plane");
		bool gone = false, overCentre = false;
		for (int i = 0; i < 85; i++)
		{
			Run("wait 0.1");
			gone |= !plane.trailRender1.enabled;
			overCentre |= gone && plane.trailRender1.enabled && Mathf.Abs(plane.transform.position.x) < 2f && Mathf.Abs(Z(plane)) < 2f;
		}
		Assert.True(overCentre);
		Assert.Equal(Weapon.PlanePowerUp, PlayerInputs.weapon);
		Run("wait 1");
		Assert.Contains("sprite GUI/WeaponBtn: Defualt", Run("show"));
		Run("wait 5");
		Assert.Null(GameObject.Find("Plane"));
	}

	/// Rule (19): a plane balloon kills the enemy it falls on, and the battle thus cleared ends the plane before its time.
	[Fact]
	public void ClearingTheBattleEndsThePlaneEarly()
	{
		Fight();
		Spawn(Find<ManagerPowerUps>("Battle").callPlane, 0f, -6f);
		Ai bully = Foe(Foes.bully.GetComponent<Ai>(), 0f, -0.5f);
		Run("wait 0.1", "press AttackBtn", "wait 4");
		Assert.True(bully.health.health < 0);
		Assert.Equal(2, Battle.currentBattleIndex);
		Assert.Equal(Weapon.Defualt, PlayerInputs.weapon);
		Assert.False(Find<CallPlaneInput>("Player").IsActivated);
	}

	/// A grenade power-up gives grenades, and a thrown grenade kills an enemy outright.
	[Fact]
	public void AThrownGrenadeKillsAnEnemyOutright()
	{
		Fight();
		Catch(PowerUpType.GrenadeWaterBalloon);
		Ai wolf = Foe(Foes.werewolf.GetComponent<Ai>(), Player.position.x, 2f);
		Run("press AttackBtn", "wait 1");
		Assert.Contains("label GUI/AmmoLabel: \"4\"", Run("show"));
		Assert.True(wolf.health.health <= 0);
		Run("wait 2");
		Assert.Null(GameObject.Find("Werewolf(Clone)"));
	}

	/// Rule (13, 20): what a hit takes off an Ai enemy by tag and type: balloon 1, plane balloon 100, catapult 2 off a werewolf and 1 off others, foot trap all off a trap-killed type and 1 off the boss, mine and lightning 1, truck and grenade all, grenade 2 off the boss, others nothing.
	[Fact]
	public void AiEnemiesTakeDamageByTagAndType()
	{
		Load("Battle");
		Ai bully = Foes.bully.GetComponent<Ai>(), wolf = Foes.werewolf.GetComponent<Ai>(), boss = Foes.boss.GetComponentInChildren<Ai>();
		(Ai foe, string tag)[] hits = { (bully, "PlayerWaterBalloon"), (bully, "PlaneWaterBalloon"), (bully, "CatapultWaterBalloon"),
			(wolf, "CatapultWaterBalloon"), (boss, "CatapultWaterBalloon"), (bully, "FootTrap"), (boss, "FootTrap"), (bully, "Mine"),
			(bully, "Lighting"), (bully, "ToyTruck"), (bully, "Grenade"), (boss, "Grenade"), (bully, "EnemyWaterBalloon") };
		Ai[] foes = hits.Select((h, i) => Foe(h.foe, 2f * i - 14f, 30f)).ToArray();
		Run("wait 0.1");
		string taken = string.Join(" ", hits.Select((h, i) => {
			foes[i].health.health = 50;
			foes[i].OnTriggerEnter(Thing(h.tag));
			return 50 - foes[i].health.health; }));
		Assert.Equal("1 100 1 2 1 50 1 1 1 50 50 2 0", taken);
	}

	/// Rule (13): a frozen Ai enemy ignores another freeze and walks again 5 s after the first; a dying one takes no more hits and counts once; none is hurt once the player is dead.
	[Fact]
	public void FrozenEnemiesIgnoreFreezeAndTheDeadTakeNoHits()
	{
		Fight();
		Ai bully = Foe(Foes.bully.GetComponent<Ai>(), 0f, 8f), dying = Foe(Foes.bully.GetComponent<Ai>(), 8f, 8f);
		Run("wait 0.1");
		bully.OnTriggerEnter(Thing("FreezeWaterBalloon"));
		Run("wait 3");
		Assert.IsType<FreezeAiState>(bully.currentAiState);
		bully.OnTriggerEnter(Thing("FreezeWaterBalloon"));
		Run("wait 2.2");
		Assert.IsType<Walk>(bully.currentAiState);
		dying.OnTriggerEnter(Thing("ToyTruck"));
		dying.OnTriggerEnter(Thing("Mine"));
		Run("wait 2");
		Assert.Equal(0, dying.health.health);
		Assert.Equal(2, Battle.currentBattleIndex);
		Ai late = Foe(Foes.bully.GetComponent<Ai>(), -8f, 8f);
		Find<Player>("Player").AddDamageToPlayer(3);
		late.OnTriggerEnter(Thing("PlayerWaterBalloon"));
		Assert.Equal(2, late.health.health);
	}

	/// Rule (12): two aliens in range each throw at their own pace, the 0.8 s clip's middle and then its 1 s wait: at 0.4, 2.2, 4 and 5.8 s, 8 hits in all.
	[Fact]
	public void AliensInRangeEachThrowAtTheirOwnPace()
	{
		Fight();
		Find<Health>("Player").health = 50;
		Spawn(Foes.alien, -2f, -2f);
		Spawn(Foes.alien, 2f, -2f);
		Run("wait 6.3");
		Assert.Equal(42, Find<Health>("Player").health);
	}

	/// Rule (13): what a hit does to an alien (Enemy): balloon, catapult, foot trap, mine and lightning 1, plane balloon 100, a truck kills it at any health, a freeze holds it, others nothing.
	[Fact]
	public void AliensTakeDamageByTag()
	{
		Load("Battle");
		string[] tags = { "PlayerWaterBalloon", "PlaneWaterBalloon", "CatapultWaterBalloon", "FootTrap", "Mine", "Lighting", "ToyTruck", "FreezeWaterBalloon", "EnemyWaterBalloon" };
		Enemy[] aliens = tags.Select((t, i) => Spawn(Foes.alien, 2f * i - 8f, 30f).GetComponent<Enemy>()).ToArray();
		Run("wait 0.1");
		string taken = string.Join(" ", tags.Select((t, i) => {
			aliens[i].GetComponent<Health>().health = 50;
			aliens[i].SendMessage("OnTriggerEnter", Thing(t));
			return 50 - aliens[i].GetComponent<Health>().health; }));
		Assert.Equal("1 100 1 1 1 1 0 0 0", taken);
		Assert.Equal("True False True True True True False False True", string.Join(" ", aliens.Select(a => a.enabled)));
	}
}
