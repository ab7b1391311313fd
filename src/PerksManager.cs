using UnityEngine;

/// <summary>
/// Perks scene: the SetPerk item pressed last is the perk shown on perkLabel, and the activate
/// button buys it.
/// </summary>
public class PerksManager : MonoBehaviour {
	public static PerksManager instance;
	public UILabel perkLabel;
	public GameObject activateBt;
	[HideInInspector]
	public TweenColor tweenColorToDisable;
	private Perk perkToActivate;
	private bool isPerkSelected;

	void Awake() {
		instance = this;
	}

	void OnEnable() {
		if(activateBt!=null) {
			UIEventListener.Get(activateBt).onPress += OnActivateBt;
		}
	}

	void OnDisable() {
		if(activateBt!=null) {
			UIEventListener.Get(activateBt).onPress -= OnActivateBt;
		}
	}

	public void SetSelectPerkToActivate(Perk perk) {
		perkToActivate = perk;
		isPerkSelected = true;
		perkLabel.text = perk.ToString();
	}

	/// <summary>
	/// Press-down only; saved under the perk's name, the key every reader uses. Nothing happens
	/// before a perk is picked.
	/// </summary>
	void OnActivateBt(GameObject go, bool isDown) {
		if(isDown && isPerkSelected) {
			ManagerPlayerPrefs.SetBool(perkToActivate.ToString(), true);
			if(tweenColorToDisable!=null) {
				tweenColorToDisable.enabled = false;
			}
		}
	}
}
