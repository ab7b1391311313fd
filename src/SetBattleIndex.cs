/*
 * Stores this button's battle index in Battle when a press is released.
 */
using UnityEngine;

public class SetBattleIndex : MonoBehaviour 
{
	public int index;

    void OnPress(bool isDown)
    {
    	if (!isDown)
        {
            Battle.currentBattleIndex = index;
        }
    }

}
