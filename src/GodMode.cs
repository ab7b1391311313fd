using UnityEngine;

/// <summary>
/// For time seconds the player takes no damage (Health off) and moves at speed; previousSpeed
/// keeps the normal speed to restore.
/// </summary>
public class GodMode : MonoBehaviour {
	public float time = 10;
	public float speed = 10;
	[HideInInspector]
	public float previousSpeed;
	[HideInInspector]
	public bool isInGodMode;

	public void EnterGodMode() {
		// Entering again while on only restarts the time, so previousSpeed keeps the normal speed.
		if(!isInGodMode) {
			isInGodMode = true;
			GetComponent<Health>().enabled = false;
			MoveController moveController = GetComponent<MoveController>();
			previousSpeed = moveController.speed;
			moveController.speed = speed;
		}
		CancelInvoke("ExitGodMode");
		Invoke("ExitGodMode",time);
	}

	void ExitGodMode() {
		isInGodMode = false;
		GetComponent<Health>().enabled = true;
		GetComponent<MoveController>().speed = previousSpeed;
	}
}
