/*
 * AI idle state: plays its animation, then after attackWaitTime seconds switches to AttackFort,
 * Attack or Walk, in that order of priority.
 */
using UnityEngine;

public class Idle : AiState
{
    public string animToPlay;
    private float timer;

    public float attackWaitTime = 1f;

    public override void OnEnter(Ai ai)
    {
        ai.anim.Play(animToPlay);
        timer = attackWaitTime;
    }

    public override void OnUpdate(Ai ai)
    {

        
        if (Battle.isGameOver == false)
        {
            // The countdown pauses while the game is over, so the AI stays idle.
            timer -= Time.deltaTime; //do not let the idle do attack untell some time pass
            if (timer <= 0)
            {
                if (ai.canAttackFort)
                    ai.ChangeState(AiStateType.AttackFort);

                else if (ai.canAttack)
                    ai.ChangeState(AiStateType.Attack);

                else
                    ai.ChangeState(AiStateType.Walk);

                
            }
        } 
    }
}
