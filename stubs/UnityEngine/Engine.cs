// Stand-in for Unity's player loop (UnityEngine): scenes, frames, messages, coroutines, invokes, destroys; the host's handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal Invocation(MonoBehaviour owner, string method, double at) { this.owner = owner; this.method = method; this.at = at; }
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static double time, realTime;
		internal static int frameCount;
		internal static string pendingLevel;
		static bool endOfFrameDone;
		const double Eps = 1e-5;

		const float FrameTime = 1f / 30f;
		public static bool IsBuilding { get; private set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

		// Marks go and everything below it as an asset: no messages, not found, not simulated.
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			return go;
		}

		public static void PressKey(KeyCode key) { Input.pending.Add(key); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 30);
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void Frame()
		{
			frameCount++;
			endOfFrameDone = false;
			// Every frame lasts exactly 1/30 s: deltaTime is that amount times timeScale, and
			// realTime advances by the same fixed 1/30 s with no wall clock, whereas in Unity both
			// follow the measured frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			realTime += FrameTime;
			Input.NextFrame();
			// Objects made by a Start call start too before physics runs, as Unity's delayed start does.
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.started && mb.live && Ready(mb))
					{
						mb.started = any = true;
						Call(mb, "Start", null);
					}
			}
			// Physics steps here exactly once per frame, before Update; Unity runs physics on its
			// fixed timestep, so a frame can hold zero or several steps.
			Physics.Simulate();
			Send("Update");
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
				if (c.waitingOn == null && !c.endOfFrame && frameCount >= c.readyFrame && time + Eps >= c.resumeAt)
					Step(c);
			Send("LateUpdate");
			Camera.CheckVisibility();
			GUI.inOnGUI = true;
			// OnGUI is sent once per frame; Unity calls OnGUI at least twice a frame, once for
			// layout and once for repaint, plus once for each input event.
			Send("OnGUI");
			GUI.inOnGUI = false;
			GUI.clicks.Clear();
			foreach (Coroutine c in coroutines.ToArray())
				if (c.endOfFrame && frameCount >= c.readyFrame)
					Step(c);
			endOfFrameDone = true;
			DestroyPending();
			if (pendingLevel != null)
				LoadLevelNow();
		}

		// For tests: the whole world goes (as a level unload would), builders stay.
		public static void Reset()
		{
			Application.isLoadingLevel = true;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null)
					DestroyNow(go);
			DestroyPending();
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			Application.isLoadingLevel = false;
			Application.loadedLevelName = "";
			pendingLevel = null;
			time = realTime = 0;
			frameCount = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.pending.Clear();
			Input.NextFrame();
			GUI.clicks.Clear();
			PlayerPrefs.Load();
		}

		// Sends OnApplicationQuit to every behaviour, then everything is destroyed.
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours())
				Call(mb, "OnApplicationQuit", null);
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null)
					DestroyNow(go);
			DestroyPending();
		}

		static void LoadLevelNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			Application.isLoadingLevel = true;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroy)
					DestroyNow(go);
			DestroyPending();
			Application.loadedLevelName = name;
			IsBuilding = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				IsBuilding = false;
			}
			foreach (GameObject go in Live())
				if (go.transform.parent == null)
					Wake(go);
			Application.isLoadingLevel = false;
			DestroyPending();
		}

		internal static List<GameObject> Live()
		{
			List<GameObject> live = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects)
				if (!go.destroyed && !go.IsAsset)
					live.Add(go);
			return live;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour)
							list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Ready(MonoBehaviour mb) { return !mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy; }

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.live && Ready(mb))
					Call(mb, message, null);
		}

		static List<GameObject> Tree(GameObject go, bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(go, activeOnly, list);
			return list;
		}
		static void AddTree(GameObject go, bool activeOnly, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.transform.children)
				if (!activeOnly || t.gameObject.activeSelf)
					AddTree(t.gameObject, activeOnly, list);
		}

		static List<MonoBehaviour> Scripts(List<GameObject> gos)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in gos)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		// Awake (first time) and OnEnable for the scripts of go's active hierarchy.
		internal static void Wake(GameObject go)
		{
			foreach (MonoBehaviour mb in Scripts(Tree(go, true)))
				Wake(mb);
		}
		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (!mb.live && Ready(mb))
			{
				mb.live = true;
				Call(mb, "OnEnable", null);
			}
		}

		// go was just switched off: OnDisable, and its scripts' coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in Scripts(Tree(go, true)))
				Disable(mb);
		}
		static void Disable(MonoBehaviour mb)
		{
			StopCoroutines(mb, null);
			if (mb.live)
			{
				mb.live = false;
				Call(mb, "OnDisable", null);
			}
		}

		static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list)
					if (!o.destroyed)
					{
						if (o is GameObject)
							DestroyNow((GameObject)o);
						else if (o is Component && !(o is Transform))
							DestroyNow((Component)o);
					}
			}
		}

		static void DestroyNow(GameObject go)
		{
			List<GameObject> all = Tree(go, false);
			List<MonoBehaviour> scripts = Scripts(all);
			foreach (MonoBehaviour mb in scripts)
				Disable(mb);
			foreach (MonoBehaviour mb in scripts)
				if (mb.awoken && !mb.destroyed)
					Call(mb, "OnDestroy", null);
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					Forget(c);
				objects.Remove(g);
			}
			if (go.transform.parentT != null)
				go.transform.parentT.children.Remove(go.transform);
		}

		static void DestroyNow(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Disable(mb);
				if (mb.awoken)
					Call(mb, "OnDestroy", null);
			}
			Forget(c);
			c.gameObject.components.Remove(c);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, null);
				invokes.RemoveAll(i => i.owner == mb);
			}
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => i.at <= time + Eps);
			due.Sort((a, b) => a.at.CompareTo(b.at));
			foreach (Invocation i in due)
				if (invokes.Remove(i) && !i.owner.destroyed && !Call(i.owner, i.method, null))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName))
				methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
			return byName[name] = found;
		}

		// Calls a message by name; a coroutine message (IEnumerator) is started. False if there is no such method.
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null)
				return false;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator)
					StartCoroutine(mb, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, string method)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)mb && (method == null || c.method == method))
				{
					c.stopped = true;
					coroutines.Remove(c);
				}
		}

		static void Step(Coroutine c)
		{
			if (c.stopped || c.done)
				return;
			c.waitingOn = null;
			c.endOfFrame = false;
			c.resumeAt = 0;
			c.readyFrame = frameCount + 1;
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
			if (c.stopped)
				return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (Coroutine w in c.waiters)
					Step(w);
				return;
			}
			object y = c.routine.Current;
			if (y is WaitForSeconds)
				c.resumeAt = time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForEndOfFrame)
			{
				c.endOfFrame = true;
				c.readyFrame = endOfFrameDone ? frameCount + 1 : frameCount;
			}
			else if (y is Coroutine && !((Coroutine)y).done)
			{
				c.waitingOn = (Coroutine)y;
				c.waitingOn.waiters.Add(c);
			}
		}
	}
}
