using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: the start's scenes loaded through Application.LoadLevel, taps and
/// waits, with what the game printed captured
/// </summary>
public abstract class Play : IDisposable {
	static Play () { Scenes.Register (); }

	readonly StringWriter output = new StringWriter ();

	protected Play () {
		Console.SetOut (output);
		PlayerPrefs.SetInt ("learned", 0);
		PlayerPrefs.SetInt ("logged_in", 0);
		PlayerPrefs.SetInt ("highscore", 0);
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", null);
	}

	/// <summary>
	/// Lets the services answer what this test asked before the next test begins
	/// </summary>
	public void Dispose () { Engine.Frame (); }

	protected string Output { get { return output.ToString (); } }

	protected int Count (string line) { return Output.Split ('\n').Count (l => l == line); }

	protected static void Load (string scene) {
		Application.LoadLevel (scene);
		Engine.Frame ();
		Engine.Frame ();
	}

	protected static void Tap (float x, float y) { Engine.Frame (new Vector2 (x, y)); }

	/// <summary>
	/// Enters main_level by the menu's play button, as a player who has learned; with an empty pool of
	/// stones and logs when no obstacles are wanted
	/// </summary>
	protected static void Level (bool obstacles = true) {
		PlayerPrefs.SetInt ("learned", 1);
		Load ("menu");
		Tap (240, 250);
		if (!obstacles)
			Find<ObjectPool> ("GameControl").numberOfStones = Find<ObjectPool> ("GameControl").numberOfLogs = 0;
		Engine.Frame ();
	}

	protected static T Find<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }

	protected static Vector3 At (string name) { return GameObject.Find (name).transform.position; }

	/// <summary>
	/// Sends a log at the egg through the pool, as the game spawns them, and waits till it has hit
	/// </summary>
	protected static void Break () {
		Find<ObjectPool> ("GameControl").ActivateLog (new Vector2 (-2, 1.5f));
		Engine.Wait (0.5f);
	}
}
