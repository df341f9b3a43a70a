using UnityEngine;

public class ContinuePanel : MonoBehaviour {
	public UnityEngine.UI.Text totalDiamondsText;
	/// <summary>
	/// Refreshed every time the panel is shown, so diamonds spent in the meantime are reflected.
	/// </summary>
	void OnEnable(){
		totalDiamondsText.text = DataBaseManagement.instance.totalDiamonds.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
