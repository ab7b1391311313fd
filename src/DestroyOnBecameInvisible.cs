/*
 * Destroys the whole root hierarchy once this renderer is visible to no camera.
 */
using UnityEngine;

public class DestroyOnBecameInvisible : MonoBehaviour {

	public void OnBecameInvisible()  
	{
		Destroy(gameObject.transform.root.gameObject);
	}
}
