/*
 * Grants grenades for a limited time. Activate starts a timer once, and when it fires the grenade
 * weapon is removed and the flag is cleared.
 */
using UnityEngine;

public class ThrowGrenades : MonoBehaviour 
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
		// A second call while active is ignored and does not extend the timer.
		if (!isActivated)
		{
			isActivated = true;
			Invoke("Deactivate", timer);

		}
	}

	void Deactivate()
	{
		selectWeapon.RemoveWeapon(Weapon.Grenade);
        isActivated = false;
	}
}
