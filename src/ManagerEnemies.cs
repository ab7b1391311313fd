using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Brings each battle's enemies in just above the top edge; they walk or drive down from there.
/// Entry i of battleData is battle i+1.
/// </summary>
public class ManagerEnemies : MonoBehaviour {
	public GameObject weakKid;
	public GameObject bully;
	public GameObject werewolf;
	public GameObject alien;
	public GameObject toyTruck;
	public GameObject zombie;
	public GameObject boss;
	public BattleData[] battleData = new BattleData[0];

	public float offset = 2;
	public float sizeX = 2;

	private BattleData currentData;

	/// <summary>
	/// Spawns the battle's enemies and returns their total, the kills the battle needs. Past 50 is
	/// the boss battle: only the boss, one kill.
	/// </summary>
	public int Init(int battleIndex) {
		if(battleIndex>50) {
			AddBoss(false);
			return 1;
		}
		// Battles past the end of the array take one of each.
		if(battleIndex-1<battleData.Length) {
			currentData = battleData[battleIndex-1];
		}
		else {
			currentData = new BattleData();
		}

		GameObject[] prefabs = Prefabs();
		int[] counts = Counts();
		int total = 0;
		for(int i = 0; i < prefabs.Length; i++) {
			for(int j = 0; j < counts[i]; j++) {
				AddEnemy(prefabs[i]);
			}
			total += counts[i];
		}
		return total;
	}

	/// <summary>
	/// One more enemy of a type this battle has, picked at random.
	/// </summary>
	public void AddRandomEnemy() {
		GameObject[] prefabs = Prefabs();
		int[] counts = Counts();
		List<GameObject> candidates = new List<GameObject>();
		for(int i = 0; i < prefabs.Length; i++) {
			if(counts[i]>0) {
				candidates.Add(prefabs[i]);
			}
		}
		AddEnemy(candidates[Random.Range(0,candidates.Count)]);
	}

	/// <summary>
	/// The boss at the top centre; its mini-bosses come with its prefab. Battle passes true when
	/// extreme mode adds it after a cleared battle.
	/// </summary>
	public void AddBoss(bool afterBattle) {
		Instantiate(boss, new Vector3(0,0,Battle.height/2f + offset), Quaternion.identity);
	}

	// Same order in both arrays: WeakKid, Bully, Werewolf, Alien, ToyTruck, Zombie.
	GameObject[] Prefabs() {
		return new GameObject[] { weakKid, bully, werewolf, alien, toyTruck, zombie };
	}

	int[] Counts() {
		BattleData d = currentData;
		return new int[] { d.numOfWeakKid, d.numOfBully, d.numOfWerewolfs, d.numOfAliens, d.numOfToyTruck, d.numOfZombie };
	}

	void AddEnemy(GameObject prefab) {
		// A random x that keeps the whole enemy on screen, just above the top edge.
		Vector3 pos = Battle.GetRandomScreenPos();
		pos.x = Mathf.Clamp(pos.x, -Battle.width/2f + sizeX/2f, Battle.width/2f - sizeX/2f);
		pos.z = Battle.height/2f + offset;
		Instantiate(prefab, pos, Quaternion.identity);
	}
}
