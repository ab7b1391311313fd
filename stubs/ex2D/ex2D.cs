// Stand-in for ex2D: exAtlas, exSprite, exSpriteAnimClip (length, loop or once, events) and exSpriteAnimation.
using System.Collections.Generic;
using UnityEngine;

namespace ex2D
{
	/// <summary>
	/// An empty namespace is not kept in the assembly; this type keeps it for src/'s `using ex2D;`.
	/// </summary>
	public static class Marker { }
}

/// <summary>
/// An atlas of blank sprites known by name; a sprite's index is its place in names.
/// </summary>
public class exAtlas : Object
{
	public string[] names;

	public exAtlas(params string[] names)
	{
		this.names = names;
	}

	public int GetIndexByName(string name)
	{
		return System.Array.IndexOf(names, name);
	}
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	public Color color = Color.white;
	public Vector2 scale = new Vector2(1f, 1f);

	/// <summary>
	/// The shown sprite's name, "" when there is none.
	/// </summary>
	public string spriteName
	{
		get { return atlas != null && index >= 0 ? atlas.names[index] : ""; }
	}

	public void SetSprite(exAtlas atlas, int index)
	{
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteAnimClip : Object
{
	public class EventInfo
	{
		public float time;
		public string methodName;
	}

	public float length = 1f;
	public bool loop;
	public List<EventInfo> eventInfos = new List<EventInfo>();

	/// <summary>
	/// Sends the events whose time is in [from, to) to go.
	/// </summary>
	internal void Fire(GameObject go, float from, float to)
	{
		foreach (EventInfo e in eventInfos.ToArray()) {
			if (e.time >= from && e.time < to) go.SendMessage(e.methodName);
		}
	}
}

public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	public exSpriteAnimClip defaultAnimation;

	exSpriteAnimClip clip;
	float time;
	bool playing;

	void Awake()
	{
		PlayDefault();
	}

	public void AddAnimation(exSpriteAnimClip c)
	{
		animations.Add(c);
	}

	/// <summary>
	/// Starts the clip of that name from its beginning; with no such clip nothing plays.
	/// </summary>
	public void Play(string name)
	{
		exSpriteAnimClip c = animations.Find(a => a.name == name);
		if (c == null && defaultAnimation != null && defaultAnimation.name == name) c = defaultAnimation;
		Play(c);
	}

	public void PlayDefault()
	{
		Play(defaultAnimation);
	}

	void Play(exSpriteAnimClip c)
	{
		clip = c;
		time = 0f;
		playing = c != null;
	}

	public void Stop()
	{
		playing = false;
	}

	public bool IsPlaying(string name)
	{
		return playing && clip.name == name;
	}

	/// <summary>
	/// Moves the clip on, sending the events it passes; a once clip stops on its last frame, a loop
	/// starts over.
	/// </summary>
	void Update()
	{
		if (!playing) return;
		exSpriteAnimClip c = clip;
		float last = time;
		time += Time.deltaTime;
		if (time < c.length) {
			c.Fire(gameObject, last, time);
		}
		else if (!c.loop) {
			time = c.length;
			playing = false;
			c.Fire(gameObject, last, float.MaxValue);
		}
		else {
			time -= c.length;
			c.Fire(gameObject, last, c.length);
			if (playing && clip == c) c.Fire(gameObject, 0f, time);
		}
	}
}
