/*
 * On Android, shows the target object when Escape is pressed, unless the battle is over.
 */
using UnityEngine;

public class ToggleGameObjectOnBackBt : MonoBehaviour 
{
	public GameObject gameObjectToUse;

	void Update () 
	{
		if (!Battle.isGameOver)
		{
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // An object that is already shown is left alone, so another press while it is
                    // visible changes nothing.
                    if (!gameObjectToUse.activeSelf)
                    {
                        gameObjectToUse.SetActive(true);
                    }
                }
            }
		}
	}
}
