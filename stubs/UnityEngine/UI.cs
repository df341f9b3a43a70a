// Stand-in for UnityEngine.UI: the widgets keep what the scripts set and read back (text, sprite,
// colour, fill, scroll value, button state); nothing is drawn. Fill and scroll are clamped to 0..1.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp (value, 0f, 1f); } }
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }

		public Color highlightedColor { get; set; }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };
	}

	public class Scrollbar : Behaviour
	{
		float current;

		public float value { get { return current; } set { current = Mathf.Clamp (value, 0f, 1f); } }
	}
}
