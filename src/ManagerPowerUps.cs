/*
 * Recreates the candidate list from the eight prefab fields on each Init, then runs the same
 * Invoke-based spawn cycle as the old-lady manager until stopped or the game ends.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Drops a random power-up from the top edge at random intervals, picked from all eight
/// prefabs.
/// </summary>
public class ManagerPowerUps : MonoBehaviour
{
	public float minTime, maxTime;
	public List<GameObject> selections = new List<GameObject>();
	
	public float delay = 10;
	
	public float offset = 5;
	public float sizeX = 2;
	
	public GameObject grenadeWaterBalloon;
	public GameObject godMode;
	public GameObject trippleWaterBalloons;
	public GameObject w4Ammo;
	public GameObject DBW12Ammo;
	public GameObject freezeWaterBalloonAmmo;
	public GameObject callPlane;
	public GameObject life;

	void OnEnable()
	{
		EventManager.OnGameOverEvent += OnGameOverEvent;
	}
	
	void OnDisable()
	{
		EventManager.OnGameOverEvent -= OnGameOverEvent;
	}
	
	public void Init()
	{
		// Cleared first so calling Init again does not add duplicate entries and skew the odds.
		selections.Clear();
		selections.Add(godMode);
		selections.Add(life);
		selections.Add(trippleWaterBalloons);
		selections.Add(grenadeWaterBalloon);
		selections.Add(w4Ammo);
		selections.Add(DBW12Ammo);
		selections.Add(freezeWaterBalloonAmmo);
		selections.Add(callPlane);
		
		// in seconds
		float time = Random.Range(minTime, maxTime);
		
		// make sure the invoke isn't cancelled
		if(!IsInvoking("AddPowerUp"))
		{
			Invoke("AddPowerUp", time);
		}
		else
		{
			CancelInvoke("AddPowerUp");
			Invoke("AddPowerUp", time);
		}
	}

	void AddPowerUp()
	{
		// pick random object
		GameObject[] candidates = selections.ToArray();
		// The array is shuffled before a random element is taken from it.
		Battle.Shuffle(candidates);
		GameObject powerup = Battle.GetRandom(candidates);
		
		// pick the random position
		Vector3 randomScreenPos = Battle.GetRandomScreenPos();
		// Keeps the whole power-up on screen horizontally: half its sizeX is kept from each side.
		randomScreenPos.x = Mathf.Clamp(randomScreenPos.x, -Battle.width/2f + sizeX/2f, Battle.width/2f - sizeX/2f);
		// Spawned offset units above the top edge so it drops in from off screen.
		randomScreenPos.z = Battle.height/2f + offset;
		
		// instantiate at that position
		Instantiate(powerup, randomScreenPos, Quaternion.identity);
		
		// in seconds
		float time = Random.Range(minTime, maxTime);
		time += delay;
		
		Invoke("AddPowerUp", time);
	}
	
	public void StopAddingPowerUps()
	{
		CancelInvoke("AddPowerUp");
	}
	
	void OnGameOverEvent()
	{
		CancelInvoke("AddPowerUp");
	}
}
