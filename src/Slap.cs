/*
 * Gives an AI a chance to slap away player water balloons. A hit may pop the balloon and switch
 * the AI to its slap state. The nested state plays the slap animation and then sends an Enemy back
 * to chasing.
 */
using System;
using UnityEngine;

public class Slap : MonoBehaviour 
{
	public float chance = 0.25f;
	public Ai ai;

	private void OnTriggerEnter(Collider other)
	{
		switch (other.tag)
		{
			case "PlayerWaterBalloon":
				// Random.value lies between 0 and 1 inclusive, so a chance of 1 slaps every
				// balloon and 0.25 slaps about a quarter of them.
				if (UnityEngine.Random.value <= chance)
				{
					if (ai != null)
					{
                        WaterBalloon waterBalloon = other.GetComponent<WaterBalloon>();

                        if (waterBalloon != null)
                        {
							// Started by name on the balloon, so the pop runs on the balloon's own
							// object.
							waterBalloon.StartCoroutine("DestroyWaterBalloon");
                        }

						ai.ChangeState(AiStateType.Slap);
					}
				}
				break;
		}
	}

    public class SlapWaterBalloon : State<Enemy>
    {
        public static SlapWaterBalloon instance = new SlapWaterBalloon();

        public override void OnEnter(Enemy e)
        {
            e.anim.Play("Boss_Slap");
        }

        public override void OnUpdate(Enemy e)
        {
            // Checked every update, so the chase resumes in the first update after the animation
            // ends.
            if (!e.anim.IsPlaying("Boss_Slap"))
            {
                e.stateMachine.ChangeState(Enemy.MoveToPlayer.instance);
            }
        }
    }
}
