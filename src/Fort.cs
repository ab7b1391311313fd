/*
 * Fort that breaks when hit: boss water balloons, toy trucks, zombies and enemies whose Ai is of
 * the boss type destroy it outright, while non-boss enemy water balloons each deal one point of
 * damage through Health. Destroying it disables any catapult on the root, plays a sound, swaps to
 * destroyedSprite, fades out through FadeSprite and then removes the root object. A forts-clear
 * event removes it immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fort : MonoBehaviour {
	public AudioClip destroyAudioToPlay;
	public BoxCollider catapultTrigger;
	public string destroyedSprite;
	public bool scaleUp;

	// Kept for the fort's whole life, so a breaking fort, which is disabled, still goes at a clear.
	void Awake() {
		EventManager.RemoveFortsEvent += OnRemoveFortsEvent;
	}

	void OnDestroy() {
		EventManager.RemoveFortsEvent -= OnRemoveFortsEvent;
	}
	
	void OnTriggerEnter(Collider other)
    {
		if (!enabled)
        {
			return;
		}
		
	    switch(other.tag) {
            case "EnemyWaterBalloon":
                WaterBalloon water = other.GetComponent<WaterBalloon>();
                if (water != null)
                {
                    if (water.isBossWaterBalloon)
                    {
                        StartCoroutine("DestroyFort");
                    }
                    else
                    {
                        AddDamageToFort();
                    }
                }
                break;
            case "ToyTruck":
                StartCoroutine("DestroyFort");
                break;
            case "Zombie":
                StartCoroutine("DestroyFort");
                break;
            case "Enemy":
                Ai ai = other.GetComponent<Ai>();
                if (ai != null && ai.typeEnemy == Enemy.TypeEnemy.boss)
                {
                    StartCoroutine("DestroyFort");
                }
                break;
        }
    }
	
	void AddDamageToFort(){
		Health health = GetComponent<Health>();
		health.AddDamage(1);
		
		if (health.health <= 0)
        {
			// DestroyFort runs up to its first yield at once, so it disables this script before
			// another trigger can start it again.
			StartCoroutine("DestroyFort");
		}
	}

    IEnumerator DestroyFort()
    {
        if (catapultTrigger != null)
        {
            catapultTrigger.enabled = false;
            Destroy(transform.root.GetComponent<Catapult>());
        }
        
        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayAudio(destroyAudioToPlay);
        }
        
        enabled = false;
        // Destroy takes effect at the end of the frame, so this lookup can still find a Catapult
        // queued for removal above, and stops it and its animation now.
        Catapult catapult = transform.root.GetComponent<Catapult>();
        if (catapult != null)
        {
			catapult.enabled = false;
			
			exSpriteAnimation anim = GetComponentInChildren<exSpriteAnimation>();
			anim.Stop();
        }

			
		exSprite sprite = GetComponent<exSprite>();
		if(scaleUp){
			// When scaleUp is set, a fixed scale is applied before the sprite swap.
			sprite.scale = new Vector2(0.035f,0.035f);
		}
		Battle.SetSprite(sprite, destroyedSprite);
		
		FadeSprite fadeSprite = GetComponent<FadeSprite>();
		yield return fadeSprite.StartCoroutine("Fade");

        Destroy(transform.root.gameObject);
    }
	
	private void OnRemoveFortsEvent(){
		Destroy(transform.root.gameObject);
	}
}
