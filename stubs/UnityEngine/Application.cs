// Stand-in for Unity's engine (UnityEngine): Application (levels, platform, OpenURL, Quit).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		public static bool isLoadingLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The level loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			if (Engine.HasScene(name))
				Engine.pendingLevel = name;
			else
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		// The player quits: OnApplicationQuit, then the process ends.
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.Quit();
			Environment.Exit(0);
		}
	}
}
