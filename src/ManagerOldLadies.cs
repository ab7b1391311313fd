/*
 * Spawns an old-lady prefab just beyond the right edge of the battle area on a repeating random
 * timer. Init starts the cycle, AddOldLady spawns one and schedules the next, and
 * StopAddingOldLadies or a game-over event cancels it. The pending Invoke is the only state that
 * carries the cycle between calls.
 */
using UnityEngine;


public class ManagerOldLadies : MonoBehaviour
{
	public float minTime, maxTime;
	
	public float delay = 10;

	public GameObject oldLady;
	public float offset = 5;
	public float offsetFromTop = 2;

	
	void OnEnable()
	{
		EventManager.OnGameOverEvent += OnGameOverEvent;
	}
	
	void OnDisable()
	{
		EventManager.OnGameOverEvent -= OnGameOverEvent;
	}
	
	/// <summary>
	/// Can be called again mid-cycle; both branches leave exactly one pending AddOldLady, due
	/// minTime to maxTime seconds from now, without the extra delay.
	/// </summary>
	public void Init()
	{
		// in seconds
		float time = Random.Range(minTime, maxTime);
		
		// make sure the invoke isn't cancelled
		if(!IsInvoking("AddOldLady"))
		{
			Invoke("AddOldLady", time);
		}
		else
		{
			CancelInvoke("AddOldLady");
			Invoke("AddOldLady", time);
		}
	}

	void AddOldLady()
	{
		// pick the random position

		Vector3 randomScreenPos = Battle.GetRandomScreenPos();
		// Placed offset units past the right edge, so it enters from off screen.
		randomScreenPos.x = Battle.width/2f + offset;
		// Keeps the spawn row from the bottom edge up to offsetFromTop below the top edge.
		randomScreenPos.z = Mathf.Clamp(randomScreenPos.z, -Battle.height/2f, Battle.height/2f - offsetFromTop);
		
		// instantiate at that position
		if(oldLady != null)
		{
			Instantiate(oldLady, randomScreenPos, Quaternion.identity);
		}


		// in seconds
		float time = Random.Range(minTime, maxTime);
		// The first spawn comes without delay, later ones with it: with minTime 2, maxTime 4 and
		// delay 10, spawns after the first are 12 to 14 seconds apart.
		time += delay;
		
		Invoke("AddOldLady", time);
	}
	
	public void StopAddingOldLadies()
	{
		CancelInvoke("AddOldLady");
	}
	
	void OnGameOverEvent()
	{
		CancelInvoke("AddOldLady");
	}
}
