// Stand-in for Unity's camera and screen (UnityEngine): orthographic projection and OnBecameInvisible.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	// Every camera projects orthographically, looking along its transform's forward.
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;
		static HashSet<GameObject> seen = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The first enabled camera on an object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 local = new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = ToViewport(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		Vector3 ToViewport(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / (2 * orthographicSize * aspect) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
		}

		// Called by the engine each frame after LateUpdate: an object with a renderer or an exSprite
		// whose position leaves the main camera's view, after being in it, gets OnBecameInvisible.
		internal static void CheckVisibility()
		{
			Camera cam = main;
			HashSet<GameObject> now = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
			HashSet<GameObject> left = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
			if (cam != null)
			{
				List<Object> shown = new List<Object>(FindObjectsOfType(typeof(Renderer)));
				shown.AddRange(FindObjectsOfType(typeof(exSprite)));
				foreach (Component r in shown)
				{
					Vector3 v = cam.ToViewport(r.transform.position);
					if (v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1)
						now.Add(r.gameObject);
					else if (seen.Contains(r.gameObject))
						left.Add(r.gameObject);
				}
			}
			seen = now;
			foreach (GameObject go in left)
				go.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
		}
	}
}
