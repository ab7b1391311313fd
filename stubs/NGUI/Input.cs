// Stand-in for NGUI's input: UICamera (the host's touches), UIEventListener, NGUITools.FindCameraForLayer.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The host touches go: only an active object with an enabled collider is hit; it gets
	/// OnPress(true). Returns whether it was hit.
	/// </summary>
	public static bool Press(GameObject go)
	{
		if (!Hit(go)) return false;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>
	/// The host lets go of go: OnPress(false) if it is still active, then OnClick if it is still hit.
	/// </summary>
	public static void Release(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (Hit(go)) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static bool Hit(GameObject go)
	{
		return go != null && go.activeInHierarchy && go.collider != null && go.collider.enabled;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null) onPress(gameObject, isPressed);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public static class NGUITools
{
	/// <summary>
	/// The first camera whose culling mask draws the layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera))) {
			if ((cam.cullingMask & (1 << layer)) != 0) return cam;
		}
		return null;
	}
}
