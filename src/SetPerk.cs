/*
 * Makes this perk button pressable only when the saved highest level is above maxIndex; on release
 * it hands the perk and its colour tween to PerksManager.
 */
using UnityEngine;

public class SetPerk : MonoBehaviour 
{
	public Perk perk;
	public TweenColor tweenColorToDisable;
	
	public int maxIndex;
	
	void Awake()
	{
		int highestLevelReached = ManagerPlayerPrefs.GetInt( "highestLevelReached", 1 );
		
		if( highestLevelReached > maxIndex )
		{
			collider.enabled = true;
		}
		else
		{
			collider.enabled = false;
		}
	}
	
	void OnPress( bool isDown )
	{
		if( isDown == false )
		{
			PerksManager.instance.tweenColorToDisable = tweenColorToDisable;
			PerksManager.instance.SetSelectPerkToActivate( perk );
		}
	}
}
