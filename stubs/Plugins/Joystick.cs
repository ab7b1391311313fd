// Stand-in for Unity's Joystick asset (mobile standard assets): an enabled one follows the host's stick.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Rect touchZone;

	static bool held;
	static Vector2 stick;

	/// <summary>
	/// The host holds the stick at x, y (each -1..1).
	/// </summary>
	public static void Hold(float x, float y)
	{
		held = true;
		stick = new Vector2(Mathf.Clamp(x, -1f, 1f), Mathf.Clamp(y, -1f, 1f));
	}

	public static void LetGo()
	{
		held = false;
		stick = Vector2.zero;
	}

	public Vector2 position
	{
		get { return IsFingerDown() ? stick : Vector2.zero; }
	}

	public bool IsFingerDown()
	{
		return held && enabled;
	}
}
