/*
 * Starts background music in Awake, but only when a clip is set and a SoundManager instance
 * already exists.
 */
using UnityEngine;

public class PlayBgAudioAtStart : MonoBehaviour 
{
	public AudioClip bgMusicToPlay;
	
	void Awake () 
	{
		if (bgMusicToPlay != null)
		{			
			if (SoundManager.instance != null)
			{
				SoundManager.instance.PlayBgMusic(bgMusicToPlay);
			}	
		}
	}
}
