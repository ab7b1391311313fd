/*
 * Foot trap that reacts to colliders entering its trigger: enemies and zombies spring it with a
 * sound, while water balloons and toy trucks break it silently. Either way it swaps to the
 * matching sprite, fades out through FadeSprite, then destroys its whole root object. A
 * forts-clear event destroys it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FootTrap : MonoBehaviour {

	public AudioClip audioToPlay;
	
	// Kept for the trap's whole life, so a sprung or broken trap, which is disabled, still goes.
	void Awake() {
		EventManager.RemoveFortsEvent += OnRemoveFortsEvent;
	}

	void OnDestroy() {
		EventManager.RemoveFortsEvent -= OnRemoveFortsEvent;
	}
	
	void OnTriggerEnter(Collider other)
    {
		// Trigger messages still reach a disabled script, so this check makes the trap react only
		// once.
		if (!enabled)
        {
			return;
		}
	
        switch (other.tag)
        {
            case "Enemy":
			    StartCoroutine("SprungTrap");
			    break;
            case "EnemyWaterBalloon":
                StartCoroutine("DestroyFootTrap");
                break;
            case "ToyTruck":
                StartCoroutine("DestroyFootTrap");
                break;
            case "Zombie":
                StartCoroutine("SprungTrap");
                break;
		}		
    }
	
	private IEnumerator SprungTrap() {
		if (SoundManager.instance != null)
        {
			SoundManager.instance.PlayAudio(audioToPlay);
		}
			
		enabled = false;
		collider.enabled = false;

		exSprite sprite = GetComponent<exSprite>();
		Battle.SetSprite(sprite, "foottrapsprung");
		
		//Give walk path time to adjust around object before resetting
		yield return new WaitForEndOfFrame();
		
		FadeSprite fadeSprite = GetComponent<FadeSprite>();
		// Yielding on the coroutine started on FadeSprite waits until the fade finishes; disabling
		// this script does not stop its running coroutines.
		yield return fadeSprite.StartCoroutine("Fade");
		
		Destroy(transform.root.gameObject);
	}
	
	private IEnumerator DestroyFootTrap(){
		enabled = false;
		collider.enabled = false;
		
		exSprite sprite = GetComponent<exSprite>();
		Battle.SetSprite(sprite, "brokentrap");
		
		FadeSprite fadeSprite = GetComponent<FadeSprite>();
		yield return fadeSprite.StartCoroutine("Fade");
		
		Destroy(transform.root.gameObject);
	}
	
	private void OnRemoveFortsEvent(){
		Destroy(transform.root.gameObject);
	}
}
