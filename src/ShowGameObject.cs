/*
 * Shows the target object when a press is released, unless the battle is over.
 */
using UnityEngine;

public class ShowGameObject : MonoBehaviour 
{
	public GameObject gameObjectToShow;

    void OnPress(bool isDown)
    {
    	if (!isDown && !Battle.isGameOver)
        {
            gameObjectToShow.SetActive(true);
        }
    }

}
