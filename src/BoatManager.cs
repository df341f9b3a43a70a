/*
 * Moves the boat forward at speed units per second unless boatStop is set, which BoatCollision
 * does on contact with Environment objects. The boat's wake particles play on enable and stop on
 * disable. The static instance gives other scripts access to the boat.
 */
using UnityEngine;

public class BoatManager : MonoBehaviour {

	public float speed = 25f;
	public float tempSpeed;
	public bool boatStop;
	public static BoatManager instance;
	public GameObject boatWaterParticles;
	// Use this for initialization
	void Start () {
		// instance is assigned in Start, so other scripts can only use it after this Start has
		// run.
		instance = this;
		SoundManager.instance.makeBoatMovingSoud ();
	}
	void OnEnable(){
		enableBoatWaterParticles ();
	}
	void OnDisable(){
		disableBoatWaterParticles ();
	}
	// Update is called once per frame
	void Update () {
		if (!boatStop) {
			gameObject.transform.Translate(Vector3.forward*Time.deltaTime*speed);
		}
	}
	/// <summary>
	/// Expects boatWaterParticles to have at least three children, each with a ParticleSystem.
	/// </summary>
	public void enableBoatWaterParticles(){
		boatWaterParticles.transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		boatWaterParticles.transform.GetChild (1).GetComponent<ParticleSystem> ().Play ();
		boatWaterParticles.transform.GetChild (2).GetComponent<ParticleSystem> ().Play ();
	}
	public void disableBoatWaterParticles(){
		boatWaterParticles.transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
		boatWaterParticles.transform.GetChild (1).GetComponent<ParticleSystem> ().Stop ();
		boatWaterParticles.transform.GetChild (2).GetComponent<ParticleSystem> ().Stop ();
	}
}
