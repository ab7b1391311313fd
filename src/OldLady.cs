/*
 * Drives an old lady that walks across the level on a NavMesh and reacts to hits. The first one
 * ever spawned shows its warning label once, remembered in player prefs. A hit disables the
 * component, stops the agent, plays the hit animation and a fade, then destroys the object; only a
 * player's normal balloon also hurts the player. The remove trigger or a remove event destroys it
 * without the animation.
 */
using UnityEngine;
using System.Collections;


public class OldLady : MonoBehaviour
{
	
	public AudioClip hitAudioToPlay;
	
	void Awake()
	{
		if(PlayerPrefs.GetInt("isAvoidLabelShown", 0) <= 0)
		{
			PlayerPrefs.SetInt("isAvoidLabelShown", 1);
			PlayerPrefs.Save();
			
			// Assumes the warning label is the first child; it is handed to SceneFade so it can be
			// handled from there.
			GameObject labelGO = transform.GetChild(0).gameObject;
			labelGO.SetActive(true);
			SceneFade.oldLadyAlert = labelGO;
		}
	}
	
	
	void OnEnable()
	{
		EventManager.RemoveOldLadyEvent += OnRemoveOldLadyEvent;
	}
	
	void OnDisable()
	{
		EventManager.RemoveOldLadyEvent -= OnRemoveOldLadyEvent;
	}
	
	// Use this for initialization
	void Start ()
	{
		NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();
		navMeshAgent.updateRotation = false;
		
		// Walks straight across at its own z toward x = -30, with rotation left alone so the
		// sprite stays upright.
		Vector3 dest = transform.position;
		dest.x = -30;
		
		navMeshAgent.SetDestination(dest);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!enabled)
		{
			return;
		}
		
		switch(other.tag)
		{
		case "PlayerWaterBalloon":
			
			WaterBalloon balloon = other.GetComponent<WaterBalloon>();
			if(balloon != null)
			{
				// Balloons from the plane power-up do not hurt the player; a normal player balloon
				// costs the player 1 health.
				if(balloon.isPlaneWaterBalloon)
				{
					StartCoroutine("DestroyOldLady", false);
				}
				else
				{
					StartCoroutine("DestroyOldLady", true);
				}
			}
			break;
		case "CatapultWaterBalloon":
			
			StartCoroutine("DestroyOldLady", false);
			break;
		case "ToyTruck":
			StartCoroutine("DestroyOldLady", false);
			break;
		case "OldLadyRemoveTrigger":
			Destroy(gameObject);
			break;
		case "FootTrap":
			
			StartCoroutine("DestroyOldLady", false);
			break;
		case "Mine":
			
			StartCoroutine("DestroyOldLady", false);
			break;
		}
	}
	
	IEnumerator DestroyOldLady(bool addDamage)
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.PlayAudio(hitAudioToPlay);
		}
		
		// Disabling first makes OnTriggerEnter return early, so a second hit during the animation
		// cannot restart this coroutine or damage the player again.
		enabled = false;
		
		NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();
		navMeshAgent.enabled = false;
		
		if(addDamage)
		{
			Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			player.AddDamageToPlayer(1);
		}

		Flash flash = GetComponent<Flash>();

				
		flash.FlashSprite();
		
		exSpriteAnimation anim = GetComponent<exSpriteAnimation>();
		anim.Play("OldLady_Hit");
		
		while(anim.IsPlaying("OldLady_Hit"))
		{
			yield return null;
		}
		
		FadeSprite fadeSprite = GetComponent<FadeSprite>();
		// Waits for the fade to finish before destroying the object.
		yield return fadeSprite.StartCoroutine("Fade");
		
		Destroy(gameObject);
	}
	
	void OnRemoveOldLadyEvent()
	{
		Destroy(gameObject);
	}
}
