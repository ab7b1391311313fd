// Stand-in for Unity's renderers (UnityEngine): nothing is drawn; they mark objects the camera can see.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	// Renders a unit mesh: its bounds are the object's scale around its position (rotation left out).
	public class MeshRenderer : Renderer
	{
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class TrailRenderer : Renderer
	{
	}
}
