/*
 * Zombie idle state that only plays animToPlay when entered.
 */
using UnityEngine;

public class ZombieIdle : AiState
{
    public string animToPlay;
    public override void OnEnter(Ai ai)
    {
        ai.anim.Play(animToPlay);
    } 
}
