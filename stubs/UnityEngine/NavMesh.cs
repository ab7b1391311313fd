// Stand-in for Unity's navigation (UnityEngine): agents walk straight at their destination on the x-z plane.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool updateRotation = true;
		Vector3 destination;
		bool moving;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			moving = true;
			return true;
		}

		// Halts the agent until the next SetDestination.
		public void Stop()
		{
			moving = false;
		}

		internal void Walk(float dt)
		{
			if (!moving)
				return;
			Vector3 pos = transform.position;
			Vector3 goal = new Vector3(destination.x, pos.y, destination.z);
			transform.position = Vector3.MoveTowards(pos, goal, speed * dt);
		}
	}

	public class NavMeshObstacle : Behaviour
	{
	}
}
