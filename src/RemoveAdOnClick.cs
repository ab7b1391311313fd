/*
 * Destroys the AdMob banner as soon as the object is pressed.
 */
using UnityEngine;

public class RemoveAdOnClick : MonoBehaviour 
{
	void OnPress(bool isDown)
	{
		if (isDown)
		{
            AdMobAndroid.destroyBanner();
		}
	}
}
