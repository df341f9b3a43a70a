// Stand-in for the Unity engine's player loop: scene loading, the message order (Awake, OnEnable,
// Start, Update, OnGUI, OnDisable), coroutines, delayed Destroy and Instantiate. The host program
// drives it through the public members of Engine; the scripts never call Engine directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		static readonly SortedDictionary<int, KeyValuePair<string, Action>> scenes = new SortedDictionary<int, KeyValuePair<string, Action>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static bool loading;
		internal static int activeScene = -1;
		internal static int pendingScene = -1;
		public static int frameCount;
		public static TextWriter output = Console.Out;

		public static void log (string line)
		{
			output.WriteLine (line);
		}

		public static void addScene (int buildIndex, string name, Action build)
		{
			scenes [buildIndex] = new KeyValuePair<string, Action> (name, build);
		}

		internal static string sceneName (int buildIndex)
		{
			return scenes.ContainsKey (buildIndex) ? scenes [buildIndex].Key : "";
		}

		internal static int sceneIndex (string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
				if (s.Value.Key == name)
					return s.Key;
			throw new ArgumentException ("Scene '" + name + "' is not in the build");
		}

		/// <summary>Unloads the current scene and builds the given one at once.</summary>
		public static void loadScene (int buildIndex)
		{
			pendingScene = -1;
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						disable (c as MonoBehaviour);
			// Old-scene objects are marked destroyed with only OnDisable sent, whereas Unity also
			// sends OnDestroy to each script as a scene unloads.
			clear ();
			activeScene = buildIndex;
			loading = true;
			try {
				scenes [buildIndex].Value ();
			} finally {
				loading = false;
			}
			wakeActive (objects.ToArray ());
		}

		/// <summary>Forgets every object, coroutine and input; time starts again at zero.</summary>
		public static void reset ()
		{
			clear ();
			activeScene = -1;
			pendingScene = -1;
			frameCount = 0;
			Time.reset ();
			Input.clear ();
		}

		static void clear ()
		{
			foreach (GameObject go in objects)
				markDestroyed (go);
			objects.Clear ();
			coroutines.Clear ();
			doomed.Clear ();
		}

		/// <summary>Runs one frame: Start, Update, coroutines, OnGUI, due destroys, then a pending scene load.</summary>
		public static void frame ()
		{
			frameCount++;
			Time.advance ();
			bool startedAny = true;
			while (startedAny) {
				startedAny = false;
				foreach (MonoBehaviour b in behaviours ())
					if (b.awoken && !b.started && runs (b)) {
						b.started = true;
						startedAny = true;
						invoke (b, "Start");
					}
			}
			// Only Update runs between Start and the coroutines. Unity's loop also sends
			// FixedUpdate and LateUpdate, which no script receives here.
			foreach (MonoBehaviour b in behaviours ())
				if (b.started && runs (b))
					invoke (b, "Update");
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (c.done || c.lastFrame == frameCount)
					continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) {
					c.done = true;
					continue;
				}
				if (Time.time + 1e-4 >= c.resumeAt)
					step (c);
			}
			coroutines.RemoveAll (c => c.done);
			foreach (MonoBehaviour b in behaviours ())
				if (b.started && runs (b))
					invoke (b, "OnGUI");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray ())
				if (d.Value <= Time.timeAsDouble + 1e-6) {
					doomed.Remove (d);
					destroyNow (d.Key);
				}
			Input.clear ();
			if (pendingScene >= 0)
				loadScene (pendingScene);
		}

		public static void pressKey (KeyCode key)
		{
			Input.held.Add (key);
			Input.down.Add (key);
		}

		public static void drag (float dx, float dy)
		{
			Input.touches.Add (new Touch (new Vector2 (Screen.width / 2f, Screen.height / 2f), new Vector2 (dx, dy)));
		}

		/// <summary>Sends a message (OnApplicationPause, OnApplicationQuit) to every script of the active objects.</summary>
		public static void sendAll (string message, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours ())
				if (b.awoken && b.gameObject.activeInHierarchy)
					invoke (b, message, args);
		}

		/// <summary>The object of that name, an active one first.</summary>
		public static GameObject find (string name)
		{
			GameObject any = null;
			foreach (GameObject go in objects)
				if (go.name == name) {
					if (go.activeInHierarchy)
						return go;
					if (any == null)
						any = go;
				}
			return any;
		}

		/// <summary>The components of that type in creation order, active ones first.</summary>
		public static List<Component> components (Type type)
		{
			List<Component> active = new List<Component> (), inactive = new List<Component> ();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c))
						(go.activeInHierarchy ? active : inactive).Add (c);
			active.AddRange (inactive);
			return active;
		}

		static List<MonoBehaviour> behaviours ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						list.Add ((MonoBehaviour)c);
			return list;
		}

		static bool runs (MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void register (GameObject go)
		{
			objects.Add (go);
		}

		static void wakeActive (IEnumerable<GameObject> list)
		{
			foreach (GameObject go in list)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						wake (c as MonoBehaviour);
		}

		static void wake (MonoBehaviour b)
		{
			if (b == null || b.destroyed || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken) {
				b.awoken = true;
				invoke (b, "Awake");
			}
			if (!b.live && runs (b)) {
				b.live = true;
				invoke (b, "OnEnable");
			}
		}

		static void disable (MonoBehaviour b)
		{
			if (b == null || !b.live)
				return;
			b.live = false;
			invoke (b, "OnDisable");
		}

		internal static void componentAdded (Component c)
		{
			if (!loading)
				wake (c as MonoBehaviour);
		}

		internal static void enabledChanged (Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (loading || mb == null || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				wake (mb);
			else
				disable (mb);
		}

		internal static List<GameObject> activeSubtree (GameObject root)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in subtree (root))
				if (go.activeInHierarchy)
					list.Add (go);
			return list;
		}

		static List<GameObject> subtree (GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list [i].transform.children)
					list.Add (child.gameObject);
			return list;
		}

		internal static void activationChanged (GameObject root, List<GameObject> before)
		{
			if (loading)
				return;
			foreach (GameObject go in subtree (root)) {
				bool was = before.Contains (go), now = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray ()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null)
						continue;
					if (!was && now)
						wake (b);
					else if (was && !now) {
						disable (b);
						foreach (Coroutine co in coroutines)
							if (co.owner == b)
								co.done = true;
					}
				}
			}
		}

		internal static Coroutine startCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy) {
				log ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			step (c);
			return c;
		}

		static void step (Coroutine c)
		{
			c.lastFrame = frameCount;
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				logException (e);
				more = false;
			}
			if (!more) {
				c.done = true;
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
		}

		static MethodInfo method (Type type, string name, int arity)
		{
			string key = type.FullName + "." + name + "/" + arity;
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= arity) {
						found = m;
						break;
					}
			methods [key] = found;
			return found;
		}

		/// <summary>Calls a message method by name, private ones too; an exception is logged as Unity does.</summary>
		internal static void invoke (MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = method (b.GetType (), name, args.Length);
			if (m == null)
				return;
			try {
				object result = m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
				// Any message method that returns IEnumerator is started as a coroutine, Update
				// and OnGUI included. Unity runs Start as a coroutine but reports an error for an
				// Update written as one.
				if (result is IEnumerator)
					b.StartCoroutine ((IEnumerator)result);
			} catch (TargetInvocationException e) {
				logException (e.InnerException);
			}
		}

		public static void logException (Exception e)
		{
			// Only the exception type, its message and the first stack line are logged, whereas
			// Unity's console entry carries the whole stack trace.
			string where = e.StackTrace == null ? "" : e.StackTrace.Split ('\n') [0].Trim ();
			log (e.GetType ().Name + ": " + e.Message + " " + where);
		}

		internal static void destroyLater (Object obj, float delay)
		{
			if (obj)
				doomed.Add (new KeyValuePair<Object, double> (obj, Time.timeAsDouble + delay));
		}

		static void markDestroyed (GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}

		static void destroyNow (Object obj)
		{
			if (!obj)
				return;
			// Destroying sends OnDisable but never OnDestroy, for a component as for a whole
			// object tree. Unity's Destroy calls OnDestroy on each script that had been active.
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				disable (c as MonoBehaviour);
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			List<GameObject> all = subtree (go);
			foreach (GameObject g in all)
				foreach (Component c in g.components)
					disable (c as MonoBehaviour);
			foreach (GameObject g in all) {
				markDestroyed (g);
				objects.Remove (g);
			}
			go.transform.detach ();
		}

		/// <summary>Copies a GameObject with its children and components; references inside the copy point into the copy.</summary>
		internal static GameObject clone (GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = copyTree (original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (Object o in map.Values)
				if (o is Component)
					remap (o, map);
			if (!loading)
				wakeActive (subtree (copy));
			return copy;
		}

		static GameObject copyTree (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name, true);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map [source] = go;
			register (go);
			foreach (Component c in source.components) {
				Component copy = (Component)c.shallowCopy ();
				MonoBehaviour b = copy as MonoBehaviour;
				if (b != null)
					b.awoken = b.started = b.live = false;
				if (copy is Transform)
					((Transform)copy).resetHierarchy ();
				go.attach (copy);
				map [c] = copy;
			}
			foreach (Transform child in source.transform.children)
				copyTree (child.gameObject, map).transform.attachTo (go.transform);
			return go;
		}

		static void remap (Object target, Dictionary<Object, Object> map)
		{
			// Only fields holding an Object or an Object[] are pointed into the copy. A reference
			// inside a List field still leads to the original, whereas Unity's Instantiate also
			// remaps references in serialized lists.
			for (Type t = target.GetType (); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (target);
					Object mapped;
					if (value is Object && map.TryGetValue ((Object)value, out mapped))
						f.SetValue (target, mapped);
					else if (value is Object[]) {
						Object[] array = (Object[])((Object[])value).Clone ();
						for (int i = 0; i < array.Length; i++)
							if (array [i] != null && map.TryGetValue (array [i], out mapped))
								array [i] = mapped;
						f.SetValue (target, array);
					}
				}
		}
	}
}
