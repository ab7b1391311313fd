using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToyTruck : MonoBehaviour
{
	public Vector3 dir = -Vector3.forward;
	public float speed = 5;
	
	private Transform cachedTransform;
		
	StateMachine<ToyTruck>stateMachine = new StateMachine<ToyTruck>();
	public NavMeshObstacle fortNavMeshObstacle;
	private float speedTmp; // This truck's speed from before its freeze
	
	void Start ()
	{
		// Moves the root of the hierarchy, so everything under it travels with the truck.
		cachedTransform = transform.root;
		
		stateMachine.SetOwner(this);
		
		stateMachine.SetCurrentState(Move.instance);

        // Vibrates once per spawned truck.
        Handheld.Vibrate();
	}
	
	void Update ()
	{	
		stateMachine.OnUpdate();
	}
	
	void OnEnable()
	{
		EventManager.RemoveEnemyEvent += OnRemoveEnemyEvent;
	}
	
	void OnDisable()
	{
		EventManager.RemoveEnemyEvent -= OnRemoveEnemyEvent;
	}
	
	void OnRemoveEnemyEvent()
	{
		// A truck removed at a battle's clear is not a kill.
		enabled = false;
		Destroy(gameObject);
	}
	
	/// <summary>
	/// While frozen, both obstacles are enabled so navmesh agents path around the truck and fort.
	/// </summary>
	IEnumerator Freeze(ToyTruck e)
	{
		NavMeshObstacle nMesh = GetComponent<NavMeshObstacle>();
			
		nMesh.enabled = true;
        fortNavMeshObstacle.enabled = true;
		
		Freeze freeze = e.GetComponent<Freeze>();
		
		yield return freeze.StartCoroutine("FreezeGameObject");
		
		// Switches back to Move before the obstacles are turned off. FreezeState.OnExit restores
		// speed.
		stateMachine.ChangeState(Move.instance);
		
		nMesh.enabled = false;
        fortNavMeshObstacle.enabled = false;

	}
	
	public class Move : State<ToyTruck>
	{
		public static Move instance = new Move();
		
		public override void OnUpdate (ToyTruck e)
		{
			// Speed is in units per second. Translate uses the root's local axes.
			e.cachedTransform.Translate(e.dir * e.speed * Time.deltaTime);
		}
	}

	public class FreezeState : State<ToyTruck>
	{
		public static FreezeState instance = new FreezeState();
		
		/// <summary>
		/// Remembers the speed so OnExit can restore it, then stops the truck.
		/// </summary>
		public override void OnEnter (ToyTruck e)
		{
			e.speedTmp = e.speed;

            e.speed = 0f;

            e.StartCoroutine("Freeze", e);
		}
		
		public override void OnExit (ToyTruck e)
		{
			e.speed = e.speedTmp;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		switch (other.tag)
		{
			case "FreezeWaterBalloon":		
				// Prevents a second freeze balloon from restarting the freeze.
				if ((stateMachine.CurrentState != FreezeState.instance))
				{
					stateMachine.ChangeState(FreezeState.instance);
				}
				break;
				
		}
		
		
	}

    void OnDestroy()
    {
        // Battle counts the enemy only while a battle is running. Destruction during scene unload
        // or at a battle's clear is not counted.
        if (Battle.instance != null && enabled)
        {
            if (!Battle.isGameOver)
            {
                Battle.instance.OnEnemyDestroyed();
            }
        }
    }
}
