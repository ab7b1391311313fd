/*
 * Reveals the extreme-mode button once its saved flag is set, starts the menu music, turns extreme
 * mode off, deletes the saved RandomWeather key and sets difficulty back to Defluat.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public GameObject extremeModeBt;
	public AudioClip mainMenuBgMusic;
	
	void Awake()
	{
		if( ManagerPlayerPrefs.GetBool("isExtremeModeEnabled") == true )
		{
			extremeModeBt.SetActive(true);
		}
	}
	
	void Start()
	{
		if( SoundManager.instance != null && mainMenuBgMusic != null )
		{
			SoundManager.instance.PlayBgMusic( mainMenuBgMusic );
		}
			
		BattleSelect1.isInExtremeMode = false;
		
		PlayerPrefs.DeleteKey("RandomWeather");
		
		DiffericultLevel.differicult = DiffericultLevel.Difficulty.Defluat;
	}
}
