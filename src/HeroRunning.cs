/*
 * Moves the hero forward at movingSpeed each frame until stopMoving is set, and plays the running
 * clip from Start. A coroutine started in Start waits 6 seconds, turns the hero around and shows
 * the stick, bow and gun. After 3 more seconds it sets Story's cameraId to 7 and toggles the fade.
 */
using UnityEngine;
using System.Collections;

public class HeroRunning : MonoBehaviour {

	public float movingSpeed = 5.0f;
	public bool stopMoving;
	public bool stopRotating;
	public GameObject HeroStick;
	public GameObject HeroBow;
	public GameObject HeroGun;
	public AudioSource playerRunningAus;
	public AudioClip playerAudioClip;

	// Use this for initialization
	void Start () {
		stopMoving = false;
		stopRotating = false;
		StartCoroutine (startGame());
		playRunningSound ();
	}
	
	// Update is called once per frame
	void Update () {
		manageMoving ();
	}

	public void manageMoving(){
		if (!stopMoving){
			transform.Translate (Vector3.forward*Time.deltaTime*movingSpeed);
		}
	}
	IEnumerator startGame(){
		yield return new WaitForSeconds (6.0f);
		transform.Rotate(0.0f,180.0f,0.0f);
		HeroStick.SetActive (true);
		HeroBow.SetActive (true);
		HeroGun.SetActive (true);
		yield return new WaitForSeconds (3.0f);
		Story.instance.cameraId = 7;
		// Fade is flipped rather than set, so each call reverses the current fade state.
		Story.instance.fadeInOutAnimator.SetBool("Fade",!Story.instance.fadeInOutAnimator.GetBool("Fade"));
	}
	public void playRunningSound(){
		playerRunningAus.clip = playerAudioClip;
		playerRunningAus.Play ();
	}
}
