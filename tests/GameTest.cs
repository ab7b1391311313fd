using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new launch of the game: a fresh world, an empty PlayerPrefs file, the
/// game's statics as a launch has them, Random seeded, and the host's output captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	static GameTest()
	{
		Scenes.RegisterAll();
	}

	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		Engine.Reset();
		UnityEngine.Random.seed = 7;
		Battle.currentBattleIndex = 1;
		Battle.currentStage = Stage.Backyard;
		Battle.isGameOver = false;
		Battle.canBuildForts = true;
		Battle.isInBuildFortsMode = true;
		BattleSelect1.isInExtremeMode = false;
		DiffericultLevel.differicult = DiffericultLevel.Difficulty.Defluat;
		HowToPlay.howToPlayPos = Vector3.zero;
		InterstitalAds.canShowInterstitalAds = false;
		AdMobAndroid.banners.Clear();
		Joystick.LetGo();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
	}

	/// <summary>
	/// Runs host commands and returns what they printed.
	/// </summary>
	protected string Run(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands)
		{
			Program.Execute(command);
		}
		return output.ToString().Substring(start);
	}

	protected string Load(string scene)
	{
		return Run("load " + scene);
	}

	/// <summary>
	/// A collider tagged tag, far off the field, to hand to a trigger; "PlaneWaterBalloon" is a plane's water balloon.
	/// </summary>
	protected static Collider Thing(string tag)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag == "PlaneWaterBalloon" ? "PlayerWaterBalloon" : tag;
		go.transform.position = new Vector3(100f, 0f, 100f);
		go.AddComponent<WaterBalloon>().isPlaneWaterBalloon = tag == "PlaneWaterBalloon";
		return go.AddComponent<BoxCollider>();
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
