/*
 * Enables this button's colour tween when a perk's level threshold, from 10 up to 45, is reached
 * and that perk's saved flag is still false.
 */
using UnityEngine;

public class ItemBtn : MonoBehaviour 
{
	void Awake()
	{
		bool bFlash = false;
		int highestLevelUnlocked = ManagerPlayerPrefs.GetInt( "highestLevelReached", 1 );
		
		// The else-if chain stops at the first match. For example, with level 25 reached and
		// Upgrade1 set but Upgrade2 not, the 10 check fails on its flag and the 20 check turns the
		// flash on.
		if( highestLevelUnlocked >= 10  && ManagerPlayerPrefs.GetBool( Perk.Upgrade1.ToString() ) == false )
		{
			bFlash = true;
		}
		else if( highestLevelUnlocked >= 20  && ManagerPlayerPrefs.GetBool( Perk.Upgrade2.ToString() ) == false )
		{
			bFlash = true;
		}
		else if( highestLevelUnlocked >= 30  && ManagerPlayerPrefs.GetBool( Perk.Upgrade3.ToString() ) == false )
		{
			bFlash = true;
		}
		else if( highestLevelUnlocked >= 35  && ManagerPlayerPrefs.GetBool( Perk.FreezeWaterBalloon.ToString() ) == false )
		{
			bFlash = true;
		}
		else if( highestLevelUnlocked >= 40  && ManagerPlayerPrefs.GetBool( Perk.DBW12.ToString() ) == false )
		{
			bFlash = true;
		}
		else if( highestLevelUnlocked >= 45  && ManagerPlayerPrefs.GetBool( Perk.W4.ToString() ) == false )
		{
			bFlash = true;
		}
		
		if( bFlash == true )
		{
			TweenColor tweenColor = GetComponent<TweenColor>();
			tweenColor.enabled = true;
		}
	}
}
