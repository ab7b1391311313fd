/*
 * On release, on iPhone or Android, asks ShareHelper to share a fixed message; on iPhone
 * ShareHelper itself does nothing.
 */
using UnityEngine;

public class ShowShareHelperOnClick : MonoBehaviour 
{
	void OnPress( bool isDown )
	{
		if( isDown == false )
		{
			if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
			{
				ShareHelper.ShowShareOptions( "Check out my awesome game https://play.google.com/store/apps/details?id=com.BrasaVio.ExtremeWBFPro!!!" );
			}
		}	
		
			
	}
}
