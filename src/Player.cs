/*
 * Runs the player's health, power-up pickups and game over, and keeps the player inside the battle
 * area. Start sets health from the highest saved upgrade, OnTriggerEnter sends hits to
 * AddDamageToPlayer or AddPowerUp, and damage down to zero starts GameOver. The static
 * Battle.isGameOver flag is shared with other scripts and stops further damage once set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Player : MonoBehaviour
{
	public float size = 2;
	public UILabel healthUILabel;
	public Joystick joystick;
	
	public AudioClip gameOverAudioToPlay;
	public AudioClip hitAudioToPlay;
	public AudioClip powerUpAudioToPlay;

	// Use this for initialization
	
	void Awake()
	{
		// A non-zero saved position from HowToPlay places the player there; zero means none was
		// saved.
		if(HowToPlay.howToPlayPos != Vector3.zero)
		{
			transform.position = HowToPlay.howToPlayPos;
		}
	}
	
	void Start()
	{
		Health health = GetComponent<Health>();
		// The highest unlocked upgrade wins: 12, 9 or 6 health; with none, health keeps its value
		// from the Health component. Extreme mode always gives 1.
		if(!BattleSelect1.isInExtremeMode)
		{
			if(ManagerPlayerPrefs.GetBool(Perk.Upgrade3.ToString()))
			{
				health.health = 12;
			}
			else if(ManagerPlayerPrefs.GetBool(Perk.Upgrade2.ToString()))
			{
				health.health = 9;
			}
			else if(ManagerPlayerPrefs.GetBool(Perk.Upgrade1.ToString()))
			{
				health.health = 6;
			}
		}
		else
		{
			health.health = 1;
		}
		healthUILabel.text = "x " + health.health.ToString();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!enabled)
		{
			return;
		}
		
		switch(other.tag)
		{
		case "Powerup":
			
			PowerUp powerUpScript = other.GetComponent<PowerUp>();
			AddPowerUp(powerUpScript.type);
			break;
		case "EnemyWaterBalloon":
			
			PlayerDamage damage = other.GetComponent<PlayerDamage>();
			if(damage != null)
			{
				AddDamageToPlayer(damage.damageAmount);
			}
			break;
		// Touching a zombie ends the game outright unless god mode is on.
		case "Zombie":
			
			GodMode godMode = GetComponent<GodMode>();
			if(!godMode.isInGodMode)
			{
				StartCoroutine("GameOver");
			}
			break;
		case "ToyTruck":
			// A toy truck deals 12 damage.
			AddDamageToPlayer(12);
			break;
		case "Lighting":
			AddDamageToPlayer(1);
			break;
		}
	}
	
	void AddPowerUp(PowerUpType type)
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.PlayAudio(powerUpAudioToPlay);
		}
		
		Ammo ammo = GetComponent<Ammo>();
		
		switch(type)
		{
		case PowerUpType.CallPlane:
			SelectWeapon selectWeapon = GetComponent<SelectWeapon>();
			selectWeapon.AddWeapon(Weapon.PlanePowerUp);
			break;
		case PowerUpType.DBW12Ammo:
			// DBW12 and W4 pickups only set ammo; the grenade and triple-balloon pickups also add
			// their weapon.
			ammo.SetAmmoForWeapon(Weapon.DBW12, 36);
			break;
		case PowerUpType.FreezeWaterBalloonAmmo:
			ammo.SetAmmoForWeapon(Weapon.FreezeWaterBalloon, 10);
			break;
		case PowerUpType.GodMode:
			GodMode godMode = GetComponent<GodMode>();
			godMode.EnterGodMode();
			break;
		case PowerUpType.GrenadeWaterBalloon:
			selectWeapon = GetComponent<SelectWeapon>();
			selectWeapon.AddWeapon(Weapon.Grenade);
			ammo.SetAmmoForWeapon(Weapon.Grenade, 5);
			break;
		case PowerUpType.Life:
			Health health = GetComponent<Health>();
			// After adding 12 health, any flashing is stopped and the endless flag cleared, since
			// at 1 health the player is left flashing forever.
			health.AddHealth(12);
			healthUILabel.text = "x " + health.health.ToString();
			
			Flash flash = GetComponent<Flash>();
			if(flash.IsFlashing())
			{
				if(flash.flashForever)
				{
					flash.flashForever = false;
				}
				flash.StopFlashing();
			}
			break;
		case PowerUpType.TippleWaterBalloons:
			selectWeapon = GetComponent<SelectWeapon>();
			selectWeapon.AddWeapon(Weapon.TrippleWaterBalloon);
			ammo.SetAmmoForWeapon(Weapon.TrippleWaterBalloon, 10);
			break;
		case PowerUpType.W4Ammo:
			ammo.SetAmmoForWeapon(Weapon.W4, 36);
			break;
		}
	}
	
	/// <summary>
	/// Does nothing after game over or while Health is disabled. Above 1 health it flashes once, at
	/// 1 it flashes until healed, at 0 or below it starts GameOver: from 3, a hit of 2 leaves 1 and
	/// starts the endless flash.
	/// </summary>
	public void AddDamageToPlayer(int amount)
	{
		if(!Battle.isGameOver)
		{
			if(SoundManager.instance != null)
			{
				SoundManager.instance.PlayAudio(hitAudioToPlay);
			}
			Health health = GetComponent<Health>();
			
			// If Health script is active
			if(health.enabled)
			{
				health.AddDamage(amount);
				healthUILabel.text = "x " + health.health.ToString();
				
				// Add flash
				Flash flash = GetComponent<Flash>();
				if(health.health > 1)
				{
					flash.FlashSprite();
				}
				else if(health.health > 0 && health.health <= 1)
				{
					flash.flashForever = true;
					flash.FlashSprite();
				}
				else if(health.health <= 0)
				{
					StartCoroutine("GameOver");
				}
			}
		}
	}
	
	public IEnumerator GameOver()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.PlayAudio(gameOverAudioToPlay);
		}
		// Set first so hits during the death animation are ignored by AddDamageToPlayer.
		Battle.isGameOver = true;
		joystick.enabled = false;
		healthUILabel.text = "x 0";
		
		// Input, movement, this component and the collider are all switched off so the player
		// neither moves nor takes new triggers while the animation plays.
		enabled = false;
		MoveController moveController = GetComponent<MoveController>();
		moveController.enabled = false;
		
		collider.enabled = false;
		
		PlayerInputs playerInputs = GetComponent<PlayerInputs>();
		playerInputs.enabled = false;
		
		exSpriteAnimation anim = GetComponentInChildren<exSpriteAnimation>();
		Flash flash = GetComponent<Flash>();
		flash.StopFlashing();
		
		anim.Play("Player_GameOver");
		
		while(anim.IsPlaying("Player_GameOver"))
		{
			yield return null;
		}
		
		// Battle is told only after the game-over animation has finished.
		Battle.instance.OnGameOver();
	}
	
	/// <summary>
	/// Clamping in LateUpdate runs after the frame's movement, so the corrected position is what
	/// gets drawn.
	/// </summary>
	void LateUpdate()
	{
		ClampPos();
	}
	
	void ClampPos()
	{
		Vector3 pos = transform.position;
		// Keeps the player's whole body inside the battle area: with width 20 and size 2, x is
		// held between -9 and 9.
		pos.x = Mathf.Clamp(pos.x, -Battle.width/2f + size/2f, Battle.width/2f - size/2f);
		pos.z = Mathf.Clamp(pos.z, -Battle.height/2f + size/2f, Battle.height/2f - size/2f);
		
		transform.position = pos;
	}
}
