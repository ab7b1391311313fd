/*
 * Shows a one-time unlock popup after specific battles and applies the chosen perk when its button
 * is pressed. CheckIfPerksUnlocked matches the current battle index against a fixed table, skips
 * perks already stored in player prefs, fills the popup through UpdatePerkPopup and shows it. The
 * perk is remembered in perkToActivate until OnActivateNowBt saves it, hides the popup and loads
 * the next level. The button handler is attached only while this component is enabled.
 */
using UnityEngine;


public class ManagerPerksPopup : MonoBehaviour
{
	// If you nedd to add more perks make sure each member of the enum is the name which corresponds
	// to the prefs name
	
	public GameObject perkPopup;
	public UILabel titleLabel;
	public UISlicedSprite sprite1;
	public UISlicedSprite sprite2;
	public UISlicedSprite sprite3;
	public UILabel messageLabel;
	public GameObject activateNowBt;
	/// <summary>
	/// Set by UpdatePerkPopup and read by the button handler, so the popup must be filled before
	/// the button can be pressed.
	/// </summary>
	Perk perkToActivate;
	
	public UILabel ammoLabel;
	
	public AudioClip audioToPlay;

	void OnEnable()
	{
		if(activateNowBt != null)
		{
			UIEventListener.Get(activateNowBt).onPress += OnActivateNowBt;
		}
	}
	
	void OnDisable()
	{
		if(activateNowBt != null)
		{
			UIEventListener.Get(activateNowBt).onPress -= OnActivateNowBt;
		}
	}
	
	/// <summary>
	/// Returns true only when a popup was filled for the current battle, so the caller knows the
	/// popup has been shown. Battles 9, 19, 29, 34, 39 and 44 each offer one perk; any other index,
	/// or a perk already unlocked, returns false and leaves the popup hidden.
	/// </summary>
	public bool CheckIfPerksUnlocked()
	{
		bool perkUnlocked = false;

		if(Battle.currentBattleIndex == 9)
		{
			// check if perk is already unlocked
			if(!ManagerPlayerPrefs.GetBool("Upgrade1"))
			{

				UpdatePerkPopup("You Have Unlocked Upgrade 1", "shoegreen", "glovesgreen", "vestgreen",
					"INCREASE MOVE SPEED 1X.\nINCREASE THROW SPEED 1X.\nINCREASE LIFE 3X.", Perk.Upgrade1, string.Empty);

				perkUnlocked = true;
			}
		}
		else if(Battle.currentBattleIndex == 19)
		{
			// check if perk is already unlocked
			if(!ManagerPlayerPrefs.GetBool("Upgrade2"))
			{
				
				UpdatePerkPopup("You Have Unlocked Upgrade 2", "shoeblue", "glovesblue", "vestblue",
					"INCREASE MOVE SPEED 2X.\nINCREASE THROW SPEED 2X.\nINCREASE LIFE 3X.", Perk.Upgrade2, string.Empty);
				
				perkUnlocked = true;
			}
		}
		else if(Battle.currentBattleIndex == 29)
		{
			// check if perk is already unlocked
			if(!ManagerPlayerPrefs.GetBool("Upgrade3"))
			{
				
				UpdatePerkPopup("You Have Unlocked Upgrade 3", "shoegold", "glovesgold", "vestgold",
					"INCREASE MOVE SPEED 3X.\nINCREASE THROW SPEED 3X.\nINCREASE LIFE 3X.", Perk.Upgrade3, string.Empty);
				
				perkUnlocked = true;
			}
		}
		else if(Battle.currentBattleIndex == 34)
		{
			// check if perk is already unlocked
			if(!ManagerPlayerPrefs.GetBool("FreezeWaterBalloon"))
			{
				
				// Weapon perks use only the middle sprite; the empty names hide the other two, and
				// the last argument fills the ammo label.
				UpdatePerkPopup("You Have Unlocked Freeze\nWater Balloons", string.Empty, "FreezeWaterBal 1", string.Empty,
					"FREEZES ENEMIES FOR\n5 SECONDS\n 10 ARE AVAILABLE", Perk.FreezeWaterBalloon, "10");
				
				perkUnlocked = true;
			}
		}
		else if(Battle.currentBattleIndex == 39)
		{
			// check if perk is already unlocked
			if(!ManagerPlayerPrefs.GetBool("DBW12"))
			{
				
				UpdatePerkPopup("You Have Unlocked DBW12", string.Empty, "shotgubnsoaker", string.Empty,
					"SHOOTS 6 WATER BALLOONS\nIN QUICK SUCCESSION\n 100 ARE AVAILABLE", Perk.DBW12, "36");
				
				perkUnlocked = true;
			}
		}
		else if(Battle.currentBattleIndex == 44)
		{
			// check if perk is already unlocked
			if(!ManagerPlayerPrefs.GetBool("W4"))
			{
					
					UpdatePerkPopup("You Have Unlocked W4", string.Empty, "m16ccsoaker", string.Empty,
						"SHOOTS 3 WATER BALLOONS\nIN QUICK SUCCESSION\n 100 ARE AVAILABLE", Perk.W4, "36");
					
					perkUnlocked = true;
			}
		}

		if(perkUnlocked && perkPopup != null)
		{
			perkPopup.SetActive(true);
		}
		
		return perkUnlocked;
	}
	
	/// <summary>
	/// An empty sprite name hides that sprite and an empty ammo string hides the ammo label, so one
	/// popup layout serves both the three-item upgrades and the single weapon perks.
	/// </summary>
	void UpdatePerkPopup(string title, string s1, string s2, string s3, string message, Perk perk, string ammo)
	{
		if(titleLabel != null)
		{
			titleLabel.text = title;
		}
		
		SetSprite(sprite1, s1);
		SetSprite(sprite2, s2);
		SetSprite(sprite3, s3);

		if(messageLabel != null)
		{
			messageLabel.text = message;
		}

		perkToActivate = perk;
		
		if(ammoLabel != null)
		{
			if(ammo.Length > 0)
			{
				ammoLabel.text = ammo;
				ammoLabel.enabled = true;
			}
			else
			{
				ammoLabel.enabled = false;
			}
		}
	}
	
	void SetSprite(UISlicedSprite sprite, string spriteName)
	{
		if(sprite != null)
		{
			if(spriteName.Length > 0)
			{
				sprite.spriteName = spriteName;
				sprite.enabled = true;
			}
			else
			{
				sprite.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Acts on press only, not release. The perk's enum name is the pref key, so the unlock is
	/// stored before the next level loads.
	/// </summary>
	void OnActivateNowBt(GameObject go, bool isDown)
	{
		if(isDown)
		{
			if(SoundManager.instance != null)
			{
				SoundManager.instance.PlayAudio(audioToPlay);
			}
			
			ManagerPlayerPrefs.SetBool(perkToActivate.ToString(), true);
			
			perkPopup.SetActive(false);
			Battle.instance.LoadNextLevel();
			
			// The three upgrade perks also refill the player now: 6, 9 or 12 health, or 1 in
			// extreme mode, matching what Player.Start sets on later loads. Flashing is stopped
			// and the endless flash flag cleared, since a low-health player may have been flashing
			// forever.
			switch(perkToActivate)
			{
			case Perk.Upgrade1:
				GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
				
				Health health = playerGO.GetComponent<Health>();
				if(!BattleSelect1.isInExtremeMode)
					health.health = 6;
				else
					health.health = 1;
				Player player = playerGO.GetComponent<Player>();
				player.healthUILabel.text = "x " + health.health.ToString();
				
				Flash flash = playerGO.GetComponent<Flash>();
				flash.StopFlashing();
				flash.flashForever = false;
				
				break;
			case Perk.Upgrade2:
				playerGO = GameObject.FindGameObjectWithTag("Player");
				
				health = playerGO.GetComponent<Health>();
				if(!BattleSelect1.isInExtremeMode)
					health.health = 9;
				else
					health.health = 1;
				player = playerGO.GetComponent<Player>();
				player.healthUILabel.text = "x " + health.health.ToString();
				
				flash = playerGO.GetComponent<Flash>();
				flash.StopFlashing();
				flash.flashForever = false;
				
				break;
			case Perk.Upgrade3:
				playerGO = GameObject.FindGameObjectWithTag("Player");
				
				health = playerGO.GetComponent<Health>();
				if(!BattleSelect1.isInExtremeMode)
					health.health = 12;
				else
					health.health = 1;
				player = playerGO.GetComponent<Player>();
				player.healthUILabel.text = "x " + health.health.ToString();
				
				flash = playerGO.GetComponent<Flash>();
				flash.StopFlashing();
				flash.flashForever = false;

				break;
			}
		}
	}
}
