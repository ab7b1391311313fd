/*
 * Attacks a fort that still has health, aiming downward, and returns to Idle afterward; without
 * such a fort it clears canAttackFort and idles.
 */
using UnityEngine;

public class AttackForts : AiState {
	public string animToPlay;
	public override void OnEnter (Ai ai){
		if(ai.fortToAttack != null && ai.fortToAttack.health > 0){
			Vector3 dir = ai.fortToAttack.transform.position - ai._transform.TransformPoint(ai.attack.spawnPoint);
			// The vertical part is replaced before normalizing, so the shot always angles
			// downward.
			dir.y=-0.5f;
			dir.Normalize();
			ai.attack.dir = dir;
			ai.anim.Play(animToPlay);
		}
		else{
			ai.canAttackFort = false;
			ai.ChangeState(AiStateType.Idle);
		}
	}
	
	public override void OnUpdate (Ai ai){
		if(!ai.anim.IsPlaying(animToPlay)){
			ai.ChangeState(AiStateType.Idle);
		}
	}
}
