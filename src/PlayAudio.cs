/*
 * Plays the assigned clip through the SoundManager on press, and does nothing when no manager
 * exists.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour 
{
	public AudioClip clipToPlay;

	void OnPress(bool isDown)
	{
		if (isDown)
		{
			if (SoundManager.instance != null)
			{
                SoundManager.instance.PlayAudio(clipToPlay);
			}		
		}
	}
}
