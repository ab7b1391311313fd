/*
 * Game-wide enumerations for AI states, enemy, fort, perk, power-up and weapon kinds, screen
 * sides, stages and scenes.
 */
using UnityEngine;

public enum AiStateType
{
	Idle,
	Walk,
	Attack,
	Frezze,
	Destroy,
	AttackFort,
	Slap,
}

public enum EnemyType
{
	Alien,
	Bully,
	WeakKid,
	Werewolf,
	Zombie,
	ToyTruck,
    Boss,
	OldLady,
}

public enum FortType
{
	TreeFort,
	SmallFence,
	FootTrap,
	Catapult,
	Mine,
	TeacherDesk,
	Dumpster,
	SandCastle,
	SnowTree,
	Tombstone,
}

/// <summary>
/// HowToPlay loads Level.Battle by its ToString name, so these member names are used as scene
/// names.
/// </summary>
public enum Level
{
    MainMenu,
    BattleSelect1,
    BattleSelect2,
    Battle,
    Perks,
	Credits,
	HowToPlay,
	Congulations,
	Intro,
}

/// <summary>
/// Perk names also serve as keys for saved flags, since FlashLabel and ItemBtn read them through
/// ToString.
/// </summary>
public enum Perk
{
	Upgrade1,
	Upgrade2,
	Upgrade3,
	FreezeWaterBalloon,
	W4,
	DBW12,
}

public enum PowerUpType
{
	GrenadeWaterBalloon,
	GodMode,
	TippleWaterBalloons,
	W4Ammo,
	DBW12Ammo,
	FreezeWaterBalloonAmmo,
	CallPlane,
	Life,
}

public enum Side 
{
	Left,
    Right,
}

public enum Stage
{
	Backyard = 1,
	Cafertia = 10,
	street = 20,
	desert = 30,
	snow = 40,
	garvyard = 50,
}

public enum Weapon
{
	Defualt,
	FreezeWaterBalloon,
	DBW12,
	W4,
	Grenade,
	TrippleWaterBalloon,
	PlanePowerUp,
}
