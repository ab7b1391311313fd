// Stand-in for Unity's engine (UnityEngine): Coroutine and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done, stopped, endOfFrame;
		internal int readyFrame;
		internal double resumeAt;
		internal Coroutine waitingOn;
		internal List<Coroutine> waiters = new List<Coroutine>();
	}
}
