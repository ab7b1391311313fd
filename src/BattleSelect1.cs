/*
 * Prepares the battle select screen. Each Awake allows fort building again and, in extreme mode,
 * shows the popup and sets extreme difficulty. A press on the optional button turns fort building
 * off for the coming battle.
 */
using UnityEngine;

public class BattleSelect1 : MonoBehaviour 
{
	/// <summary>
	/// Static, so the mode carries over between scene loads until other code changes it.
	/// </summary>
	public static bool isInExtremeMode = false;
	public GameObject extremeModePopup;
	public GameObject dontNeedFortsBt;

	public void Awake()
	{
        Battle.canBuildForts = true;

		if (isInExtremeMode)
		{
			extremeModePopup.SetActive(true);
			DiffericultLevel.differicult = DiffericultLevel.Difficulty.Extreme;
		}
	}
	
	void OnEnable()
	{
		if (dontNeedFortsBt != null)
		{
			// Added here and removed in OnDisable, so repeated enable cycles never stack handlers.
			UIEventListener.Get(dontNeedFortsBt).onPress += OnDontNeedFortBt;

		}
	}
	
	void OnDisable()
	{
		if (dontNeedFortsBt != null)
		{
			UIEventListener.Get(dontNeedFortsBt).onPress -= OnDontNeedFortBt;
		}
		
	}
	
	void OnDontNeedFortBt(GameObject go, bool isDown)
	{
		// onPress fires on both press and release; only the press clears the flag.
		if (isDown)
		{
            Battle.canBuildForts = false;
		}
	}

	
}
