/*
 * Applies the player's bought upgrade tier to the Health, MoveController and child
 * exSpriteAnimation on this object. Init is not a Unity message, so other code has to call it. It
 * checks the tiers in ManagerPlayerPrefs from highest to lowest. The first tier found sets max
 * health, speed and that tier's set of animation clips through SetUpgrade.
 */
using UnityEngine;

public class ApplyUpgrades : MonoBehaviour
{

    //GREEN***********************
    public exSpriteAnimClip idleGreenUpgrade, throwGreenUpgrade, walkGreenUpgrade,
                           dBW12GreenUpgrade, shotgunGreenUpgrade,gameOverGreenUpgrade;
    //BLUE***********************
    public exSpriteAnimClip idleBlueUpgrade, throwBlueUpgrade, walkBlueUpgrade,
                       m16BlueUpgrade, shotgunBlueUpgrade, gameOverBlueUpgrade;

    //GOLD***********************
    public exSpriteAnimClip idleGoldUpgrade, throwGoldUpgrade, walkGoldUpgrade,
                             m16GoldUpgrade, shotgunGoldUpgrade, gameOverGoldUpgrade;

    /// <summary>
    /// Per-tier max health and speed; Init applies the highest bought tier's.
    /// </summary>
    public int upgrade1MaxHp=3, upgrade2MaxHp=6, upgrade3MaxHp=9;
    public float upgrade1Speed=3, upgrade2Speed=6, upgrade3Speed=9;

    public void Init()
    {
        // Health may be missing, since SetMaxHp checks it for null, but SetSpeed and
        // SetAnimationFor use the controller and the animation without any check.
        Health health = GetComponent<Health>();
        MoveController moveController = GetComponent<MoveController>();
        exSpriteAnimation anim = GetComponentInChildren<exSpriteAnimation>();

        // The highest bought tier sets max health, speed and clips; with none, max health 3 and
        // speed 3.75. In extreme mode max health becomes 1.
        if (ManagerPlayerPrefs.GetBool(Perk.Upgrade3.ToString()))
            SetUpgrade(health, moveController, anim, upgrade3MaxHp, upgrade3Speed, Perk.Upgrade3);
        else if (ManagerPlayerPrefs.GetBool(Perk.Upgrade2.ToString()))
            SetUpgrade(health, moveController, anim, upgrade2MaxHp, upgrade2Speed, Perk.Upgrade2);
        else if (ManagerPlayerPrefs.GetBool(Perk.Upgrade1.ToString()))
            SetUpgrade(health, moveController, anim, upgrade1MaxHp, upgrade1Speed, Perk.Upgrade1);
        else
        {
            // When no tier is bought, the animation clips are left as they were.
            SetMaxHp(health,3);
            SetSpeed(moveController, 3.75f);
        }
    }

    private void SetUpgrade(Health health, MoveController moveController, exSpriteAnimation anim, int maxHp, float speed, Perk perk)
    {
        SetMaxHp(health, maxHp);
        SetSpeed(moveController, speed);
        SetAnimationFor(anim, perk);
    }

    /// <summary>
    /// Only maxHealth is set here; the current health value is not touched.
    /// </summary>
    private void SetMaxHp(Health health, int val)
    {
        if (health != null)
        {
            // Extreme mode is read from BattleSelect1 when Init runs, so it must be set before
            // Init is called.
            if (BattleSelect1.isInExtremeMode == false)
            {
                health.maxHealth = val;
            }
            else
            {
                health.maxHealth = 1;
            }
        }
    }
    private void SetSpeed(MoveController moveController, float val)
    {
        moveController.speed = val;
    }

    void SetAnimationFor(exSpriteAnimation anim, Perk perk)
    {
        // Stopping first, then clearing the default clip and the clip list, leaves only the chosen
        // tier's six clips registered, with no clips from an earlier skin left behind.
        anim.Stop();
        anim.defaultAnimation = null;

        anim.animations.Clear();

        switch (perk)
        {

            case Perk.Upgrade1:
                anim.defaultAnimation = idleGreenUpgrade;
             
                //replace anim
                anim.AddAnimation(idleGreenUpgrade);
                anim.AddAnimation(throwGreenUpgrade);
                anim.AddAnimation(walkGreenUpgrade);
                // The green set has a DBW12 clip where the blue and gold sets have an M16 clip.
                anim.AddAnimation(dBW12GreenUpgrade);
                anim.AddAnimation(shotgunGreenUpgrade);
                anim.AddAnimation(gameOverGreenUpgrade);


                break;

            case Perk.Upgrade2:
                anim.defaultAnimation = idleBlueUpgrade;
               

                //replace anim
                anim.AddAnimation(idleBlueUpgrade);
                anim.AddAnimation(throwBlueUpgrade);
                anim.AddAnimation(walkBlueUpgrade);
                anim.AddAnimation(m16BlueUpgrade);
                anim.AddAnimation(shotgunBlueUpgrade);
                anim.AddAnimation(gameOverBlueUpgrade);

                break;

            case Perk.Upgrade3:
                anim.defaultAnimation = idleGoldUpgrade;

                //replace anim
                anim.AddAnimation(idleGoldUpgrade);
                anim.AddAnimation(throwGoldUpgrade);
                anim.AddAnimation(walkGoldUpgrade);
                anim.AddAnimation(m16GoldUpgrade);
                anim.AddAnimation(shotgunGoldUpgrade);
                anim.AddAnimation(gameOverGoldUpgrade);
                break;


        }

        
        // Play finds a clip by its name, so one of the clips just added must be named Player_Idle
        // for the idle animation to start.
        anim.Play("Player_Idle");

    }
}
