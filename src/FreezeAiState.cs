using UnityEngine;
using System.Collections;


/// <summary>
/// Stops the nav agent while the freeze effect runs, then walks again.
/// </summary>
public class FreezeAiState : AiState
{
    public override void OnEnter(Ai ai)
    {
        ai.isFrozen = true;
        ai.navMeshAgent.enabled = false;

        StartCoroutine(Freeze(ai));
    }
    public override void OnExit(Ai ai)
    {
        //if this is true then still frozen and OnExit was called 
        //because other state wanted to change state 
        //but we are now finished frozen so start enteing original state
      
        if (ai.isFrozen)
        {
            // Exiting early cancels the freeze coroutine so it cannot switch state later on top of
            // the new state.
            StopAllCoroutines(); //stop the frezze coruntine if it runing
        }
        ai.isFrozen = false;
        ai.navMeshAgent.enabled = true;
    }

    IEnumerator Freeze(Ai ai)
    {        

       // Waits for the freeze effect to finish before resuming the walk.
       yield return ai.freeze.StartCoroutine("FreezeGameObject");
        //after frozne change to original state
        ai.ChangeState(AiStateType.Walk);

         
       
    }

}
