/*
 * Turns the listed colliders off while this component is enabled and back on when it is disabled.
 */
using UnityEngine;

public class EnableDisableColliders : MonoBehaviour
{
	public Collider[] colliderToEnableDisable;

	void OnEnable()
	{
		for (int i = 0; i < colliderToEnableDisable.Length; i ++)
		{
			colliderToEnableDisable[i].enabled = false;
		}
	}


	void OnDisable()
	{
		for (int i = 0; i < colliderToEnableDisable.Length; i ++)
		{
			colliderToEnableDisable[i].enabled = true;
		}
	}
}
