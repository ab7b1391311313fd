/*
 * Turns on this object's colour tween when the saved highest level is above maxIndex and the
 * perk's saved flag is still false.
 */
using UnityEngine;

public class FlashLabel : MonoBehaviour 
{
	public Perk perk;
	
	public int maxIndex;
		
	void Awake()
	{
		bool bFlash = false;
		// Defaults to 1 when no level has been saved.
		int highestLevelReached = ManagerPlayerPrefs.GetInt( "highestLevelReached", 1 );
		if( highestLevelReached > maxIndex && ManagerPlayerPrefs.GetBool( perk.ToString() ) == false )
		{
			bFlash = true;
		}
		
		if( bFlash == true )
		{
			TweenColor tweenColor = GetComponent<TweenColor>();
			if( tweenColor != null )
			{
				tweenColor.enabled = true;
			}
		}
	}
	
}
