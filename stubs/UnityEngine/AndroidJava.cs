// Stand-in for Unity's bridge to Java (AndroidJavaClass, AndroidJavaObject): calls print the Java call they would make.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		/// <summary>
		/// A Java object result is a new AndroidJavaObject of this class; others are their default.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
		}

		void Print(string methodName, object[] args)
		{
			Debug.Log("Java: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : "" + a)) + ")");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
