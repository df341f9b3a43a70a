// Stand-ins for the engine's components and assets: they keep the state the scripts set and read
// back (camera on/off, animator parameters, audio and particle play state, materials), and draw,
// play or simulate nothing. Art is blank: clips, sprites, shaders and textures carry a name only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		/// <summary>
		/// Any parameter name is stored and read back here, whereas Unity's Animator knows only the
		/// parameters of its controller and logs a warning for any other name.
		/// </summary>
		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}

		public void SetInteger (string name, int value)
		{
			ints [name] = value;
		}

		public int GetInteger (string name)
		{
			int value;
			return ints.TryGetValue (name, out value) ? value : 0;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing, paused;

		/// <summary>
		/// Here isPlaying stays true after Play until Stop or Pause, whereas in Unity it turns
		/// false by itself once a non-looping clip has finished.
		/// </summary>
		public bool isPlaying { get { return playing; } }

		public void Play ()
		{
			playing = true;
			paused = false;
		}

		public void Stop ()
		{
			playing = paused = false;
		}

		public void Pause ()
		{
			paused = playing;
			playing = false;
		}

		public void UnPause ()
		{
			playing = playing || paused;
			paused = false;
		}
	}

	public class ParticleSystem : Component
	{
		bool playing;

		/// <summary>
		/// Here the system never finishes by itself, whereas in Unity a non-looping particle system
		/// stops playing once its duration has run out.
		/// </summary>
		public bool isPlaying { get { return playing; } }

		public void Play ()
		{
			playing = true;
		}

		public void Stop ()
		{
			playing = false;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		public ContactPoint[] contacts { get; private set; }

		/// <summary>For the host, which stands in for the physics engine.</summary>
		public Collision (GameObject other, params ContactPoint[] contacts)
		{
			gameObject = other;
			this.contacts = contacts;
		}
	}

	public class Shader : Object
	{
		public static Shader Find (string name)
		{
			// This always gives a new shader with the requested name, whereas Unity's Shader.Find
			// returns null when no shader of that name exists.
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Material (Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "Material" : shader.name;
		}

		public Material (Material source) : this (source.shader)
		{
			name = source.name + " (Instance)";
			floats = new Dictionary<string, float> (source.floats);
			colors = new Dictionary<string, Color> (source.colors);
		}

		public void SetFloat (string name, float value)
		{
			floats [name] = value;
		}

		public float GetFloat (string name)
		{
			float value;
			return floats.TryGetValue (name, out value) ? value : 0f;
		}

		public void SetColor (string name, Color value)
		{
			colors [name] = value;
		}

		public Color GetColor (string name)
		{
			Color value;
			return colors.TryGetValue (name, out value) ? value : new Color (0, 0, 0, 0);
		}
	}

	/// <summary>Reading material makes the renderer's own copy the first time, as Unity does.</summary>
	public class Renderer : Component
	{
		Material current;
		bool own;

		public Material material {
			get {
				if (!own && current != null) {
					current = new Material (current);
					own = true;
				}
				return current;
			}
			set {
				current = value;
				own = false;
			}
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Material skybox;
		public static Color ambientSkyColor;
		public static float fogDensity;
		public static Color fogColor;
	}

	public class Texture2D : Object
	{
		readonly Color[] pixels;
		public readonly int width, height;

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel (int x, int y, Color color)
		{
			pixels [index (x, y)] = color;
		}

		/// <summary>Coordinates outside the texture are clamped to its edge.</summary>
		public Color GetPixel (int x, int y)
		{
			return pixels [index (x, y)];
		}

		int index (int x, int y)
		{
			x = x < 0 ? 0 : x >= width ? width - 1 : x;
			y = y < 0 ? 0 : y >= height ? height - 1 : y;
			return y * width + x;
		}
	}
}
