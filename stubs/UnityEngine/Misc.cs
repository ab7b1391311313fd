// Stand-in for Unity's engine (UnityEngine): Time, Debug, Random, Input, Handheld, GUI, audio, GUITexture, Material, attributes, enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Unlike Unity, errors are written to the console the same way as plain log messages, with
		/// nothing marking them as errors.
		/// </summary>
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		static int seedValue;
		public static int seed
		{
			get { return seedValue; }
			set
			{
				seedValue = value;
				rng = new System.Random(value);
			}
		}
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// This stub returns values from min up to but not including max, unlike Unity, whose float
		/// Range can also return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	}

	public enum KeyCode { None, Escape, Home }

	// Keys the host pressed for the current frame (Engine.PressKey).
	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static void NextFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
		}
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Unlike Unity, GetKeyDown answers the same as GetKey here: both are true only for keys
		/// pressed in the current frame, with no held state across frames.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("Vibrate"); }
	}

	public sealed class GUILayoutOption { }

	// Immediate-mode GUI: a button is clicked when the host called GUI.Click with its text before this OnGUI pass.
	public static class GUI
	{
		internal static HashSet<string> clicks = new HashSet<string>();
		internal static bool inOnGUI;
		public static void Click(string text) { clicks.Add(text); }
		public static bool Button(Rect position, string text) { return inOnGUI && clicks.Remove(text); }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	// Silent: keeps what plays; isPlaying ends with the clip unless it loops (real time, as audio ignores timeScale).
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		double startedAt, pausedAfter;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Engine.realTime - startedAt < clip.length); }
		}
		public void Play()
		{
			startedAt = Engine.realTime - pausedAfter;
			pausedAfter = 0;
			playing = true;
		}
		public void Pause()
		{
			if (isPlaying)
				pausedAfter = Engine.realTime - startedAt;
			playing = false;
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		/// <summary>
		/// Unlike Unity, this stub plays nothing and ignores volumeScale: it only prints the clip's
		/// name.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("Sound: " + (clip == null ? "null" : clip.name)); }
	}

	public sealed class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
