using UnityEngine;

public class ColorPick : MonoBehaviour {

	public Texture2D mytex;
	public Color pixelColor;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The mouse position in screen pixels is used directly as texel coordinates.
		pixelColor = mytex.GetPixel ((int)Input.mousePosition.x , (int)Input.mousePosition.y);
	}
}
