// Stand-in for Unity's engine (UnityEngine): Object with Unity's null, Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				Engine.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Unlike Unity, which warns and does nothing for an object that is not a root, this
			// stub marks the root of the target's hierarchy.
			go.transform.root.gameObject.dontDestroy = true;
		}

		/// <summary>
		/// Unlike Unity, only components are collected here, so asking for GameObject gives an
		/// empty array.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							found.Add(c);
			return found.ToArray();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component comp = original as Component;
			// Unlike Unity, which can clone any Object, anything that is neither a Component nor a
			// GameObject fails this cast and throws.
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, null, map);
			clone.name = src.name + "(Clone)";
			clone.transform.localScale = src.transform.localScale;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform))
					CopyFields(p.Key, p.Value, map);
			if (!Engine.IsBuilding)
				Engine.Wake(clone);
			return comp != null ? map[comp] : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.parentT = parent;
			if (parent != null)
				parent.children.Add(t);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = go;
					go.components.Add(n);
					map[c] = n;
					if (c is Behaviour)
						((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
				}
			foreach (Transform child in st.children)
				CloneTree(child.gameObject, t, map);
			return go;
		}

		// Copies what Unity serializes: public or [SerializeField] fields of scripts; for built-in
		// components every value field, array and list. Object references inside the copy are remapped.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (script && (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || !Serialized(f.FieldType)))
						continue;
					if (!script && !Copyable(f.FieldType))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static bool Copyable(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
				|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		// Types Unity serializes in a script: values, strings, Objects, [Serializable] classes, and arrays and lists of them.
		static bool Serialized(Type t)
		{
			if (t.IsArray)
				t = t.GetElementType();
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				t = t.GetGenericArguments()[0];
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			Object o = v as Object;
			if (o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList && t.IsGenericType)
			{
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					b.Add(CopyValue(e, map));
				return b;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false))
				return v;
			object copy = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false))
					f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}
	}
}
