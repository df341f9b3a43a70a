/*
 * Runs the shark-attack camera sequence. startAttacking sets the attack shark's Jump bool.
 * enableEatingHero swaps the action hero for the eating model and blood. gameover hides the blood,
 * shows the continue panel and removes this camera object 3 seconds later.
 */
using UnityEngine;

public class AttackCamera : MonoBehaviour {

	public Animator attackSharkAnimator;
	public GameObject sharkEatingHero;
	public GameObject [] waterParticles;
	public GameObject eatBlood;
	public GameObject boatCamera;
	public GameObject fpsCamera;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void startAttacking(){
		attackSharkAnimator.SetBool ("Jump", true);
	}
	public void enableEatingHero(){
		PlayerController.instance.actionHero.SetActive (false);
		sharkEatingHero.SetActive (true);
		eatBlood.SetActive (true);
	}
	public void gameover(){
		eatBlood.SetActive (false);
		GameUI.instance.showSharkContinueGame ();
		Destroy(gameObject,3.0f);
	}
	/// <summary>
	/// sr values 1, 2 and 3 play waterParticles[0], [1] and [2]; any other value plays nothing.
	/// </summary>
	public void playParticles(int sr){
		switch (sr) {
		case 1:
			waterParticles [0].GetComponent<ParticleSystem> ().Play ();
			break;
		case 2:
			waterParticles [1].GetComponent<ParticleSystem> ().Play ();
			break;
		case 3:
			waterParticles [2].GetComponent<ParticleSystem> ().Play ();
			break;
		}
	}
	public void disableAllCameras(){
	}
}
