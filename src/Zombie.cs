/*
 * Drives a zombie that chases the player on the nav mesh through a state machine. Triggers decide
 * what happens to it: hits cost health, a freeze balloon pauses it, and touching the player or a
 * fort makes it explode. A toy truck kills it outright. Game over leaves it standing idle, and the
 * remove-enemy event destroys it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zombie : MonoBehaviour 
{
	public NavMeshAgent navMeshAgent;
	public Transform player;
	

	public AudioClip hitAudioToPlay;
	public AudioClip exploAudioToPlay;
	
	StateMachine<Zombie>stateMachine = new StateMachine<Zombie>();
	
	void Awake()
	{
		if (navMeshAgent == null)
		{
			navMeshAgent = GetComponent<NavMeshAgent>();
		}
		
		if (player == null)
		{
			// The scene needs an object tagged Player; without one, reading transform throws.
			player = GameObject.FindGameObjectWithTag("Player").transform;
		}
		// Added in Awake and removed in OnDestroy, so it stays attached even while the component
		// is disabled.
		EventManager.RemoveEnemyEvent += OnRemoveEnemyEvent;
	}

	void Start ()
	{
        // If the battle is already over, no state is set. OnGameOver then disables this component,
        // so Update never drives the empty machine.
        if (!Battle.isGameOver)
        {
            stateMachine.SetOwner(this);
            stateMachine.SetCurrentState(MoveToPlayer.instance);

            // The agent moves the zombie but does not turn it.
            navMeshAgent.updateRotation = false;
        }
        else
        {
            OnGameOver();
        }

	}
	
	void OnEnable()
	{
		// Removed in OnDisable. Once DestroyEnemy, ExplZombie or OnGameOver disable the component,
		// later game-over events no longer reach it.
		EventManager.OnGameOverEvent += OnGameOver;
	}
	
	void OnDisable()
	{
		EventManager.OnGameOverEvent -= OnGameOver;
	}
	
	void OnDestroy()
	{
		EventManager.RemoveEnemyEvent -= OnRemoveEnemyEvent;
	}
	
	void OnRemoveEnemyEvent()
	{
		Destroy(gameObject);
	}


	void Update ()
	{
		stateMachine.OnUpdate();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (this.enabled)
		{
			switch (other.tag)
			{
				case "PlayerWaterBalloon":		
						AddDamageToEnemy();
						break;
					
				case "FreezeWaterBalloon":		
					// This check stops a second freeze balloon from restarting a freeze that is
					// already running.
					if ((stateMachine.CurrentState != FreezeState.instance))
					{
						stateMachine.ChangeState(FreezeState.instance);
					}
						break;
					
				case "Player":		
						StartCoroutine("ExplZombie");
						break;
					
				case "FootTrap":		
						AddDamageToEnemy();
					break;
					
				case "Mine":		
						AddDamageToEnemy();
					break;
					
				case "ToyTruck":		
					
					// A truck kills without touching health, and flashForever keeps the sprite
					// flashing through the death.
					Flash flash = GetComponent<Flash>();
					flash.flashForever = true;
					flash.FlashSprite();
					
					StartCoroutine("DestroyEnemy");
					
					break;
					
				case "Lighting":		
					AddDamageToEnemy();
					break;
						
				case "CatapultWaterBalloon":		
					AddDamageToEnemy();
					break;
					
					
				case "Fort":		
					StartCoroutine("ExplZombie");
					break;
			}
			
			
		}
		
	}

    public void AddDamageToEnemy()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayAudio(hitAudioToPlay);
        }

        Flash flash = GetComponent<Flash>();

        Health health = GetComponent<Health>();

        health.AddDamage(1);

        // At 0 health or less, DestroyEnemy disables this component and its collider before its
        // first yield, so no later trigger can start it twice.
        if (health.health <= 0)
        {
            flash.flashForever = true;

            StartCoroutine("DestroyEnemy");

        }


        // Flashes on every hit; on the killing hit, the flag set above keeps it flashing until the
        // object is destroyed.
        flash.FlashSprite();
    }
	
	
	public IEnumerator DestroyEnemy()
	{
		if (SoundManager.instance != null)
		{
			SoundManager.instance.PlayAudio(exploAudioToPlay);
		}
		
		
		collider.enabled = false;
		
		// The coroutine keeps running after this, because disabling a component does not stop its
		// coroutines.
		this.enabled = false;
		
		navMeshAgent.enabled = false;
		
		exSpriteAnimation anim = GetComponent<exSpriteAnimation>();
			
		anim.Play("Zombie_Expl");
		
		while (anim.IsPlaying("Zombie_Expl"))
		{		
			yield return null;
		}
		
		FadeSprite fadeSprite = GetComponent<FadeSprite>();
		
		yield return fadeSprite.StartCoroutine("Fade");
		
		// Destroy takes effect at the end of the frame, so the check below still runs.
		Destroy(gameObject);

        // The kill is reported only while the battle is still running.
        if (!Battle.isGameOver)
        {
            Battle.instance.OnEnemyDestroyed();
        }

	}
	
	IEnumerator ExplZombie()
	{
		collider.enabled = false;
		
		this.enabled = false;
		
		
		if (SoundManager.instance != null)
		{
			SoundManager.instance.PlayAudio(exploAudioToPlay);
		}
		
		exSpriteAnimation anim = GetComponent<exSpriteAnimation>();
			
		anim.Play("Zombie_Expl");

        Handheld.Vibrate();
				
		while (anim.IsPlaying("Zombie_Expl"))
		{		
			yield return null;
		}

        // The kill is reported after the explosion animation and before the object is destroyed.
        Battle.instance.OnEnemyDestroyed();

		Destroy(gameObject);
	}
	
	/// <summary>
	/// Waits for the Freeze component, then resumes the chase. FreezeState.OnExit re-enables the
	/// agent.
	/// </summary>
	IEnumerator Freeze()
	{
		Freeze freeze = GetComponent<Freeze>();
		
		yield return freeze.StartCoroutine("FreezeGameObject");
		
		stateMachine.ChangeState(MoveToPlayer.instance);
	}
	
	void OnGameOver()
	{
		collider.enabled = false;
		
		this.enabled = false;
		
		navMeshAgent.enabled = false;
		
		exSpriteAnimation anim = GetComponent<exSpriteAnimation>();
		// The idle animation plays after the collider, component and agent are turned off, so the
		// zombie stays where it is.
		anim.Play("Zombie_Idle");
	}
	
	public class MoveToPlayer : State<Zombie>
	{
		public static MoveToPlayer instance = new MoveToPlayer();
		
		public override void OnUpdate (Zombie e)
		{
			if (e.navMeshAgent.enabled)
			{
				// The destination is set on every update so the path follows the player's current
				// position.
				e.navMeshAgent.SetDestination(e.player.position);
			}
		}	
	}
	
	public class FreezeState : State<Zombie>
	{
		public static FreezeState instance = new FreezeState();
		
		public override void OnEnter (Zombie e)
		{
			// Turning off the agent stops the zombie where it is; the Freeze coroutine started
			// next is what ends this state.
			e.navMeshAgent.enabled = false;
			
			e.StartCoroutine("Freeze");
		}
		
		public override void OnExit (Zombie e)
		{
			e.navMeshAgent.enabled = true;
		}
	}
}
