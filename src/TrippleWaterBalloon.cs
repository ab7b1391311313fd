/*
 * Allows the triple water balloon for a timed window. The first Activate schedules Deactivate
 * after timer seconds, which removes the weapon and clears the flag.
 */
using UnityEngine;

public class TrippleWaterBalloon : MonoBehaviour 
{
	bool isActivated;
	public float timer;
	
	public SelectWeapon selectWeapon;

    public bool IsActivated
    {
        get { return isActivated; }
    }
	
	void Awake()
	{
		if (selectWeapon == null)
		{
			selectWeapon = GetComponent<SelectWeapon>();
		}
	}

	public void Activate()
	{
		// Calls made during the window neither restart it nor make it longer.
		if (!isActivated)
		{
			isActivated = true;
			Invoke("Deactivate", timer);

		}
	}
	
	void Deactivate()
	{
		selectWeapon.RemoveWeapon(Weapon.TrippleWaterBalloon);
        isActivated = false;
    }
}
