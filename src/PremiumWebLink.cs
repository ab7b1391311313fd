/*
 * On press down, opens a fixed web address through Application.OpenURL.
 */
using UnityEngine;

public class PremiumWebLink : MonoBehaviour 
{
	void OnPress( bool isDown )
	{
		if(isDown)
		{ 
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.BrasaVio.ExtremeWBFPro");
		}
	}
}
