/*
 * Drops the plane's water balloons here when the plane flies through this trigger, and stops doing
 * so once the game is over.
 */
using UnityEngine;


public class PlaneWaterBalloonDrop : MonoBehaviour
{
	public GameObject planeWaterBalloons;
	
	// Use this for initialization
	
	void OnEnable()
	{
		EventManager.OnGameOverEvent += OnGameOver;
	}
	
	void OnDisable()
	{
		EventManager.OnGameOverEvent -= OnGameOver;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Plane")
		{
			if(planeWaterBalloons != null)
			{
				// Balloons are spawned with this object's rotation inverted.
				Instantiate(planeWaterBalloons, transform.position, Quaternion.Inverse(transform.rotation));
			}
		}
	}
	
	void OnGameOver()
	{
		// Disabling the collider stops any further drops after game over.
		collider.enabled = false;
	}
}
