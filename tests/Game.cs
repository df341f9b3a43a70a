using System;
using System.IO;
using Mono.Data.Sqlite;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A fresh install of the game (new database, no prefs) started by the player's own host, driven
/// by typed commands. Every command must leave no exception in the log.
/// </summary>
public sealed class Game : IDisposable
{
	readonly string dir = Path.Combine (Path.GetTempPath (), "shark-test-" + Guid.NewGuid ().ToString ("N"));
	public readonly StringWriter log = new StringWriter ();

	public Game (params string[] prefs)
	{
		Engine.output = log;
		UnityEngine.Random.InitState (7);
		Directory.CreateDirectory (dir);
		Application.persistentDataPath = dir;
		for (int i = 0; i + 1 < prefs.Length; i += 2)
			PlayerPrefs.SetInt (prefs [i], int.Parse (prefs [i + 1]));
		Host.start (dir);
	}

	public void run (params string[] lines)
	{
		foreach (string line in lines) {
			Host.run (line);
			string text = log.ToString ();
			Assert.False (text.Contains ("Exception:") || text.Contains ("Command failed") || text.Contains ("couldn't be started"), line + "\n" + text);
		}
	}

	public T get<T> (string what)
	{
		return (T)Host.show (what);
	}

	public GameObject obj (string name)
	{
		return Engine.find (name);
	}

	public bool active (string name)
	{
		return Engine.find (name).activeSelf;
	}

	/// <summary>From the menu into level k of area 1 (its scene loads three seconds after the click).</summary>
	public void playLevel (int level, int area = 1)
	{
		run ("MainUI.sceneButtonClick " + area, "MainUI.enablePanels levelWindow", "MainUI.fadeOutAnimationCompleted", "UILevel.levelButtonClick " + level, "wait 3.1");
	}

	/// <summary>One number read straight from the game database.</summary>
	public long scalar (string sql)
	{
		using (SqliteConnection connection = new SqliteConnection ("URI=file:" + Path.Combine (dir, Host.databaseName))) {
			connection.Open ();
			using (SqliteCommand command = connection.CreateCommand ()) {
				command.CommandText = sql;
				return System.Convert.ToInt64 (command.ExecuteScalar ());
			}
		}
	}

	/// <summary>A returning player (cutscene and tutorial seen) who picks level k of area 1, and its first frame.</summary>
	public static Game level (int k, params string[] prefs)
	{
		string[] all = new string[prefs.Length + 4];
		new[] { "Story", "1", "Help", "1" }.CopyTo (all, 0);
		prefs.CopyTo (all, 4);
		Game game = new Game (all);
		game.run ("wait 0.1");
		game.playLevel (k);
		game.run ("wait 0.1");
		return game;
	}

	/// <summary>Turns the weapon rig onto the named object by dragging, as a finger would.</summary>
	public void aimAt (string name)
	{
		Transform rig = obj ("fpsRig").transform;
		Vector3 line = obj (name).transform.position - rig.position;
		float yaw = (float)(System.Math.Atan2 (line.x, line.z) * 180 / System.Math.PI) - rig.eulerAngles.y;
		yaw = (yaw + 540f) % 360f - 180f;
		run ("drag " + (yaw / 0.75f).ToString (System.Globalization.CultureInfo.InvariantCulture) + " 0");
		for (int i = 0; i < 15; i++)
			run ("drag 0 0");
	}

	public void Dispose ()
	{
		Engine.output = Console.Out;
		Directory.Delete (dir, true);
	}
}
