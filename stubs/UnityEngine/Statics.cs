// Stand-ins for the engine's static services: Time (60 frames a second), Input (set by the host
// for one frame), Debug, Application, Screen, PlayerPrefs (ints kept in a file) and WWW; and
// Android's Java bridge, as a device on which no other app is installed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static double now;
		static float scale = 1f;

		public static float timeScale { get { return scale; } set { scale = value; } }

		/// <summary>
		/// Unity measures each frame's real duration; here every frame counts as exactly 1/60 s
		/// times timeScale, so a timeScale of 0 gives a deltaTime of 0.
		/// </summary>
		public static float deltaTime { get { return scale / 60f; } }

		public static float time { get { return (float)now; } }

		internal static double timeAsDouble { get { return now; } }

		internal static void advance ()
		{
			now += scale / 60.0;
		}

		internal static void reset ()
		{
			now = 0;
			scale = 1f;
		}
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;

		public Touch (Vector2 position, Vector2 deltaPosition)
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
		}
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();
		internal static readonly List<Touch> touches = new List<Touch> ();
		public static Vector3 mousePosition;

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains (key);
		}

		/// <summary>Mouse axes: the host moves no mouse, so they rest at 0.</summary>
		public static float GetAxis (string axisName)
		{
			return 0f;
		}

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		internal static void clear ()
		{
			held.Clear ();
			down.Clear ();
			touches.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.log (message == null ? "Null" : Convert.ToString (message, CultureInfo.InvariantCulture));
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer = 13, Android = 11, IPhonePlayer = 8
	}

	public static class Application
	{
		static string persistent = ".";

		/// <summary>
		/// Unity reports the platform actually running; this stub always reports LinuxPlayer.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static string dataPath = ".";

		/// <summary>Setting it (the host does) loads the PlayerPrefs kept there.</summary>
		public static string persistentDataPath {
			get { return persistent; }
			set {
				persistent = value;
				PlayerPrefs.load ();
			}
		}

		/// <summary>
		/// Unity closes the player here; this stub only logs the call and keeps running.
		/// </summary>
		public static void Quit ()
		{
			Engine.log ("Application.Quit");
		}

		public static void OpenURL (string url)
		{
			Engine.log ("Application.OpenURL " + url);
		}
	}

	public enum SleepTimeout
	{
		NeverSleep = -1, SystemSetting = -2
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static SleepTimeout sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		static string file { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void load ()
		{
			ints.Clear ();
			if (!File.Exists (file))
				return;
			foreach (string line in File.ReadAllLines (file)) {
				int cut = line.LastIndexOf ('=');
				if (cut > 0)
					ints [line.Substring (0, cut)] = int.Parse (line.Substring (cut + 1), CultureInfo.InvariantCulture);
			}
		}

		public static bool HasKey (string key)
		{
			return ints.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		/// <summary>
		/// Unity keeps prefs in memory until PlayerPrefs.Save or quit; this stub rewrites its file
		/// on every SetInt and stores ints only.
		/// </summary>
		public static void SetInt (string key, int value)
		{
			ints [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in ints)
				lines.Add (pair.Key + "=" + pair.Value.ToString (CultureInfo.InvariantCulture));
			File.WriteAllLines (file, lines);
		}
	}

	/// <summary>Reads local files only (file:// and jar:file:// URLs); there is no network here.</summary>
	public class WWW
	{
		readonly string path;

		public WWW (string url)
		{
			path = url.Replace ("jar:file://", "").Replace ("file://", "");
		}

		/// <summary>
		/// Unity's WWW loads asynchronously; this stub is always done and reads the file
		/// synchronously, giving an empty array for a missing file.
		/// </summary>
		public bool isDone { get { return true; } }

		public byte[] bytes { get { return File.Exists (path) ? File.ReadAllBytes (path) : new byte[0]; } }
	}

	/// <summary>A Java object of the stand-in device: fields by name, and lists with size and get.</summary>
	public class AndroidJavaObject
	{
		internal readonly Dictionary<string, object> fields = new Dictionary<string, object> ();
		internal readonly List<AndroidJavaObject> items = new List<AndroidJavaObject> ();

		/// <summary>The other apps installed on the device: none.</summary>
		internal static readonly List<string> installedPackages = new List<string> ();

		public T Call<T> (string methodName, params object[] args)
		{
			object result;
			if (methodName == "size")
				result = items.Count;
			else if (methodName == "get")
				result = items [(int)args [0]];
			else {
				AndroidJavaObject o = new AndroidJavaObject ();
				if (methodName == "getInstalledPackages")
					foreach (string package in installedPackages) {
						AndroidJavaObject info = new AndroidJavaObject ();
						info.fields ["packageName"] = package;
						o.items.Add (info);
					}
				result = o;
			}
			return (T)result;
		}

		public void Call (string methodName, params object[] args)
		{
		}

		public T Get<T> (string fieldName)
		{
			return (T)fields [fieldName];
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
		}

		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject, new()
		{
			return new T ();
		}
	}
}
