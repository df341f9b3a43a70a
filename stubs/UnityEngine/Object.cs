// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): plain C#, no rendering. The lifecycle itself runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			if (ReferenceEquals (a, b))
				return true;
			bool aNull = !a, bNull = !b;
			return aNull && bNull;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Unity's Equals follows the same null rules as ==, so a destroyed object equals null
		/// there; this stub compares references only.
		/// </summary>
		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}

		internal Object shallowCopy ()
		{
			return (Object)MemberwiseClone ();
		}

		public static void Destroy (Object obj)
		{
			Engine.destroyLater (obj, 0f);
		}

		public static void Destroy (Object obj, float t)
		{
			Engine.destroyLater (obj, t);
		}

		/// <summary>
		/// Unity's Instantiate copies any Object; this stub accepts only a GameObject and throws
		/// ArgumentException for anything else, a lone component included.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			if (go == null)
				throw new ArgumentException ("Instantiate takes a GameObject here");
			return Engine.clone (go);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		Transform ownTransform;
		bool active = true;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			bool rect = Array.IndexOf (components, typeof(RectTransform)) >= 0;
			ownTransform = rect ? new RectTransform () : new Transform ();
			attach (ownTransform);
			Engine.register (this);
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform))
					AddComponent (t);
		}

		internal GameObject (string name, bool bare)
		{
			this.name = name;
		}

		internal void attach (Component c)
		{
			c.owner = this;
			components.Add (c);
			if (c is Transform)
				ownTransform = (Transform)c;
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } internal set { active = value; } }

		public bool activeInHierarchy {
			get {
				if (destroyed || !active)
					return false;
				Transform p = ownTransform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			List<GameObject> before = Engine.activeSubtree (this);
			active = value;
			Engine.activationChanged (this, before);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type t)
		{
			Component c = (Component)Activator.CreateInstance (t, true);
			attach (c);
			Engine.componentAdded (c);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			return GetComponent (typeof(T)) as T;
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponentsInChildren<T> () where T : class
		{
			List<T> found = new List<T> ();
			collect (this, found);
			return found.ToArray ();
		}

		static void collect<T> (GameObject go, List<T> found) where T : class
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T && !c.destroyed)
					found.Add (c as T);
			for (int i = 0; i < go.transform.childCount; i++)
				collect (go.transform.GetChild (i).gameObject, found);
		}

		public void SendMessage (string methodName)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.invoke ((MonoBehaviour)c, methodName);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () where T : class
		{
			return owner.GetComponent<T> ();
		}

		public void SendMessage (string methodName)
		{
			owner.SendMessage (methodName);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.enabledChanged (this);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool live;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.startCoroutine (this, routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
