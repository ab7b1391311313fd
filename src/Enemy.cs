/// <summary>
/// Enemy.cs
/// 
/// The AI enemy control. It will determines which animation to play
/// according to the player's position. And it will also calculate the
/// damage/effect that the player's weapon bring to the enemy.
/// </summary>
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
    /// <summary>
    /// Type of enemy.
    /// </summary>
    public enum TypeEnemy {
        alien,
        bullly,
        weakKid,
        werewolf,
        boss,
		zombie,
    }

    /// <summary>
    /// State of the enemy, including
    /// MoveToPlayer, Attack and Freeze
    /// </summary>
    public StateMachine<Enemy> stateMachine = new StateMachine<Enemy>();

	public TypeEnemy typeEnemy; // Type of enemy
    public string dieAnimToPlay;
    public NavMeshAgent navMeshAgent; // NavMeshAgent of the AI enemy
	public Transform targetPoint; // The reference point that the enemy attack
	public Transform player; // Reference to player position
	public exSpriteAnimation anim; // Sprite animation component
	public float waitTime; // Attack interval. If the enemy doesn't leave attack trigger zone, it will attack player after wait for this amoiut of time
    public string walkAniToPlay; // Walk animation to play
    public string attackAniToPlay; // Attack animation to play
    private bool stopAttack;
	public Attack attack; // Attack script component	
    public bool footTrapDestoryInstantly; // For the boss only, is it destoryed instantly by foot trap, or lose 1 hp by foot trap.

	private bool isDestroyed; // Flag to identify whether the enemy is destroyed
	public AudioClip destroyAudioToPlay;
	public bool isMiniBoss;
	public static bool canResetMiniBoss; // Whether the miniboss can reset, not bieng destroyed by game over or planewatermilon
	private float attackWaitTimer; // This enemy's own wait between attacks, counted down by AttackState
	
	/// <summary>
	/// Init
	/// </summary>
	void Awake () {
		if (navMeshAgent == null) {
			navMeshAgent = GetComponent<NavMeshAgent>();
		}
		if (anim == null) {
			anim = GetComponent<exSpriteAnimation>();
		}
		// Both the player and its EnemyAttackRange child come from the tagged Player object, and
		// targetPoint is filled only when player was left unset.
		if (player == null) {
            player = GameObject.FindGameObjectWithTag("Player").transform;
			targetPoint = player.FindChild("EnemyAttackRange");
		}
		if (attack == null) {
			attack = GetComponent<Attack>();
		}
		EventManager.RemoveEnemyEvent += OnRemoveEnemyEvent;
	}
	
	void Start () {
        // Every enemy sets this flag in Start, so a later spawn sets it back to true after a boss
        // death has cleared it.
        Enemy.canResetMiniBoss = true; 
		// An enemy spawned after game over skips the state machine and goes straight to the idle
		// pose it would have taken from the event.
		if (!Battle.isGameOver) {
            // The "updateRotation" of the NavMeshAgent must set to false to avoid enemy being rotated when there are
            // collisions with other game objects
            navMeshAgent.updateRotation = false;
			stateMachine.SetOwner(this);
			stateMachine.SetCurrentState(MoveToPlayer.instance);
        } else {
            OnGameOverEvent();
        }
    }

    void OnEnable() {
        EventManager.OnGameOverEvent += OnGameOverEvent;
    }

    void OnDisable() {
        EventManager.OnGameOverEvent -= OnGameOverEvent;        
    }

    void OnDestroy() {
        EventManager.RemoveEnemyEvent -= OnRemoveEnemyEvent;
    }

    void OnRemoveEnemyEvent() {
        Destroy(gameObject);
    }

    /// <summary>
    /// This freezes the enemy in place: it takes no more hits, Update stops, the agent stops, and
    /// it plays its type's idle animation. Boss and zombie keep whatever animation they were
    /// playing.
    /// </summary>
    void OnGameOverEvent() {
        collider.enabled = false;
        enabled = false;
        navMeshAgent.enabled = false;
        exSpriteAnimation animSprite = GetComponent<exSpriteAnimation>();
        switch (typeEnemy) {
            case TypeEnemy.alien:
                animSprite.Play("Alien_Idle");
                break;
            case TypeEnemy.boss:
                break;
            case TypeEnemy.bullly:
                animSprite.Play("Bully_Idle");
                break;
            case TypeEnemy.weakKid:
                animSprite.Play("WeakKid_Idle");
                break;
            case TypeEnemy.werewolf:
                animSprite.Play("Werewolf_Idle");
                break;
        }
    }
	
	/// <summary>
	/// The update function calls the current state's update function, which
	/// will determines which animation to play
	/// </summary>
	void Update () {
		stateMachine.OnUpdate();
	}

    void OnTriggerEnter(Collider other) {
        switch (other.tag) {
            case "PlayerWaterBalloon":
                WaterBalloon waterBalloon = other.GetComponent<WaterBalloon>();
                if (waterBalloon != null) {
                    if (waterBalloon.isPlaneWaterBalloon) {
                        // A plane water balloon deals 100 damage to every type except the boss,
                        // which takes nothing from it.
                        if (typeEnemy != TypeEnemy.boss) {
                            AddDamageToEnemy(100);
                        }
                    }
                    else {
                        AddDamageToEnemy(1);
                    }
                }
                break;
            case "CatapultWaterBalloon":
                switch (typeEnemy) {
                    case TypeEnemy.alien:
                        AddDamageToEnemy(1);
                        break;
                    case TypeEnemy.bullly:
                        AddDamageToEnemy(1);
                        break;
                    case TypeEnemy.weakKid:
                        AddDamageToEnemy(1);
                        break;
                    case TypeEnemy.werewolf:
                        // The werewolf takes 2 damage from the catapult and every other listed
                        // type takes 1; a zombie takes none.
                        AddDamageToEnemy(2);
                        break;
                    case TypeEnemy.boss:
                        AddDamageToEnemy(1);
                        break;
                }
                break;
            case "FreezeWaterBalloon":
                // The state check stops a second freeze balloon from re-entering FreezeState and
                // starting another Freeze coroutine on top of the first.
                if (!isDestroyed && stateMachine.CurrentState != FreezeState.instance) {
                    stateMachine.ChangeState(FreezeState.instance);
                }
                break;
            case "FootTrap":
                // With this flag the foot trap kills at once whatever health is left; without it
                // the trap deals 1 damage.
                if (footTrapDestoryInstantly) {
                    Flash flash = GetComponent<Flash>();
                    flash.flashForever = true;
                    StartCoroutine("DestroyEnemy");					 
                    flash.FlashSprite();
                }
                else {
                    AddDamageToEnemy(1);
                }
                break;
			case "Mine":
				AddDamageToEnemy(1);
				break;
            case "EnemyAttackRangeTrigger":
                stopAttack = false;
                // A disabled enemy, which is frozen, dying or game over, stays in its state
                // instead of starting an attack.
                if (enabled) {
                    stateMachine.ChangeState(AttackState.instance);
                }
                break;
			case "ToyTruck":
				Flash toyTruckflash = GetComponent<Flash>();
				// A mini-boss comes back after respawn, so it does not flash forever.
				if (!isMiniBoss) {
					toyTruckflash.flashForever = true;
				}
				toyTruckflash.FlashSprite();
				StartCoroutine("DestroyEnemy");

				break;
			case "Lighting":
				AddDamageToEnemy(1);
				break;
            case "Fort":
                if (typeEnemy == TypeEnemy.boss) {
                    Fort fort = other.GetComponent<Fort>();
                    if (fort != null) {
                        fort.StartCoroutine("DestroyFort");
                    }
                }
                break;
        }

    }

    void OnTriggerExit(Collider other) {
        switch (other.tag) {
            case "EnemyAttackRangeTrigger":
                // Clearing this lets AttackState finish the current attack animation and then
                // return to MoveToPlayer.
                stopAttack = true;
                break;
        }
    }
	
	/// <summary>
	/// For enemy normal item, it will led to flash effect for a short time and enemy health
	/// will minu 1. When health below 0, use coroutine to wait for destory enemy until the effect
	/// finished.
	/// </summary>
	public void AddDamageToEnemy(int amount) {
        Flash flash = GetComponent<Flash>();
        Health health = GetComponent<Health>();
		health.AddDamage(amount);
		// Health at zero or below starts the death, and the flash still plays in that same call.
		if (health.health <= 0) {
			// Mini-bosses do not flash forever because the same object comes back after respawn
			// and would keep flashing.
			if (!isMiniBoss) {
				flash.flashForever = true;
			}
			StartCoroutine("DestroyEnemy");
		}	
		flash.FlashSprite();
	}
	
	/// <summary>
	/// Destory the enemy. Play the destory animtion first and then
	/// destory the game object at end of animation.
	/// </summary>
	public IEnumerator DestroyEnemy() {
		// The guard makes this coroutine run its body once per life: several hits in one frame may
		// each start DestroyEnemy, but only the first one gets past this check.
		if (!isDestroyed) {
			isDestroyed = true;
			enabled = false;
			// Stops a running freeze so that its ending cannot re-enable this component and switch
			// the dying enemy back to MoveToPlayer.
			StopCoroutine("Freeze");
			if (SoundManager.instance != null) {
				SoundManager.instance.PlayAudio(destroyAudioToPlay);
			}
			navMeshAgent.enabled = false;
			exSpriteAnimation anim = GetComponent<exSpriteAnimation>();
			anim.Play(dieAnimToPlay);
            if (typeEnemy == TypeEnemy.boss && !isMiniBoss) { // Boss and the boss is not miniboss
                MiniBosses miniBosses = GetComponent<MiniBosses>();
                miniBosses.DestroyMiniBosses();
                Enemy.canResetMiniBoss = false;
            }
			// The coroutine yields once per frame until the die animation ends, then waits for the
			// fade coroutine, so the object outlives its trigger callbacks for that whole span;
			// isDestroyed keeps repeat hits from running this body again.
			while (anim.IsPlaying(dieAnimToPlay)) {
				yield return null;
			}			
			FadeSprite fadeSprite = GetComponent<FadeSprite>();
			yield return fadeSprite.StartCoroutine("Fade");
			if (!isMiniBoss) {
				Destroy(gameObject);
			}
			else {
                // A mini-boss is reused rather than destroyed while canResetMiniBoss holds, and
                // that flag is cleared when a non-mini boss dies, so mini-bosses stop respawning
                // once the main boss falls.
                if (canResetMiniBoss) {
                    Health health = GetComponent<Health>();
                    if (BattleSelect1.isInExtremeMode) {
                        health.health = 2;
                    }
                    else {
                        health.health = 1;
                    }
                    // The z-value of miniboss spawning location is "top z-value + 5"
                    Vector3 centerTop = Vector3.zero;
                    centerTop.z = Battle.height / 2f + 5f;
                    transform.position = centerTop;
                    fadeSprite.ResetFade();
                    navMeshAgent.enabled = true;
                    enabled = true;
                    anim.PlayDefault();
                    // isDestroyed is cleared last, after health, position, fade, agent and
                    // animation are restored, so a hit that lands before this point cannot start a
                    // second death.
                    isDestroyed = false;
                }
                else {
                    Destroy(gameObject);
                }
			}
			// Bosses never report to Battle, and no kill is reported once the game is over; a
			// respawned mini-boss that is not of boss type still reports each death.
			if (typeEnemy != TypeEnemy.boss) {
				if (!Battle.isGameOver) {
					Battle.instance.OnEnemyDestroyed();
				}
			}
		}
    }

	/// <summary>
	/// Set the enemy to Freeze state for a amount of time
	/// </summary>
	IEnumerator Freeze() {
        // The component is disabled during the freeze, so Update does not run the state machine
        // and the attack trigger does not switch state.
        enabled = false;
		Freeze freeze = GetComponent<Freeze>();
		yield return freeze.StartCoroutine("FreezeGameObject");
		// A game over during the freeze missed this disabled enemy, so it halts now as Start does.
		if (Battle.isGameOver) {
			OnGameOverEvent();
			yield break;
		}
		enabled = true;
		stateMachine.ChangeState(MoveToPlayer.instance);
    }

    /// <summary>
    /// Enemy's AI to move towards player's position
    /// </summary>
    public class MoveToPlayer : State<Enemy> {
        public static MoveToPlayer instance = new MoveToPlayer();
        public override void OnEnter(Enemy e) {
            e.anim.Play(e.walkAniToPlay);
        }

        public override void OnUpdate(Enemy e) {
            if (e.navMeshAgent != null && e.targetPoint != null) {
                e.navMeshAgent.SetDestination(e.targetPoint.position);
            }
        }
    }

    /// <summary>
    /// Changing the enemy to freeze state. Let the coroutine
    /// to enable the enemy back to MoveToPlayer after a period
    /// of time
    /// </summary>
    public class FreezeState : State<Enemy> {
        public static FreezeState instance = new FreezeState();
        public override void OnEnter(Enemy e) {
            e.navMeshAgent.enabled = false;
            e.StartCoroutine("Freeze");
        }

        public override void OnExit(Enemy e) {
            e.navMeshAgent.enabled = true;
        }
    }

    /// <summary>
    /// Check if the player is in range and plays the attack animation.
    /// After certain amount of time, will plays attack animation again
    /// if the player is still in the attack range
    /// </summary>
    public class AttackState : State<Enemy> {
        public static AttackState instance = new AttackState();
        public override void OnEnter(Enemy e) {
            // The attack is aimed from the spawn point in world space, converted from the enemy's
            // local offset, toward the player's current position, and re-aimed before each attack.
            Vector3 dir = e.player.position - e.transform.TransformPoint(e.attack.spawnPoint);
            dir.Normalize();
            e.attack.dir = dir;
            // The agent is stopped and disabled so the enemy holds position while it attacks;
            // OnExit turns it back on.
            e.navMeshAgent.Stop();
            e.navMeshAgent.enabled = false;
            e.anim.Play(e.attackAniToPlay);
            e.attackWaitTimer = e.waitTime;
        }
        public override void OnUpdate(Enemy e) {
            // Play attack animation
            if (!e.anim.IsPlaying(e.attackAniToPlay)) {
                if (!e.stopAttack) {
                    // The wait counts down only after the attack animation ends, so the time
                    // between attacks is the animation length plus waitTime.
                    e.attackWaitTimer -= Time.deltaTime;
                    if (e.attackWaitTimer <= 0) {
                        Vector3 dir = e.player.position - e.transform.TransformPoint(e.attack.spawnPoint);
                        dir.Normalize();
                        e.attack.dir = dir;
                        e.anim.Play(e.attackAniToPlay);
                        e.attackWaitTimer = e.waitTime;
                    }
                }
                else {
                    e.stateMachine.ChangeState(MoveToPlayer.instance);
                }
            }
        }

        public override void OnExit(Enemy e) {
            e.navMeshAgent.enabled = true;
        }
    }
}
