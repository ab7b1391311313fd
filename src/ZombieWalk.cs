using UnityEngine;

/// <summary>
/// Moves the zombie straight toward ai.target with its CharacterController, without a nav mesh.
/// </summary>
public class ZombieWalk : AiState
{
    public string animToPlay;
    public CharacterController controller;
    public float speed = 5;

    public override void OnEnter(Ai ai)
    {
        ai.anim.Play(animToPlay);
    }

    public override void OnUpdate(Ai ai)
    {
        // With no target the zombie stands still in the walk state.
        if (ai.target != null)
        {
            // controller.Move moves based on a vector direction. This diretion is
            // the direction towards the target, therefore:
            //  1) find direction by subtracting the currnt position of the zombie from its target:
            Vector3 dir = ai.target.position - ai._transform.position;
            //  2) zero the y component since we only move on the ground plane.
            dir.y = 0;
            //  3) normalise dir, because we dont want the speed involved, only the direction.
            dir.Normalize();
            // 4) call Move. Multiply by deltaTime since we want to move smoothly from frame to frame, and Speed ie. how fast does the thing move.
            controller.Move(dir * Time.deltaTime * speed);




        }
    }
    public override void OnExit(Ai ai)
    {

    }

}
