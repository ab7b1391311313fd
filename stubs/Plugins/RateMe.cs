// Stand-in for the rate-me plugin: askToRate prints the prompt; the host's answer raises RateMeListener's events.
using System;
using UnityEngine;

public static class RateMe
{
	public static void setRemindMeDelay(TimeSpan delay)
	{
		Debug.Log("RateMe: remind after " + delay);
	}

	public static void askToRate(string appId, string title, string message, string rateText, string remindText, string cancelText)
	{
		Debug.Log("RateMe: " + title + " " + message + " [" + rateText + "] [" + remindText + "] [" + cancelText + "]");
	}
}

public static class RateMeListener
{
	public static event Action OnRateClickedEvent;
	public static event Action OnRemindMeClickedEvent;
	public static event Action OnCancelClickedEvent;

	/// <summary>
	/// The host answers the prompt: "rate", "remind" or "cancel".
	/// </summary>
	public static void Answer(string answer)
	{
		Action e = answer == "rate" ? OnRateClickedEvent : answer == "remind" ? OnRemindMeClickedEvent : answer == "cancel" ? OnCancelClickedEvent : null;
		if (e != null) e();
	}
}
