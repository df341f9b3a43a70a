using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// What a Unity scene file holds, made in code: objects named after the inspector fields that
	/// hold them, their components, and blank placeholder art. wire() fills each script's empty
	/// reference fields by name, from the script's own children first, as the scene's references
	/// would point.
	/// </summary>
	public static class Build
	{
		public static GameObject obj (string name, GameObject parent = null, bool active = true, params Type[] components)
		{
			GameObject go = new GameObject (name, components);
			if (parent != null)
				go.transform.setParentLocal (parent.transform, Vector3.zero);
			if (!active)
				go.SetActive (false);
			return go;
		}

		public static GameObject ui (string name, GameObject parent, bool active = true, params Type[] components)
		{
			Type[] all = new Type[components.Length + 1];
			all [0] = typeof(RectTransform);
			components.CopyTo (all, 1);
			return obj (name, parent, active, all);
		}

		public static GameObject at (GameObject go, float x, float y, float z, float turn = 0f)
		{
			go.transform.localPosition = new Vector3 (x, y, z);
			go.transform.localRotation = Quaternion.Euler (0, turn, 0);
			return go;
		}

		public static Text text (string name, GameObject parent, string value = "", bool active = true)
		{
			Text t = ui (name, parent, active, typeof(Text)).GetComponent<Text> ();
			t.text = value;
			return t;
		}

		public static GameObject button (string name, GameObject parent, bool active = true)
		{
			return ui (name, parent, active, typeof(Button), typeof(Image));
		}

		public static Image filler (string name, GameObject parent)
		{
			Image i = ui (name, parent, true, typeof(Image)).GetComponent<Image> ();
			i.fillAmount = 0;
			return i;
		}

		public static GameObject[] particles (string name, GameObject parent, int count)
		{
			GameObject[] list = new GameObject[count];
			for (int i = 0; i < count; i++)
				list [i] = obj (name + i, parent, true, typeof(ParticleSystem));
			return list;
		}

		public static Sprite[] sprites (string name, int count)
		{
			Sprite[] list = new Sprite[count];
			for (int i = 0; i < count; i++)
				list [i] = new Sprite (name + (i + 1));
			return list;
		}

		public static Renderer renderer (string name, GameObject parent)
		{
			Renderer r = obj (name, parent, true, typeof(Renderer)).GetComponent<Renderer> ();
			r.material = new Material (Shader.Find ("Water"));
			return r;
		}

		/// <summary>Level buttons: Button and Image, child 0 the level's number, shown when open.</summary>
		public static GameObject[] levelButtons (GameObject parent)
		{
			GameObject[] levels = new GameObject[20];
			for (int i = 0; i < 20; i++) {
				levels [i] = button ("level" + (i + 1), parent);
				text ("number" + (i + 1), levels [i], (i + 1).ToString ());
			}
			return levels;
		}

		/// <summary>
		/// The upgrade shop shared by the menu's Store and the level's GameStore: five items in
		/// ShopItems order, each with three level markers and, as child 3, the text of its item id.
		/// </summary>
		public static T shop<T> (GameObject parent) where T : Component
		{
			GameObject panel = ui ("storePanel", parent, false);
			T store = panel.AddComponent<T> ();
			string[] items = { "Gun", "Time", "Boat", "Arrow", "Spear" };
			GameObject[] storeItems = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				storeItems [i] = button (items [i], panel);
				for (int m = 0; m < 3; m++)
					ui (items [i] + "Level" + (m + 1), storeItems [i], true, typeof(Image)).GetComponent<Image> ().color = new Color (1, 1, 1, 0.3f);
				text (items [i] + "Id", storeItems [i]);
				string icon = items [i].ToLower () + "Icon";
				ui (icon, panel, true, typeof(Image));
				set (store, items [i].ToLower () + "Image", sprites (icon, 3));
			}
			set (store, "storeItems", storeItems);
			ui ("storeScrollBar", panel, true, typeof(Scrollbar));
			button ("startButton", panel);
			foreach (string t in new[] { "showPanelTitleTex", "showPanelInformation", "showPanelCoinsText", "coinsShowText", "diamondShowText", "totalCoinsDisplay", "totalDiamondsDisplay" })
				text (t, panel);
			text ("BuyButtonId", panel, "Gun");
			ui ("buyPanel", panel);
			ui ("successPanel", panel, false);
			text ("lockText", ui ("lockPanel", panel, false));
			return store;
		}

		static void set (object target, string field, object value)
		{
			target.GetType ().GetField (field).SetValue (target, value);
		}

		/// <summary>Fills the empty public reference fields of every script in the scene; art gets blank placeholders.</summary>
		public static void wire ()
		{
			foreach (Component c in Engine.components (typeof(MonoBehaviour)))
				foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
					if (f.GetValue (c) != null || f.IsDefined (typeof(HideInInspector), false))
						continue;
					Type t = f.FieldType;
					if (t == typeof(Sprite))
						f.SetValue (c, new Sprite (f.Name));
					else if (t == typeof(AudioClip))
						f.SetValue (c, new AudioClip (f.Name));
					else if (t == typeof(Material))
						f.SetValue (c, new Material (Shader.Find (f.Name)));
					else if (typeof(UnityEngine.Object).IsAssignableFrom (t)) {
						GameObject go = find (c.gameObject, f.Name);
						if (go != null)
							f.SetValue (c, t == typeof(GameObject) ? (object)go : go.GetComponent (t));
					}
				}
		}

		/// <summary>The object of that name under root, nearest first, else anywhere in the scene.</summary>
		static GameObject find (GameObject root, string name)
		{
			List<Transform> queue = new List<Transform> { root.transform };
			for (int i = 0; i < queue.Count; i++) {
				if (queue [i].gameObject.name == name)
					return queue [i].gameObject;
				for (int k = 0; k < queue [i].childCount; k++)
					queue.Add (queue [i].GetChild (k));
			}
			return Engine.find (name);
		}
	}
}
