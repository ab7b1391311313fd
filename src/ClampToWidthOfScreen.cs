/*
 * Awake sets local x to the left or right edge of the main orthographic camera's view, inset by
 * offset; size 5 and aspect 1.5 give Left -7.5 plus offset.
 */
using UnityEngine;

public class ClampToWidthOfScreen : MonoBehaviour {

	public Side side;
	public float offset;

	void Awake() {
		Camera cam = Camera.main;
		if(cam!=null) {
			float height = cam.orthographicSize * 2f;
			float width = height * cam.aspect;
			switch(side) {
			case Side.Left:
				SetPos(-width/2f+offset);
				break;
			case Side.Right:
				SetPos(width/2f-offset);
				break;
			default:
				break;
			}
		}
	}

	void SetPos(float w) {
		Vector3 toSet = transform.localPosition;
		toSet.x = w;
		transform.localPosition = toSet;
	}
}
