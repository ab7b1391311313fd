/*
 * Aims the attack at the target and returns to Idle when the animation ends.
 */
using UnityEngine;

public class AttackAiState : AiState {
	public string animToPlay;
	public override void OnEnter(Ai ai){
		// The aim starts from the spawn point converted to world space.
		Vector3 dir = ai.target.position - ai._transform.TransformPoint(ai.attack.spawnPoint);
		dir.Normalize();
		ai.attack.dir = dir;
		ai.anim.Play(animToPlay);

	}
	public override void OnUpdate(Ai ai){
		if(!ai.anim.IsPlaying(animToPlay)){
			ai.ChangeState(AiStateType.Idle);
		}
	}
}
