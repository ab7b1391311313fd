/*
 * Plays music and one-shot sounds through one AudioSource, with separate flags for each; the first
 * instance to wake is kept in the static instance field. Both flags start false, so nothing plays
 * until EnableAudio or EnableSound is called.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	
	public static SoundManager instance;
	public AudioSource audioSource;
	
	private bool isBgMusicEnabled;
	private bool isSoundEnabled;
	
	public bool IsSoundEnabled
	{
		get
		{
			return isSoundEnabled;
		}
	}
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		
		if( audioSource == null )
		{
			audioSource = GetComponent<AudioSource>();
		}
	}
	
	public void PlayAudio( AudioClip clip )
	{
		if( isSoundEnabled )
		{
			audioSource.PlayOneShot( clip, 1 );
		}
	}
	
	/// <summary>
	/// A new clip is set to loop and plays only if music is enabled; passing the current clip plays
	/// it again only when it is stopped and music is enabled.
	/// </summary>
	public void PlayBgMusic( AudioClip clip )
	{
		if( audioSource.clip != clip )
		{
			audioSource.clip = clip;
			audioSource.loop = true;
			if( isBgMusicEnabled )
			{
				audioSource.Play();
			}
		}
		else if( audioSource.isPlaying == false && isBgMusicEnabled )
		{
			audioSource.Play();				
		}
	}
	
	public void EnableAudio()
	{
		isBgMusicEnabled = true;
		
		if( audioSource.isPlaying == false )
		{
			audioSource.Play();
		}
	}
	
	
	public void DisableAudio()
	{
		isBgMusicEnabled = false;
		audioSource.Pause();	
	}
	
	public void EnableSound()
	{
		isSoundEnabled = true;
		
	}
	
	public void DisableSound()
	{
		isSoundEnabled = false;
	}
	
}
