/*
 * Button that switches sound effects on and off. Start applies the saved SoundSetting, which
 * defaults to on, and each release flips the state. Every change calls SoundManager, swaps the
 * sprite when a name is set and saves the new value.
 */
using UnityEngine;

public class ToggleSound : MonoBehaviour 
{
	public string onEnabledTexToUse;
	public string onDisabledTexToUse;
	public UISlicedSprite uiSlicedSprite;
	/// <summary>
	/// Static, so every instance of this toggle shares one state.
	/// </summary>
	public static bool isEnabled;
	
	void Awake()
	{
		if(uiSlicedSprite == null)
		{
			uiSlicedSprite = GetComponentInChildren<UISlicedSprite>();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		bool toggle = ManagerPlayerPrefs.GetBool("SoundSetting", true);
		SetToggleTo( toggle );
	}
	
	void OnPress( bool isDown )
	{
		if( !isDown )
		{
			if( isEnabled == true )
			{
				SetToggleTo( false );
			}
			else
			{
				SetToggleTo( true );
			}
		}
	}
	
	private void SetToggleTo( bool toggle )
	{
		isEnabled = toggle;
		if( isEnabled == true )
		{
			if( SoundManager.instance != null )
			{
				SoundManager.instance.EnableSound();
			}
			// An empty sprite name leaves the current sprite unchanged.
			if( onEnabledTexToUse.Length > 0 )
			{
				uiSlicedSprite.spriteName = onEnabledTexToUse;
			}
		}
		else
		{
			if( SoundManager.instance != null )
			{
				SoundManager.instance.DisableSound();
			}
			if( onDisabledTexToUse.Length > 0 )
			{
				uiSlicedSprite.spriteName = onDisabledTexToUse;
			}
		}
		
		SaveSetting();
	}
	
	
	private void SaveSetting()
	{
		ManagerPlayerPrefs.SetBool( "SoundSetting", isEnabled );
	}
}
