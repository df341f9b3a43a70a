/*
 * While the boat touches an object tagged Environment, BoatManager stops the boat and its wake
 * particles and SoundManager stops the engine audio; all three restart when contact ends.
 */
using UnityEngine;

public class BoatCollision : MonoBehaviour {

	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Environment"){
			BoatManager.instance.boatStop = true;
			BoatManager.instance.disableBoatWaterParticles ();
			SoundManager.instance.boatAudioSource.Stop ();
		}
		
	}
	void OnCollisionExit(Collision other){
		if (other.gameObject.tag == "Environment"){
			BoatManager.instance.boatStop = false;
			BoatManager.instance.enableBoatWaterParticles ();
			SoundManager.instance.boatAudioSource.Play ();
		}
		
	}
}
