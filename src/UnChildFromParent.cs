/*
 * Detaches every child in Awake. It always takes index 0, because each detach shifts the remaining
 * children down.
 */
using UnityEngine;

public class UnChildFromParent : MonoBehaviour 
{
	void Awake () 
	{
		int childCount = transform.childCount;
		
		for (int i = 0; i < childCount; i ++)
		{
			transform.GetChild(0).parent = null;
		}
	}

}
