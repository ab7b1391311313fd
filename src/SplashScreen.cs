/*
 * Adds one to the saved rateCount each time the splash wakes, then stretches the splash texture
 * over the whole screen.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour 
{
	void Awake()
	{
		// GetInt returns 0 when the key is missing, so the first run stores 1.
		int rateCount = PlayerPrefs.GetInt("rateCount");
		rateCount++;
		PlayerPrefs.SetInt("rateCount", rateCount);
		PlayerPrefs.Save();
		
		GUITexture guiTexture = GetComponent<GUITexture>();
		if( guiTexture != null )
		{
			guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
			
		}
	}
}
