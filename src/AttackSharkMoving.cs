/*
 * Moves an attacking shark toward the player and runs its kill and death sequences. Each frame,
 * Update measures the distance to the player's target. Inside sharkAI the shark speeds up, hides
 * its help marker and turns toward the target. Inside 22 units it pauses the game and cuts to the
 * attack camera, and inside 16 it stops and plays Attack. A coroutine started in Start keeps it
 * cruising and now and then turning until the game is over. sharkDie plays the death effects and
 * sinks the shark. The eating methods switch the hero models and blood and end with the continue
 * panel.
 */
using UnityEngine;
using System.Collections;

public class AttackSharkMoving : MonoBehaviour {

	public Animator sharkAnimator;
	/// <summary>
	/// Cruise speed, picked once in Start between minMoveSpeed and maxMoveSpeed.
	/// </summary>
	private float moveSpeed;
	private float maxMoveSpeed = 3.0f;
	private float minMoveSpeed = 2.0f;
	public bool isMoving = true;
	public bool sharkDead;
	public bool eat;
	private float rotateSpeed = 10f;
	public bool rotating;
	public bool jump;
	public float attackSpeed = 16.0f;
	public bool hideHelp;
	public bool attackCameraEnabled;
	public bool boatDetected;
	/// <summary>
	/// Detection radius in world units; inside it the shark chases at attackSpeed.
	/// </summary>
	public float sharkAI = 200.0f;
	public bool playerEating;
	public GameObject target;
	public GameObject help;
	public float tempSpeed;
	public ParticleSystem sharkBlood;
	public GameObject eatingBlood;
	public GameObject eatHero;
	public GameObject boat;
	public GameObject[] jumpWaterSplash;
	public GameObject[] landWaterSplash;
	public ParticleSystem bodyWater;
	public ParticleSystem wingWater;
	public bool SharkFullEating;

	// Use this for initialization
	void Start () {
		sharkAnimator = gameObject.GetComponent<Animator> ();
		moveSpeed = getMoveSpeed();
		// tempSpeed keeps the cruise speed so Update can restore it when the target leaves the
		// radius.
		tempSpeed = moveSpeed;
		target = PlayerController.instance.playerTarget;
		boat = PlayerController.instance.boat;
		StartCoroutine (sharkUpdating ());
	}
	
	// Update is called once per frame
	void Update () {
		if (Vector3.Distance(transform.position, target.transform.position) < sharkAI) {
			boatDetected = true;
			moveSpeed = attackSpeed;
			// hideHelp makes the help marker toggle only when the shark crosses the radius, not
			// every frame.
			if (!hideHelp) {
				help.SetActive (false);
				hideHelp = true;
			}
		} else {
			boatDetected = false;
			moveSpeed = tempSpeed;
			if (hideHelp) {
				hideHelp = false;
				help.SetActive (true);
			}
		}
		if (boatDetected && !eat && !sharkDead) {
			// attackCameraEnabled makes this switch to the attack camera happen only once per
			// shark.
			if (Vector3.Distance (gameObject.transform.position, target.transform.position) < 22f && !attackCameraEnabled) {
				GameUI.instance.gamePaused = true;
				attackCameraEnabled = true;
				playerEating = true;
				PlayerController.instance.disableBoatComponent ();
				PlayerController.instance.attackCamera.GetComponent<Camera> ().enabled = true;
				PlayerController.instance.disableAllCameras ();
				PlayerController.instance.attackCamera.GetComponent<Animator> ().SetInteger ("Attack", 1);
				PlayerController.instance.hidePlayingAndMapButton ();
			}
			// Setting eat ends the outer block on later frames, so the shark also stops turning
			// toward the target.
			if (Vector3.Distance (gameObject.transform.position, target.transform.position) < 16f && !eat) {
				isMoving = false;
				eat = true;
				playerEating = false;
				sharkAnimator.SetBool ("Attack", true);
			}
			rotateTowards (target.transform.position);
		}
	}
	IEnumerator sharkUpdating(){

		bool start = true;
		// start never changes, so the loop ends only at game over.
		while (start && !GameUI.instance.gameOver) {
			if (!sharkDead) {
				sharkMovingRandom ();
				// 10 chances in 8000 gives about a 1 in 800 chance per frame of starting a turn.
				if (Random.Range (0, 8000) < 10)
					StartCoroutine (shrakRotation ());
			}
			yield return 0;
		}

	}
	public void sharkMovingRandom(){
		if (isMoving && !GameUI.instance.gamePaused) {
			transform.Translate (Vector3.forward * Time.deltaTime*moveSpeed);
		} 
		// This move ignores gamePaused, so after the 22-unit trigger pauses the game, the shark
		// still closes in to the 16-unit range, where playerEating is cleared.
		if (playerEating && !GameUI.instance.gameCantinuePanelShow) {
			transform.Translate (Vector3.forward *Time.deltaTime*(moveSpeed+Time.deltaTime));
		}
	}
	IEnumerator  shrakRotation(){
		// Only one turn runs at a time, and none starts while the boat is in range. 250 frames at
		// 10 degrees per second is about 42 degrees at 60 fps.
		if (!rotating && !boatDetected) {
			rotating = true;
			int count = 250;
			while (count > 0) {
				count -= 1;

				transform.Rotate (Vector3.up * Time.deltaTime * rotateSpeed);

				if (count == 0)
					rotating = false;

				yield return 0;
			}
		}
	}
	public void rotateTowards(Vector3 to)
	{
		var rotation = Quaternion.LookRotation((to - transform.position).normalized);

		// t = deltaTime*8 covers about 13% of the remaining angle per frame at 60 fps.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*8f);
	}
	public float getMoveSpeed(){
		return Random.Range (minMoveSpeed, maxMoveSpeed);
	}
	public void sharkDie(){
		isMoving = false;
		sharkDead = true;
		sharkBlood.Play ();
		sharkAnimator.SetInteger ("State", 6);
		help.SetActive (false);
		bodyWater.Stop ();
		wingWater.Stop ();
		// The splashes and the sinking run as separate coroutines, so both start together.
		StartCoroutine (landWaterSplashs());
		StartCoroutine (sharkFalling());
	}
	public void enableDummyHero(){
		Debug.Log ("Dummy Hero Enabled Started Exception");
		GameUI.instance.playerDead = true;
		PlayerController.instance.dummyHero.SetActive (true);
		PlayerController.instance.dummyHero.GetComponent<Animator> ().SetInteger ("Falling", 1); 
		PlayerController.instance.actionHero.SetActive (false);
		SharkFullEating = true;
		StartCoroutine (checkSharkFullyEatingOrNot());
	}
	public void enableEatingHero(){
		PlayerController.instance.dummyHero.SetActive (false);
		eatHero.SetActive (true);
		SoundManager.instance.makePlayerDeadSound ();
	}
	public void completeEating(){
		SharkFullEating = false;
		eatHero.SetActive (false);
		eatingBlood.SetActive (false);
		GameUI.instance.showSharkContinueGame ();
		Destroy (gameObject, 2.0f);
	}
	public void enableEatingBlood(){
		eatingBlood.SetActive (true);
	}
	IEnumerator jumpWaterSplashs(){
		wingWater.Stop ();
		bodyWater.Play ();// Water Shark Jump
		yield return new WaitForSeconds (0.1f);
		jumpWaterSplash [0].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		jumpWaterSplash [1].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.1f);
		jumpWaterSplash [2].GetComponent<ParticleSystem> ().Play ();
		yield return 0;
	}
	IEnumerator landWaterSplashs(){
		yield return new WaitForSeconds (0.1f);
		landWaterSplash [0].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.1f);
		landWaterSplash [1].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.1f);
		landWaterSplash [2].GetComponent<ParticleSystem> ().Play ();
		yield return 0;
	}
	IEnumerator sharkFalling(){
		bool start = true;
		// After 5 seconds the shark sinks at 9 units per second and is destroyed once it is below
		// y = -90.
		yield return new WaitForSeconds (5.0f);
		while (start) {
			transform.Translate (Vector3.down*Time.deltaTime *9);
			if (gameObject.transform.position.y < -90f) {
				start = false;
				Destroy (gameObject);
			}
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// Polls once a frame for as long as SharkFullEating is set. If the shark died while the action
	/// camera was off, it clears the flag and resets the game. completeEating also ends the loop by
	/// clearing the flag.
	/// </summary>
	IEnumerator checkSharkFullyEatingOrNot(){
		while(SharkFullEating) {
			if (sharkDead && !GameManager.instance.actionCamera.actionCamera.enabled) {
				Debug.Log ("It's My Exception Solved");
				SharkFullEating = false;
				PlayerController.instance.resetGame ();
			}
			yield return 0;
		}
	}
}
