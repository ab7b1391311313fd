using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the weapons the player can pick, sets the shared PlayerInputs.weapon and shows it on the
/// weapon button, which steps to the next weapon on each press.
/// </summary>
public class SelectWeapon : MonoBehaviour {
	public GameObject weaponBt;
	public UISlicedSprite weaponSprite;
	private List<Weapon> weapons = new List<Weapon>();

	void OnEnable() {
		if(weaponBt!=null) {
			UIEventListener.Get(weaponBt).onPress += OnWeaponBt;
		}
	}

	void OnDisable() {
		if(weaponBt!=null) {
			UIEventListener.Get(weaponBt).onPress -= OnWeaponBt;
		}
	}

	/// <summary>
	/// Default plus the bought perk weapons; picked-up weapons are dropped.
	/// </summary>
	public void Init() {
		weapons.Clear();
		weapons.Add(Weapon.Defualt);
		if(ManagerPlayerPrefs.GetBool(Perk.FreezeWaterBalloon.ToString())) {
			weapons.Add(Weapon.FreezeWaterBalloon);
		}
		if(ManagerPlayerPrefs.GetBool(Perk.W4.ToString())) {
			weapons.Add(Weapon.W4);
		}
		if(ManagerPlayerPrefs.GetBool(Perk.DBW12.ToString())) {
			weapons.Add(Weapon.DBW12);
		}
		Select(Weapon.Defualt);
	}

	public void AddWeapon(Weapon weapon) {
		if(!weapons.Contains(weapon)) {
			weapons.Add(weapon);
		}
		Select(weapon);
	}

	public void RemoveWeapon(Weapon weapon) {
		weapons.Remove(weapon);
		if(PlayerInputs.weapon==weapon) {
			Select(Weapon.Defualt);
		}
	}

	void OnWeaponBt(GameObject go, bool isDown) {
		if(isDown) {
			// Wraps from the last weapon back to the first.
			int index = (weapons.IndexOf(PlayerInputs.weapon)+1) % weapons.Count;
			Select(weapons[index]);
		}
	}

	void Select(Weapon weapon) {
		PlayerInputs.weapon = weapon;
		if(weaponSprite!=null) {
			switch(weapon) {
			case Weapon.FreezeWaterBalloon:
				weaponSprite.spriteName = "FreezeWaterBal 1";
				break;
			case Weapon.W4:
				weaponSprite.spriteName = "m16ccsoaker";
				break;
			case Weapon.DBW12:
				weaponSprite.spriteName = "shotgubnsoaker";
				break;
			default:
				weaponSprite.spriteName = weapon.ToString();
				break;
			}
		}
	}
}
