/*
 * Plays "Boss_Slap" on entry and returns to Idle once the animation stops playing.
 */
using ex2D;
using UnityEngine;

public class AiSlapState : AiState
{
	public override void OnEnter(Ai ai)
	{
		ai.anim.Play("Boss_Slap");
	}

	public override void OnUpdate(Ai ai)
	{
		if (!ai.anim.IsPlaying("Boss_Slap")) {
			ai.ChangeState(AiStateType.Idle);
		}
	}
}
