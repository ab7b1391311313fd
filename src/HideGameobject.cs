/*
 * Hides the target object when a press is released, not when it begins.
 */
using UnityEngine;

public class HideGameobject : MonoBehaviour 
{
	public GameObject gameObjectToHide;

    void OnPress(bool isDown)
    {
    	if (!isDown)
        {
            gameObjectToHide.SetActive(false);
        }
    }

}
