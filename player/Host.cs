/*
 * Prepares one data folder and the scene list, then turns each typed line into frames, input,
 * broadcast messages or reflective reads and calls on the live scripts. start must run first: it
 * creates the folder, installs the database, registers scene 0 as the menu and scenes 1 to 9 as
 * levels, and loads scene 0. run parses a line and dispatches it. call and show both resolve a
 * type with findType and a component with target; call converts words with convert. Every failure
 * inside run is logged instead of thrown, so one bad line does not end the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Does Unity's part: installs the database, registers the scene builders, runs the frames and
	/// delivers typed commands (taps, keys, animation events, collisions) to the scripts.
	/// </summary>
	public static class Host
	{
		public const string databaseName = "OpenWorldShark";
		const BindingFlags anyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static void start (string dataDir)
		{
			Directory.CreateDirectory (dataDir);
			// The database file has to exist before loadScene builds scene 0, whose Database
			// object carries the database scripts.
			installDatabase (dataDir);
			Application.dataPath = dataDir;
			Application.persistentDataPath = dataDir;
			Engine.reset ();
			Engine.addScene (0, "Menu", MenuScene.build);
			// All nine levels use LevelScene.build, so every level gets the same objects.
			for (int i = 1; i <= 9; i++)
				Engine.addScene (i, "Level" + i, LevelScene.build);
			Engine.loadScene (0);
		}

		/// <summary>Creates the game database from Database.sql unless it is there already.</summary>
		public static void installDatabase (string dataDir)
		{
			string file = Path.Combine (dataDir, databaseName);
			// An existing file is left as it is, so edits to Database.sql only reach a fresh data
			// folder.
			if (File.Exists (file))
				return;
			using (SqliteConnection connection = new SqliteConnection ("URI=file:" + file)) {
				connection.Open ();
				using (SqliteCommand command = connection.CreateCommand ()) {
					// The whole of Database.sql, read from the program's own folder, goes to
					// SQLite as one command text.
					command.CommandText = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Database.sql"));
					command.ExecuteNonQuery ();
				}
			}
		}

		public static void wait (float seconds)
		{
			// Seconds become frames at 60 per second, rounded: 0.5 gives 30 frames, while 0.005
			// gives 0.3 and so runs none.
			int frames = (int)Math.Round (seconds * 60f);
			for (int i = 0; i < frames; i++)
				Engine.frame ();
		}

		/// <summary>Runs one command line; false once the game quits.</summary>
		public static bool run (string line)
		{
			int hash = line.IndexOf ('#');
			// Anything after '#' is a comment; a blank or comment-only line does nothing and keeps
			// the loop going.
			string[] words = (hash >= 0 ? line.Substring (0, hash) : line).Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			try {
				switch (words [0]) {
				case "wait":
					wait (number (words [1]));
					break;
				case "key":
					// The word must name a KeyCode member exactly; one frame follows so the
					// scripts see the press.
					Engine.pressKey ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]));
					Engine.frame ();
					break;
				case "drag":
					Engine.drag (number (words [1]), number (words [2]));
					Engine.frame ();
					break;
				case "show":
					Engine.log (words [1] + " = " + format (show (words [1])));
					break;
				case "pause":
				case "resume":
					// OnApplicationPause gets true for pause and false for resume.
					Engine.sendAll ("OnApplicationPause", words [0] == "pause");
					break;
				case "quit":
					Engine.sendAll ("OnApplicationQuit");
					// Returning false is what ends the caller's read loop.
					return false;
				default:
					call (words [0], words.Skip (1).ToArray ());
					break;
				}
			} catch (Exception e) {
				// A missing argument, bad name or failing method is only logged. For reflective
				// calls the invoked method's own message replaces the wrapper's.
				Engine.log ("Command failed: " + line.Trim () + ": " + (e is TargetInvocationException ? e.InnerException.Message : e.Message));
			}
			return true;
		}

		static float number (string word)
		{
			// Invariant culture keeps "0.5" meaning one half whatever the machine's locale.
			return float.Parse (word, CultureInfo.InvariantCulture);
		}

		/// <summary>The type named by the first segments of a dotted path, and how many segments it took.</summary>
		static Type findType (string[] path, out int used)
		{
			Assembly[] assemblies = { typeof(GameUI).Assembly, typeof(GameObject).Assembly };
			// Prefixes grow one segment at a time; only a one-segment prefix may match a short
			// name. If no type is named UnityEngine, UnityEngine.Time.deltaTime matches at used =
			// 2 by full name, leaving deltaTime as the member path.
			for (used = 1; used <= path.Length; used++) {
				string name = string.Join (".", path, 0, used);
				foreach (Assembly a in assemblies)
					foreach (Type t in a.GetTypes ())
						if (t.FullName == name || (used == 1 && t.Name == name))
							return t;
			}
			throw new ArgumentException ("no type in " + string.Join (".", path));
		}

		/// <summary>The first component of the type, an active one first.</summary>
		static Component target (Type type)
		{
			Component c = Engine.components (type).FirstOrDefault ();
			if (c == null)
				throw new ArgumentException ("no " + type.Name + " in the scene");
			return c;
		}

		static void call (string what, string[] args)
		{
			string[] path = what.Split ('.');
			int used;
			// Every segment but the last names the type, so a bare word with no dot leaves an
			// empty path and findType throws.
			Type type = findType (path.Take (path.Length - 1).ToArray (), out used);
			string name = path [path.Length - 1];
			MethodInfo[] overloads = type.GetMethods (anyMember).Where (m => m.Name == name).ToArray ();
			// An overload with as many parameters as there are words wins. Otherwise a
			// one-parameter overload gets all the words joined by spaces, so "a b c" arrives as
			// one string.
			MethodInfo method = overloads.FirstOrDefault (m => m.GetParameters ().Length == args.Length) ?? overloads.FirstOrDefault (m => m.GetParameters ().Length == 1);
			if (method == null)
				throw new ArgumentException ("no method " + what + " taking " + args.Length + " values");
			// Instance methods run on the first component target returns for the type.
			object self = method.IsStatic ? null : target (type);
			ParameterInfo[] parameters = method.GetParameters ();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				values [i] = convert (parameters [i].ParameterType, parameters.Length == 1 ? string.Join (" ", args) : args [i]);
			object result = method.Invoke (self, values);
			// Coroutine methods are started on their own component, not merely invoked.
			if (result is IEnumerator)
				((MonoBehaviour)self).StartCoroutine ((IEnumerator)result);
		}

		static object convert (Type type, string word)
		{
			if (type == typeof(string))
				return word;
			if (type == typeof(bool))
				return bool.Parse (word);
			if (type == typeof(GameObject))
				return named (word);
			// The collision is built against the named object, with one contact whose normal
			// points up.
			if (type == typeof(Collision))
				return new Collision (named (word), new ContactPoint { normal = Vector3.up });
			return Convert.ChangeType (word, type, CultureInfo.InvariantCulture);
		}

		static GameObject named (string name)
		{
			GameObject go = Engine.find (name);
			if (go == null)
				throw new ArgumentException ("no object named " + name);
			return go;
		}

		/// <summary>Follows Type.member.member… from the first component of Type (or its static members).</summary>
		public static object show (string what)
		{
			string[] path = what.Split ('.');
			int used;
			Type type = findType (path, out used);
			// A component type starts from its first scene instance; any other type starts with no
			// object, so only static members can be read.
			object value = typeof(Component).IsAssignableFrom (type) ? target (type) : null;
			for (int i = used; i < path.Length; i++) {
				Type t = value == null ? type : value.GetType ();
				// Fields are tried before properties; public, non-public, instance and static
				// members are all allowed.
				FieldInfo f = t.GetField (path [i], anyMember);
				PropertyInfo p = f == null ? t.GetProperty (path [i], anyMember) : null;
				if (f == null && p == null)
					throw new ArgumentException ("no member " + path [i] + " on " + t.Name);
				value = f != null ? f.GetValue (value) : p.GetValue (value);
			}
			return value;
		}

		public static string format (object value)
		{
			// A destroyed Unity object tests false and prints as null, like a real null.
			if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
				return "null";
			if (value is UnityEngine.Object)
				return ((UnityEngine.Object)value).name;
			// Strings are checked before IEnumerable, which they also are, so they print whole
			// rather than split into characters.
			if (value is string)
				return (string)value;
			if (value is IEnumerable)
				return "[" + string.Join (", ", ((IEnumerable)value).Cast<object> ().Select (format)) + "]";
			return Convert.ToString (value, CultureInfo.InvariantCulture);
		}
	}
}
