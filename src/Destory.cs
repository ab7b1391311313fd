/*
 * Death state for an Ai. OnEnter disables the AI, its collider and its nav agent, flashes the
 * sprite and plays the death sound. DestroyCoroutine then plays the death animation and fades the
 * sprite out. Finally it destroys the object, or, for a mini boss that is still allowed to reset,
 * respawns it walking.
 */
using UnityEngine;
using System.Collections;


public class Destory : AiState {

    public string animToPlay;

    public override void OnEnter(Ai ai)
    {

        ai.enabled = false;
        ai.collider.enabled = false;
        if (ai.typeEnemy == Enemy.TypeEnemy.zombie)
        {
            var controller = GetComponent<CharacterController>();
            if (controller != null)
            {
                controller.isTrigger = false;
            }
        }

        // Mini bosses, which can respawn below, do not get the endless flash.
        if (ai.isMiniBoss == false)
        {
            ai.flash.flashForever = true;
        }

        ai.flash.FlashSprite();

        if (SoundManager.instance != null)
            SoundManager.instance.PlayAudio(ai.destroyAudioToPlay);



        ai.navMeshAgent.enabled = false;
        StartCoroutine(DestroyCoroutine(ai));

      

         
    }
    IEnumerator DestroyCoroutine(Ai ai)
    {
        // A boss that is not a mini boss removes its mini bosses and blocks any later mini boss
        // reset.
        if (ai.typeEnemy == Enemy.TypeEnemy.boss)
        {
            if (ai.isMiniBoss == false)
            {
                MiniBosses mini = ai.GetComponent<MiniBosses>();
                mini.DestroyMiniBosses();
                Ai.canResetMiniBoss = false;

              
            }
        }      
     
        ai.anim.Play(animToPlay);
        // Waits frame by frame until the death clip ends before fading.
        while (ai.anim.IsPlaying(animToPlay))
        {
            yield return null;
        }

        yield return ai.fadeSprite.StartCoroutine("Fade");

       
        if (ai.isMiniBoss==false)
        {
            Destroy(gameObject);
        }
        else if(Ai.canResetMiniBoss)
        {
            if (BattleSelect1.isInExtremeMode)
            {
                ai.health.health = 3;
            }
            else
            {
                ai.health.health = 1;
            }

            //reset pos in world space
            Vector3 centerTop = Vector3.zero;
            centerTop.z = Battle.height / 2f + 5f;
            ai._transform.position = centerTop;
            ai.fadeSprite.ResetFade();
            ai.enabled = true;
            ai.collider.enabled = true;
            ai.canAttackFort = false;
            ai.canAttack = false;
          
            ai.navMeshAgent.enabled = true;
            ai.ChangeState(AiStateType.Walk);
        }
        else
        {
            Destroy(gameObject);
        }     

        // Only ordinary enemies report a kill, and only while the game is not over.
        if (ai.typeEnemy != Enemy.TypeEnemy.boss &&ai.isMiniBoss==false)
        {
            if(!Battle.isGameOver)
            {
                Battle.instance.OnEnemyDestroyed();
            }
            

        }
       

    }

}
