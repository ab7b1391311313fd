/*
 * Zombie version of Ai. On Awake it plays its AudioSource when sound is on. It maps state changes
 * to the zombie's own idle, walk, freeze and destroy components, and turns trigger hits into
 * damage based on the other collider's tag.
 */
using UnityEngine;

public class ZombieAi : Ai
{
    [HideInInspector]
    public bool isFortAttackTrigger;

    public override void Awake()
    {
        if (SoundManager.instance != null && SoundManager.instance.IsSoundEnabled)
        {
            AudioSource audioSource = GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.Play();
            }
        }

        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Exits the current state before picking the new one. Only Idle, Walk, Frezze and Destroy are
    /// handled; any other value re-enters the current state after exiting it. Each of these state
    /// components must be on the object.
    /// </summary>
    public override void ChangeState(AiStateType newState)
    {
        if (currentAiState != null)
        {
            currentAiState.OnExit(this);
        }

        switch (newState)
        {
            case AiStateType.Idle:
                currentAiState = GetComponent<ZombieIdle>();

                break;

            case AiStateType.Walk:
                currentAiState = GetComponent<ZombieWalk>();

                break;

            case AiStateType.Frezze:
                currentAiState = GetComponent<FreezeAiState>();
                break;

            case AiStateType.Destroy:
                currentAiState = GetComponent<Destory>();
                break;


        }

        currentAiState.OnEnter(this);
    }

    public override void OnTriggerEnter(Collider other)
    {

        // Tags not listed here are ignored.
        switch (other.tag)
        {
            // A PlayerWaterBalloon without a WaterBalloon component deals no damage.
            case "PlayerWaterBalloon":
                var wb =other.GetComponent<WaterBalloon>();
                if(wb!=null)
                {
                    if (wb.isPlaneWaterBalloon)
                    {
                        AddDamageToEnemy(100);

                    }
                    else
                    {
                        AddDamageToEnemy(1);
                    }

                }
                break;

            case "FreezeWaterBalloon":

                // This check keeps a second freeze balloon from restarting a freeze that is
                // already running.
                if (isFrozen == false)
                    ChangeState(AiStateType.Frezze);
                break;

            case "Player":
                // Touching the player vibrates the device and passes the zombie's full current
                // health as damage; ToyTruck and Fort do the same.
                Handheld.Vibrate();

                AddDamageToEnemy(this.health.health);

                break;

            case "FootTrap":
                
                AddDamageToEnemy(1);
                break;

              case "Mine":
                AddDamageToEnemy(1);
                break;

            case "ToyTruck":
                AddDamageToEnemy(this.health.health);

                break;

            case "Lighting":

                AddDamageToEnemy(1);

                break;

            case "CatapultWaterBalloon":
                AddDamageToEnemy(1);

                break;
            case "Fort":
                AddDamageToEnemy(health.health);

                break;
            case "EnemyFortAttackTrigger":

                break;

        }

    }

    public override void OnTriggerExit(Collider other)
    {
        switch (other.tag)
        {
            case "EnemyFortAttackTrigger":

                break;


        }

    }

}
