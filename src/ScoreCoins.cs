/*
 * Copies GameUI's earned coin count into its text, then hides this object.
 */
using UnityEngine;

public class ScoreCoins : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void hideCoins(){
		GameUI.instance.earndCoinsText.text = GameUI.instance.earnedCoins.ToString ();
		gameObject.SetActive (false);
	}
}
