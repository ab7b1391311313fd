/*
 * When the ending scene starts, sets the saved extreme-mode flag to true and plays the ending song
 * as background music.
 */
using UnityEngine;

public class Congulations : MonoBehaviour 
{
	public AudioClip endingSong;
	
	
	void Start()
	{
		ManagerPlayerPrefs.SetBool("isExtremeModeEnabled", true);
		
		if( SoundManager.instance != null )
		{
			SoundManager.instance.PlayBgMusic( endingSong );
		}
	}
}
