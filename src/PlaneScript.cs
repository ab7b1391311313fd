/*
 * Flies a plane across the screen in a straight line and, while isActive is set, sends it back in
 * from a random edge after it leaves view. Turning it off makes it deactivate itself on leaving
 * view, and enabling or disabling puts it back at its parked pose.
 */
using UnityEngine;


public class PlaneScript : MonoBehaviour
{
	public bool isActive;
	public Vector3 moveDir;
	public TrailRenderer trailRender1;
	public TrailRenderer trailRender2;

	public float speed = 5;

	public float delay = 1;

	// Use this for initialization
	
	void OnEnable()
	{
		transform.localPosition = new Vector3(0, -7.5f, -5.5f);
		transform.localRotation = Quaternion.Euler(0, 0, 0);
	}
	
	void OnDisable()
	{
		transform.localPosition = new Vector3(0, -7.5f, -5.5f);
		transform.localRotation = Quaternion.Euler(0, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// moveDir is in the plane's own axes, so each edge's rotation from Reset turns it inward.
		transform.Translate(moveDir * speed * Time.deltaTime, Space.Self);
	}
	
	/// <summary>
	/// With isActive set, trails are hidden at once so they do not streak across the screen when
	/// Reset teleports the plane, and come back after delay seconds.
	/// </summary>
	void OnBecameInvisible()
	{
		if(isActive)
		{
			trailRender1.enabled = false;
			trailRender2.enabled = false;
			Invoke("Reset", delay);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	void Reset()
	{
		// Random.Range with ints excludes 3, so the plane enters from the left, top or right edge,
		// never the bottom.
		int rndIndex = Random.Range(0, 3);
		Vector3 newPos = Vector3.zero;
		// Local z is kept so the plane stays at its current depth.
		newPos.z = transform.localPosition.z;
		
		switch(rndIndex)
		{
		case 0:
			newPos.x = -Battle.width/2f;
			newPos.y = 0;
			transform.localPosition = newPos;
			transform.localRotation = Quaternion.Euler(0, 0, -90);
			break;
		case 1:
			newPos.x = 0;
			newPos.y = Battle.height/2f;
			transform.localPosition = newPos;
			transform.localRotation = Quaternion.Euler(0, 0, 180);
			break;
		case 2:
			newPos.x = Battle.width/2f;
			newPos.y = 0;
			transform.localPosition = newPos;
			transform.localRotation = Quaternion.Euler(0, 0, 90);

			break;
		}
		
		trailRender1.enabled = true;
		trailRender2.enabled = true;
	}
}
