using UnityEngine;

public class RateMePluginExample : MonoBehaviour 
{
	// Update this string to the app id of the game your testing the plugin on.

	private static string APP_ID = "YOUR_APP_ID";
	
	// Use this for initialization
	void Start ()
	{
		// Subscribe to the events
		RateMeListener.OnRateClickedEvent += OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent += OnCancelClicked;
		
		// Set the delay time from clicking the remind me button till pop-up comes up again.
		RateMe.setRemindMeDelay( new System.TimeSpan( 0, 0 , 0 , 30 ) );
	}
	
	void OnDestroy()
	{
		RateMeListener.OnRateClickedEvent -= OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent -= OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent -= OnCancelClicked;
	}
	
	void OnGUI()
    {
		// When the user clicks the button cause the rate me pop up be shown.
		if( GUI.Button( new Rect(10, 10, 200, 200), "Ask the user to rate" ) )
		{
			RateMe.askToRate( APP_ID, "Rate this app!", "If you enjoy it, rate it!", 
				"Rate", "Remind Me Later", "Don't ask again" );
		}
	}
	
	void OnRateClicked()
	{
		// Put your logic here for when the user has clicked Rate.
		Debug.Log( "RateMePluginExample - Rate button clicked" );
	}
	
	void OnRemindMeClicked()
	{
		// Put your logic here for when the user has clicked RemindMe.
		Debug.Log( "RateMePluginExample - RemindMe button clicked" );
	}
	
	void OnCancelClicked()
	{
		// Put your logic here for when the user has clicked Cancel.
		Debug.Log( "RateMePluginExample - Cancel button clicked" );
	}
}
