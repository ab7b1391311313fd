/*
 * Lets the player spend a limited stock of ten fort kinds by pressing this object. The press
 * handler reads fortToAdd, spawns that kind's prefab at spawnPoint, lowers that kind's private
 * count and refreshes countLabel. Counts start at zero, so nothing spawns until Reset sets every
 * kind to 2. When a kind's count reaches zero, that kind is removed from the SelectFort selection.
 * UpdateCountLabelForFort redraws the label for whichever kind fortToAdd names.
 */
using System;
using UnityEngine;

public class AddFortOnClick : MonoBehaviour
{
	/// <summary>
	/// Chooses which prefab, counter and selection entry the press and label methods use; a value
	/// outside the ten cases is ignored by both switches.
	/// </summary>
	public FortType fortToAdd;
	public GameObject catapult;
	public GameObject dumpster;
	public GameObject footTrap;
	public GameObject mine;
	public GameObject sandCastle;
	public GameObject smallFence;
	public GameObject snowTree;
	public GameObject teacherDesk;
	public GameObject tombstone;
	public GameObject treeFort;
	public Transform spawnPoint;
	/// <summary>
	/// Remaining stock for each kind; zero until Reset runs, and clamped back to zero once spent.
	/// </summary>
	private int catapultCount;
	private int dumpsterCount;
	private int footTrapCount;
	private int mineCount;
	private int sandCastleCount;
	private int smallFenceCount;
	private int snowTreeCount;
	private int teacherDeskCount;
	private int tombstoneCount;
	private int treeFortCount;
	public UILabel countLabel;
	public AudioClip audioClipToPlay;
	public SelectFort selectFort;

	private void Awake()
	{
		// Falls back to a SelectFort on this GameObject when none is assigned; OnPress calls it
		// when a count runs out.
		if (this.selectFort == null) {
			this.selectFort = base.GetComponent<SelectFort>();
		}
	}

	private void OnPress(bool isDown)
	{
		// Only the press-down edge spends stock, so releasing does nothing. In each case, a count
		// of 2 spawns and shows "1X"; the next press spawns, shows "0X" and removes the kind from
		// the selection; later presses find 0 and do nothing.
		if (isDown) {
			switch (this.fortToAdd) {
			case FortType.Catapult:
				if (this.catapultCount > 0) {
					this.InstFort(this.catapult, false);
					this.catapultCount--;
					this.UpdateCountLabel(this.catapultCount);
					if (this.catapultCount <= 0) {
						this.catapultCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.Catapult);
					}
				}
				break;
			case FortType.Dumpster:
				if (this.dumpsterCount > 0) {
					this.InstFort(this.dumpster, false);
					this.dumpsterCount--;
					this.UpdateCountLabel(this.dumpsterCount);
					if (this.dumpsterCount <= 0) {
						this.dumpsterCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.Dumpster);
					}
				}
				break;
			case FortType.FootTrap:
				if (this.footTrapCount > 0) {
					this.InstFort(this.footTrap, false);
					this.footTrapCount--;
					this.UpdateCountLabel(this.footTrapCount);
					if (this.footTrapCount <= 0) {
						this.footTrapCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.FootTrap);
					}
				}
				break;
			case FortType.Mine:
				if (this.mineCount > 0) {
					this.InstFort(this.mine, false);
					this.mineCount--;
					this.UpdateCountLabel(this.mineCount);
					if (this.mineCount <= 0) {
						this.mineCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.Mine);
					}
				}
				break;
			case FortType.SandCastle:
				if (this.sandCastleCount > 0) {
					this.InstFort(this.sandCastle, false);
					this.sandCastleCount--;
					this.UpdateCountLabel(this.sandCastleCount);
					if (this.sandCastleCount <= 0) {
						this.sandCastleCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.SandCastle);
					}
				}
				break;
			case FortType.SmallFence:
				if (this.smallFenceCount > 0) {
					this.InstFort(this.smallFence, false);
					this.smallFenceCount--;
					this.UpdateCountLabel(this.smallFenceCount);
					if (this.smallFenceCount <= 0) {
						this.smallFenceCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.SmallFence);
					}
				}
				break;
			case FortType.SnowTree:
				if (this.snowTreeCount > 0) {
					this.InstFort(this.snowTree, false);
					this.snowTreeCount--;
					this.UpdateCountLabel(this.snowTreeCount);
					if (this.snowTreeCount <= 0) {
						this.snowTreeCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.SnowTree);
					}
				}
				break;
			case FortType.TeacherDesk:
				if (this.teacherDeskCount > 0) {
					this.InstFort(this.teacherDesk, false);
					this.teacherDeskCount--;
					this.UpdateCountLabel(this.teacherDeskCount);
					if (this.teacherDeskCount <= 0) {
						this.teacherDeskCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.TeacherDesk);
					}
				}
				break;
			case FortType.Tombstone:
				if (this.tombstoneCount > 0) {
					// Tombstone is the one kind spawned with its children detached.
					this.InstFort(this.tombstone, true);
					this.tombstoneCount--;
					this.UpdateCountLabel(this.tombstoneCount);
					if (this.tombstoneCount <= 0) {
						this.tombstoneCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.Tombstone);
					}
				}
				break;
			case FortType.TreeFort:
				if (this.treeFortCount > 0) {
					this.InstFort(this.treeFort, false);
					this.treeFortCount--;
					this.UpdateCountLabel(this.treeFortCount);
					if (this.treeFortCount <= 0) {
						this.treeFortCount = 0;
						this.selectFort.RemoveFortFromSelection(FortType.TreeFort);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Plays the sound before spawning. When isTombstone is set, every child of the new instance is
	/// also unparented, so each child stands on its own at the scene root.
	/// </summary>
	private void InstFort(GameObject go, bool isTombstone)
	{
		this.PlaySoundEffect();
		if (!isTombstone) {
			UnityEngine.Object.Instantiate(go, this.spawnPoint.position, Quaternion.identity);
		} else {
			GameObject fort = UnityEngine.Object.Instantiate(go, this.spawnPoint.position, Quaternion.identity) as GameObject;
			// The loop runs childCount times and always takes index 0, because unparenting a child
			// shifts the rest down; with 3 children, index 0 is taken three times and all three
			// are detached.
			for (int i = fort.transform.childCount; i > 0; i--) {
				Transform child = fort.transform.GetChild(0);
				child.parent = null;
			}
		}
	}

	/// <summary>
	/// Sets each of the ten counters to 2 and redraws the label for the current kind; OnPress
	/// spends nothing before this runs.
	/// </summary>
	public void Reset()
	{
		this.catapultCount = 2;
		this.dumpsterCount = 2;
		this.footTrapCount = 2;
		this.mineCount = 2;
		this.sandCastleCount = 2;
		this.smallFenceCount = 2;
		this.snowTreeCount = 2;
		this.teacherDeskCount = 2;
		this.tombstoneCount = 2;
		this.treeFortCount = 2;
		this.UpdateCountLabelForFort();
	}

	/// <summary>
	/// Shows the amount followed by "X", so 2 becomes "2X"; does nothing when no label is assigned.
	/// </summary>
	private void UpdateCountLabel(int amount)
	{
		if (this.countLabel != null) {
			this.countLabel.text = amount + "X";
		}
	}

	public void UpdateCountLabelForFort()
	{
		switch (this.fortToAdd) {
		case FortType.Catapult:
			this.UpdateCountLabel(this.catapultCount);
			break;
		case FortType.Dumpster:
			this.UpdateCountLabel(this.dumpsterCount);
			break;
		case FortType.FootTrap:
			this.UpdateCountLabel(this.footTrapCount);
			break;
		case FortType.Mine:
			this.UpdateCountLabel(this.mineCount);
			break;
		case FortType.SandCastle:
			this.UpdateCountLabel(this.sandCastleCount);
			break;
		case FortType.SmallFence:
			this.UpdateCountLabel(this.smallFenceCount);
			break;
		case FortType.SnowTree:
			this.UpdateCountLabel(this.snowTreeCount);
			break;
		case FortType.TeacherDesk:
			this.UpdateCountLabel(this.teacherDeskCount);
			break;
		case FortType.Tombstone:
			this.UpdateCountLabel(this.tombstoneCount);
			break;
		case FortType.TreeFort:
			this.UpdateCountLabel(this.treeFortCount);
			break;
		}
	}

	/// <summary>
	/// Plays only when both a SoundManager instance and a clip exist; otherwise spawning is silent.
	/// </summary>
	private void PlaySoundEffect()
	{
		if (SoundManager.instance != null && this.audioClipToPlay != null) {
			SoundManager.instance.PlayAudio(this.audioClipToPlay);
		}
	}
}
