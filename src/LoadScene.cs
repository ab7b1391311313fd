/*
 * Loads the scene whose name matches the Level member's name when a press is released.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour 
{
	public Level levelToLoad;

    void OnPress(bool isDown)
    {
    	if (!isDown)
        {
            Application.LoadLevel(levelToLoad.ToString());
        }
    }

}
