/*
 * Opens the system share dialog through a Java helper object on Android; ShareHelper is the entry
 * point and does nothing on other platforms.
 */
using UnityEngine;

public class AndroidShareHelper
{
	
	private static AndroidJavaObject sShareHelper;
	
	/// <summary>
	/// Runs once, on first use of the class, and fetches the Java singleton only on Android, so
	/// sShareHelper stays null on other platforms.
	/// </summary>
	static AndroidShareHelper()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		using (var shareClass = new AndroidJavaClass("uk.co.mimminito.sharehelper.ShareHelper"))
		{
			sShareHelper = shareClass.CallStatic<AndroidJavaObject>("getInstance");
		}
		
	}
	
	public static void ShowSystemShareDialog(string dialogTitle, string shareMessage)
    {
		sShareHelper.Call ("showSystemShareDialog", dialogTitle, shareMessage );
	}
}

public class ShareHelper : MonoBehaviour 
{
	/// <summary>
	/// Sends the request to the Android helper; other platforms have no share dialog here.
	/// </summary>
	public static void ShowShareOptions( string msg )
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			AndroidShareHelper.ShowSystemShareDialog( "Share Via:", msg );
		}
	}
	
	public static void ShowAlert( string msg )
	{
	}
	
}

public class iOSShareHelper : MonoBehaviour {
	
}
