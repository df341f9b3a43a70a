/*
 * Moves one shark and plays its death. A coroutine runs every frame: it moves the shark forward at
 * a speed picked once between minMoveSpeed and maxMoveSpeed, and rolls for a jump. For objects
 * tagged Shark it also rolls for a short turn. sharkDie sets sharkDead, which stops that movement.
 * It then plays blood and timed splash effects and sets animator state 6. After five seconds it
 * sinks the shark until it falls below y -70 and destroys it. The splash particle systems come
 * from a prefab copy that Start parents to the shark.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class StartSharkMoving : MonoBehaviour {
	/// <summary>
	/// Picked once in Start, so each shark keeps the same forward speed for its whole life.
	/// </summary>
	private float moveSpeed;
	public float rotateSpeed = 5.0f;
	public Animator sharkAnimator;
	public bool sharkDead;
	public float maxMoveSpeed;
	public float minMoveSpeed;
	public bool rotating;
	public bool jump;
	public GameObject[] waterSplashes;
	public GameObject waterSplashPrefab;
	public ParticleSystem jumpWaterSplash;
	public ParticleSystem landingWaterSplash;
	public GameObject boat;
	public GameObject helpObject;
	public ParticleSystem sharkBlood;
	public bool hideHelp;
	// Use this for initialization
	void Start () {
		sharkAnimator = gameObject.GetComponent<Animator> ();
		moveSpeed = getMoveSpeed ();
		// The splash copy gets zero local position and unit scale, so its effects sit at the
		// shark's origin and move with it.
		GameObject wp=(GameObject)Instantiate(waterSplashPrefab);
		wp.transform.parent = transform;
		wp.transform.localPosition = new Vector3 (0, 0, 0);
		wp.transform.localScale = new Vector3 (1, 1, 1);
		// Both particle references come from the copy's first child, so the prefab needs at least
		// one child with a ParticleSystem, or GetChild throws.
		jumpWaterSplash = wp.transform.GetChild (0).GetComponent<ParticleSystem>();
		landingWaterSplash = wp.transform.GetChild (0).GetComponent<ParticleSystem>();
		StartCoroutine(sharkUpdating());
	}
	IEnumerator sharkUpdating(){
		// start is never set to false, so this loop runs until the coroutine is stopped with the
		// object.
		bool start = true;
		while(start){
			if(!sharkDead){
				sharkMovingRandom ();
				getRandomJump ();
				// The integer Range excludes 8000, so the roll gives 10 chances in 8000, or 1 in
				// 800 per frame. At 60 fps that is about one turn every 13 seconds.
				if (Random.Range (0, 8000) < 10 && gameObject.tag == "Shark") {
					
					StartCoroutine (shrakRotation ());
				}
			}
			// Yielding 0 resumes on the next frame, so movement and rolls happen once per frame.
			yield return 0;
		}
	}
	public void sharkDie(){
		sharkDead = true;
		sharkBlood.Play ();
		StartCoroutine (playDeadWaterSplashes ());
		sharkAnimator.SetInteger ("State", 6);
		helpObject.SetActive (false);
		StartCoroutine (sharkFalling ());
	}
	public float getMoveSpeed(){
		return Random.Range (minMoveSpeed, maxMoveSpeed);
	}
	public void sharkMovingRandom(){
		// Translate works in local space by default, so the shark moves along its own facing.
		// deltaTime makes moveSpeed a distance per second.
		transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
	}
	/// <summary>
	/// The rotating flag makes a second start return at once while a turn runs. Each turn lasts 250
	/// frames, so its angle depends on frame time. At 60 fps it lasts about 4.2 s, and with
	/// rotateSpeed 5 that gives about 21 degrees.
	/// </summary>
	IEnumerator shrakRotation(){
		if (!rotating) {
			rotating = true;
			int count = 250;
			while(count>0){
				count--;
				transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
				if(count == 0){
					rotating=false;
				}
				yield return 0;
			}
		}
	}
	public void playJumpWaterSplash(){
		jumpWaterSplash.Play ();
	}
	public void stopJumpWaterSplash(){
	}
	public  void playLandingWaterSplash(){
		sharkAnimator.SetBool ("JUMP", false);
		landingWaterSplash.Play ();
	}
	/// <summary>
	/// This gives 2 chances in 500 per frame. The jump flag then blocks further jumps until
	/// resetJump clears it ten seconds later.
	/// </summary>
	public void getRandomJump(){
		if (Random.Range (0, 500) < 2 && !jump) {
			jump = true;
			sharkAnimator.SetBool ("JUMP",true);
			StartCoroutine(resetJump());
		}


	}
	IEnumerator resetJump(){
		yield return new WaitForSeconds (10);
		jump = false;
	}
	/// <summary>
	/// After 5 seconds the shark sinks 4 units per second. Starting from y 0, it passes -70 after
	/// about 17.5 s and is destroyed; the check uses world y.
	/// </summary>
	IEnumerator sharkFalling(){
		bool start = true;
		yield return new WaitForSeconds (5);
		while (start) {
			transform.Translate(Vector3.down * Time.deltaTime * 4);
			if(gameObject.transform.position.y < -70){
				start=false;
				Destroy(gameObject);
			}
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// waterSplashes needs at least seven entries, each with a ParticleSystem. The first pass fires
	/// at 0, 0.7, 1.0, 1.2, 1.4, 1.6 and 1.8 s. The same steps then run again from 1.8 s to 3.6 s,
	/// all before sharkFalling starts moving.
	/// </summary>
	IEnumerator playDeadWaterSplashes(){
		waterSplashes [0].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.7f);
		waterSplashes [1].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.3f);
		waterSplashes [2].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [3].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [4].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [5].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [6].GetComponent<ParticleSystem> ().Play ();



		waterSplashes [0].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.7f);
		waterSplashes [1].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.3f);
		waterSplashes [2].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [3].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [4].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [5].GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		waterSplashes [6].GetComponent<ParticleSystem> ().Play ();
	}


}
