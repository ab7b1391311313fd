/*
 * Pops a water balloon when it touches a player, ground, fort, enemy or zombie. The pop coroutine
 * plays a sound, freezes the balloon, waits for the explosion animation to finish and then
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaterBalloon : MonoBehaviour 
{	
	public bool isBossWaterBalloon = false;
	public AudioClip audioToPlay;

    public bool isPlaneWaterBalloon = false;

	void OnTriggerEnter(Collider other)
	{
		
		// DestroyWaterBalloon turns this component off before its first yield, so later triggers
		// during the pop are ignored.
		if (this.enabled)
		{				
			switch (other.tag)
			{
				case "Player":	
						StartCoroutine("DestroyWaterBalloon");
						break;
					
				case "Ground":	
						StartCoroutine("DestroyWaterBalloon");	
						break;
					
				case "Fort":	
						StartCoroutine("DestroyWaterBalloon");
						break;


				case "Enemy":	
						StartCoroutine("DestroyWaterBalloon");
						break;
					
				case "Zombie":	
						StartCoroutine("DestroyWaterBalloon");
						break;
			}
				
		}
		
	}

	IEnumerator DestroyWaterBalloon()
	{
		PlaySoundEffect();
		
		// Coroutines keep running on a disabled component, so the pop still finishes.
		this.enabled = false;
		collider.enabled = false;

		// Making the body kinematic stops the balloon moving while the explosion plays.
		rigidbody.isKinematic = true;	
		
		
		exSpriteAnimation anim = GetComponentInChildren<exSpriteAnimation>();
			
		anim.Play("WaterBalloon_Expl");
		
		while (anim.IsPlaying("WaterBalloon_Expl"))
		{		
			yield return null;
		}
		
		Destroy(gameObject);
	}

	void PlaySoundEffect()
	{
		if (SoundManager.instance != null && audioToPlay != null)
		{
			SoundManager.instance.PlayAudio(audioToPlay);
		}
	}
}
