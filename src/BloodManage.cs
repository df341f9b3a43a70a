using UnityEngine;

public class BloodManage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Deactivates rather than destroys, so the same blood object can be shown again.
	/// </summary>
	public void hideBlood(){
		gameObject.SetActive (false);
	}
}
