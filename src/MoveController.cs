/*
 * Moves the character each frame along moveDir in the ground plane at speed units per second;
 * moveDir.y is ignored.
 */
using UnityEngine;


public class MoveController : MonoBehaviour
{
	// Cached component
	public CharacterController controller;
	
	public Vector3 moveDir;
	
	void Awake ()
	{
		if(controller == null)
		{
			controller = GetComponent<CharacterController>();
		}
	}
	
	public float speed;
	void Update ()
	{
		// Skipped while the controller is disabled, as it is during a pause or after game over.
		if(controller != null && controller.enabled)
		{
			// Move the character
			controller.Move(new Vector3(moveDir.x * speed, 0, moveDir.z * speed) * Time.deltaTime);
		}
	}
}
