/*
 * Controls one enemy as a state machine whose states are AiState components on the same
 * GameObject. ChangeState exits the current state, fetches the component for the requested type
 * and enters it, and Update forwards each frame to that state. Awake fills in missing references
 * and subscribes to enemy removal for the object's whole life, while the game-over subscription
 * follows enable and disable. Trigger contacts apply damage by tag, switching to Destroy at zero
 * health or flashing otherwise, and they set the canAttack and canAttackFort flags.
 */
using ex2D;
using System;
using UnityEngine;

public class Ai : MonoBehaviour
{
	public AiState currentAiState;
	public exSpriteAnimation anim;
	public NavMeshAgent navMeshAgent;
	public Transform targetMovePoint;
	public Attack attack;
	public Transform target;
	public Freeze freeze;
	public Health health;
	public Flash flash;
	public AudioClip destroyAudioToPlay;
	public FadeSprite fadeSprite;
	public Enemy.TypeEnemy typeEnemy;
	public bool footTrapDestoryInstantly;
	[HideInInspector]
	public bool canAttack;
	[HideInInspector]
	public Transform _transform;
	[HideInInspector]
	public bool isFrozen;
	[HideInInspector]
	public bool canAttackFort;
	[HideInInspector]
	public Health fortToAttack;
	public bool isMiniBoss;
	/// <summary>
	/// Static, so all enemies share it; Start sets it true whenever an enemy of the boss type
	/// starts.
	/// </summary>
	public static bool canResetMiniBoss;

	public virtual void Awake()
	{
		if (this.anim == null) {
			this.anim = base.GetComponent<exSpriteAnimation>();
		}
		if (this.navMeshAgent == null) {
			this.navMeshAgent = base.GetComponent<NavMeshAgent>();
		}
		// When no target is assigned, an object tagged "Player" must exist; its child
		// "EnemyAttackRange" becomes the move point.
		if (this.target == null) {
			this.target = GameObject.FindGameObjectWithTag("Player").transform;
		}
		if (this.targetMovePoint == null) {
			this.targetMovePoint = this.target.transform.FindChild("EnemyAttackRange");
		}
		if (this.attack == null) {
			this.attack = base.GetComponent<Attack>();
		}
		if (this.freeze == null) {
			this.freeze = base.GetComponent<Freeze>();
		}
		if (this.health == null) {
			this.health = base.GetComponent<Health>();
		}
		if (this.flash == null) {
			this.flash = base.GetComponent<Flash>();
		}
		if (this.fadeSprite == null) {
			this.fadeSprite = base.GetComponent<FadeSprite>();
		}
		EventManager.RemoveEnemyEvent += this.OnRemoveEnemyEvent;
	}

	public virtual void Start()
	{
		if (this.typeEnemy == Enemy.TypeEnemy.boss) {
			Ai.canResetMiniBoss = true;
		}
		this._transform = base.transform;
		// An enemy that starts after the game is over goes straight to the game-over shutdown
		// instead of entering its first state. Clearing updateRotation lets the agent move the
		// transform without rotating it.
		if (!Battle.isGameOver) {
			this.navMeshAgent.updateRotation = false;
			if (this.currentAiState != null) {
				this.currentAiState.OnEnter(this);
			}
		} else {
			this.OnGameOverEvent();
		}
	}

	private void OnEnable()
	{
		EventManager.OnGameOverEvent += this.OnGameOverEvent;
	}

	private void OnDisable()
	{
		EventManager.OnGameOverEvent -= this.OnGameOverEvent;
	}

	private void OnDestroy()
	{
		// Without this, the static event would keep calling into a destroyed enemy.
		EventManager.RemoveEnemyEvent -= this.OnRemoveEnemyEvent;
	}

	private void OnGameOverEvent()
	{
		// Idle must be set before base.enabled is cleared, because ChangeState does nothing on a
		// disabled component; turning off the collider stops further trigger hits.
		this.navMeshAgent.SetDestination(this._transform.position);
		this.navMeshAgent.Stop();
		this.ChangeState(AiStateType.Idle);
		base.collider.enabled = false;
		// Disabling runs OnDisable, which unsubscribes the game-over event; RemoveEnemyEvent still
		// reaches this enemy.
		base.enabled = false;
	}

	private void OnRemoveEnemyEvent()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void Update()
	{
		if (this.currentAiState != null) {
			this.currentAiState.OnUpdate(this);
		}
	}

	/// <summary>
	/// Works only while enabled. Each requested state's component must exist on this GameObject, or
	/// OnEnter is called on null; a value with no case keeps the current state, which is exited and
	/// then entered again.
	/// </summary>
	public virtual void ChangeState(AiStateType newState)
	{
		if (base.enabled) {
			if (this.currentAiState != null) {
				this.currentAiState.OnExit(this);
			}
			switch (newState) {
			case AiStateType.Idle:
				this.currentAiState = base.GetComponent<Idle>();
				break;
			case AiStateType.Walk:
				this.currentAiState = base.GetComponent<Walk>();
				break;
			case AiStateType.Attack:
				this.currentAiState = base.GetComponent<AttackAiState>();
				break;
			case AiStateType.Frezze:
				this.currentAiState = base.GetComponent<FreezeAiState>();
				break;
			case AiStateType.Destroy:
				this.currentAiState = base.GetComponent<Destory>();
				break;
			case AiStateType.AttackFort:
				this.currentAiState = base.GetComponent<AttackForts>();
				break;
			case AiStateType.Slap:
				this.currentAiState = base.GetComponent<AiSlapState>();
				break;
			}
			this.currentAiState.OnEnter(this);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		switch (other.tag) {
		case "PlayerWaterBalloon":
			{
				WaterBalloon waterBalloon = other.GetComponent<WaterBalloon>();
				if (waterBalloon != null) {
					// Plane balloons deal 100 damage, ordinary ones 1.
					if (waterBalloon.isPlaneWaterBalloon) {
						this.AddDamageToEnemy(100);
					} else {
						this.AddDamageToEnemy(1);
					}
				}
				break;
			}
		case "CatapultWaterBalloon":
			// Werewolves take 2 from catapult balloons; the other listed types take 1, and any
			// unlisted type takes none.
			switch (this.typeEnemy) {
			case Enemy.TypeEnemy.alien:
				this.AddDamageToEnemy(1);
				break;
			case Enemy.TypeEnemy.bullly:
				this.AddDamageToEnemy(1);
				break;
			case Enemy.TypeEnemy.weakKid:
				this.AddDamageToEnemy(1);
				break;
			case Enemy.TypeEnemy.werewolf:
				this.AddDamageToEnemy(2);
				break;
			case Enemy.TypeEnemy.boss:
				this.AddDamageToEnemy(1);
				break;
			}
			break;
		case "FreezeWaterBalloon":
			if (!this.isFrozen) {
				this.ChangeState(AiStateType.Frezze);
			}
			break;
		case "FootTrap":
			// An instant foot trap passes the enemy's full current health as damage.
			if (this.footTrapDestoryInstantly) {
				this.AddDamageToEnemy(this.health.health);
			} else {
				this.AddDamageToEnemy(1);
			}
			break;
		case "Mine":
			this.AddDamageToEnemy(1);
			break;
		case "EnemyAttackRangeTrigger":
			if (!this.canAttack) {
				this.canAttack = true;
			}
			break;
		case "ToyTruck":
			this.AddDamageToEnemy(this.health.health);
			break;
		case "Lighting":
			this.AddDamageToEnemy(1);
			break;
		case "Grenade":
			this.AddDamageFromGrenade();
			break;
		case "EnemyFortAttackTrigger":
			// The Health comes from the trigger's parent, and the flag is set only if one is
			// found; the first fort stays the target until the enemy exits its trigger.
			if (!this.canAttackFort) {
				this.fortToAttack = other.transform.parent.GetComponent<Health>();
				if (this.fortToAttack != null) {
					this.canAttackFort = true;
				}
			}
			break;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// Exiting only clears the flags; fortToAttack keeps its last value.
		switch (other.tag) {
		case "EnemyAttackRangeTrigger":
			if (this.canAttack) {
				this.canAttack = false;
			}
			break;
		case "EnemyFortAttackTrigger":
			if (this.canAttackFort) {
				this.canAttackFort = false;
			}
			break;
		}
	}

	public void AddDamageToEnemy(int amount)
	{
		// Damage is ignored after game over or while the component is disabled.
		if (!Battle.isGameOver && base.enabled) {
			this.health.AddDamage(amount);
			if (this.health.health <= 0) {
				this.ChangeState(AiStateType.Destroy);
			} else {
				this.flash.FlashSprite();
			}
		}
	}

	public void AddDamageFromGrenade()
	{
		// Non-bosses lose their full current health; bosses take 2.
		if (this.typeEnemy != Enemy.TypeEnemy.boss) {
			this.AddDamageToEnemy(this.health.health);
		} else {
			this.AddDamageToEnemy(2);
		}
	}
}
