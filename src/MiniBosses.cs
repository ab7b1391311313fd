/*
 * Sends every listed mini-boss to its Destroy AI state; entries without an Ai component are
 * skipped.
 */
using UnityEngine;


public class MiniBosses : MonoBehaviour
{
	public GameObject[] miniBosses;
	
	public void DestroyMiniBosses()
	{
		for(int x = 0; x < miniBosses.Length; x++)
		{
			Ai ai = miniBosses[x].GetComponent<Ai>();
			if(ai != null)
			{
				ai.ChangeState(AiStateType.Destroy);
			}
		}
	}
}
