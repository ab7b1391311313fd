/*
 * On press down, sets BattleSelect1's static extreme-mode flag to this button's isEnabled value.
 */
using UnityEngine;

public class ShowExtremeModePopup : MonoBehaviour 
{
	public bool isEnabled;
	
	void OnPress( bool isDown )
	{
		if( isDown )
		{
			BattleSelect1.isInExtremeMode = isEnabled;
		}
	}
}
