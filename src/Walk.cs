/*
 * AI walk state: steers the nav agent towards targetMovePoint every frame and switches to
 * AttackFort or Attack as soon as either becomes possible.
 */
using UnityEngine;

public class Walk : AiState
{
    public string animToPlay;

    public override void OnEnter(Ai ai)
    {
        ai.anim.Play(animToPlay);
    }

    public override void OnUpdate(Ai ai)
    {
        if (ai.navMeshAgent.enabled) // if player should not move return will not be false only based on Pause 
        {
            ai.navMeshAgent.SetDestination(ai.targetMovePoint.position);
        } 
        if (ai.canAttackFort)
        {
            ai.ChangeState(AiStateType.AttackFort);
        }

        else if (ai.canAttack)
        {
            ai.ChangeState(AiStateType.Attack);

        }

    }


    public override void OnExit(Ai ai)
    {
        // Clears the path by aiming at the current position, then stops the agent.
        ai.navMeshAgent.SetDestination(ai._transform.position);
        ai.navMeshAgent.Stop();
    }

}
