// The start: does the Unity player's part - registers the scenes, loads the first one, then runs frames and touches from commands.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Show prints an object's transform only when its tag is in this list; objects with any other
	/// tag are left out.
	/// </summary>
	static readonly string[] shownTags = { "Player", "Enemy", "Zombie", "ToyTruck", "Fort", "Powerup", "Plane", "OldLady" };

	public static void Main(string[] args)
	{
		Scenes.RegisterAll();
		// The first command-line argument names the starting scene, and "Intro" is used when there
		// is none.
		Start(args.Length > 0 ? args[0] : "Intro");
		string line;
		// Reading stops at end of input, or when Execute returns false for "quit".
		while ((line = Console.ReadLine()) != null && Execute(line))
		{
		}
		Engine.Quit();
	}

	/// <summary>
	/// Loads scene and runs its first frame (its Start calls).
	/// </summary>
	public static void Start(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		// If the load set Scenes.loaded, Settle runs one more frame so the new scene's own Start
		// calls have run before any command.
		Settle();
	}

	/// <summary>
	/// When the last frame loaded a scene, one more frame starts it, so it is seen as it first shows.
	/// </summary>
	static void Settle()
	{
		if (Scenes.loaded)
		{
			Scenes.loaded = false;
			Engine.Frame();
		}
	}

	/// <summary>
	/// Runs one command line; false on quit.
	/// </summary>
	public static bool Execute(string line)
	{
		// A null separator array splits on whitespace, and the count of 2 keeps the rest whole:
		// "stick 0.5 -1" gives "stick" and "0.5 -1".
		string[] words = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		string arg = words.Length > 1 ? words[1].Trim() : "";
		// Cleared first, so Settle at the end reacts only to a scene loaded during this command.
		Scenes.loaded = false;
		switch (words[0])
		{
			case "press": Press(arg); break;
			case "stick": Stick(arg); break;
			case "key": Key(arg); break;
			case "click": GUI.Click(arg); Engine.Frame(); break;
			case "rate": RateMeListener.Answer(arg); break;
			case "wait":
				float seconds;
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					// Frames are counted at 30 per second, so "wait 1.5" runs 45 frames; a zero or
					// negative value, or one that rounds to zero, runs none.
					for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
					{
						// Cleared before each frame, so only a load in the last frame is left for
						// Settle; earlier loads get their start frame from the frames that follow.
						Scenes.loaded = false;
						Engine.Frame();
					}
				}
				else
				{
					Console.WriteLine("wait needs seconds, not '" + arg + "'");
				}
				break;
			case "show": Show(); break;
			case "load": Start(arg); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
		Settle();
		return true;
	}

	static void Press(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("no object named " + name);
		}
		else if (!UICamera.Press(go))
		{
			Console.WriteLine(name + " can't be pressed");
		}
		else
		{
			// The frame between press and release lets the pressed object react while held;
			// Release then sends OnPress(false), and OnClick if the object can still be hit.
			Engine.Frame();
			UICamera.Release(go);
			Engine.Frame();
		}
	}

	static void Stick(string arg)
	{
		string[] xy = arg.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		if (xy.Length == 0)
		{
			Joystick.LetGo();
		}
		else if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			Joystick.Hold(x, y);
		}
		else
		{
			Console.WriteLine("stick needs X Y, not '" + arg + "'");
		}
	}

	static void Key(string name)
	{
		KeyCode key;
		// TryParse also accepts numbers such as "9999" that name no KeyCode, so IsDefined rejects
		// those; letter case is ignored.
		if (Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
		{
			Engine.PressKey(key);
			Engine.Frame();
		}
		else
		{
			Console.WriteLine("unknown key: " + name);
		}
	}

	/// <summary>
	/// Prints what the screen shows: scene, labels, GUI sprites, music and the actors.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)))
		{
			if (label.enabled)
			{
				Console.WriteLine("  label " + Path(label) + ": \"" + label.text.Replace("\n", "\\n") + "\"" + Looks(label));
			}
		}
		foreach (UISprite sprite in Object.FindObjectsOfType(typeof(UISprite)))
		{
			if (sprite.enabled)
			{
				Console.WriteLine("  sprite " + Path(sprite) + ": " + sprite.spriteName + Looks(sprite));
			}
		}
		// With no SoundManager instance, music stays null and "music none" is printed.
		AudioSource music = SoundManager.instance != null ? SoundManager.instance.audioSource : null;
		if (music != null && music.clip != null)
		{
			Console.WriteLine("  music " + music.clip.name + (music.isPlaying ? " playing" : " not playing"));
		}
		else
		{
			Console.WriteLine("  music none");
		}
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
		{
			if (Array.IndexOf(shownTags, t.gameObject.tag) >= 0)
			{
				Health health = t.GetComponent<Health>();
				// Only x and z are printed, with up to two decimals, and health is added when the
				// object has a Health component.
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1} x {2:0.##} z {3:0.##}{4}", t.gameObject.tag,
					t.name, t.position.x, t.position.z, health != null ? " health " + health.health : ""));
			}
		}
	}

	static string Path(Component c)
	{
		Transform parent = c.transform.parent;
		// Only one parent level is shown, so a label under Bt3 prints as "Bt3/Label".
		return parent != null ? parent.name + "/" + c.name : c.name;
	}

	/// <summary>
	/// How a widget looks besides its name: dimmed, flashing.
	/// </summary>
	static string Looks(UIWidget w)
	{
		TweenColor flash = w.GetComponent<TweenColor>();
		// A widget at alpha 0.5 gives " (alpha 0.5)"; " (flashing)" is added while its TweenColor
		// is enabled.
		return (w.alpha < 1f ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:0.##})", w.alpha) : "")
			+ (flash != null && flash.enabled ? " (flashing)" : "");
	}
}
