/*
 * Stores this button's stage in Battle.currentStage when a press is released.
 */
using UnityEngine;

public class SetStage : MonoBehaviour 
{
	public Stage stage;

    void OnPress(bool isDown)
    {
    	if (!isDown)
        {
            Battle.currentStage = stage;
        }
    }

}
