/*
 * Destroys its own GameObject on the first frame it starts.
 */
using UnityEngine;

public class RemoveGameObjectAtStart : MonoBehaviour {

	void Start () {
    Destroy(gameObject);
	}

}
