/*
 * Plays game audio through two sources: boatAudioSource carries the boat-moving clip, which is
 * started and stopped on its own, and effectsAudioSource carries gameOverClip, playerDeadClip and
 * swardThrowClip. Awake puts the component in instance for other scripts to call. Each effect
 * swaps the effects clip, so it cuts off any effect still sounding. Pause and resume act on both
 * sources together.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public AudioSource boatAudioSource;
	public AudioSource effectsAudioSource;
	public AudioClip boatMovingClip;
	public AudioClip gameOverClip;
	public AudioClip playerDeadClip;
	public AudioClip swardThrowClip;

	void Awake () {
		instance = this;
	}

	public void makeBoatMovingSoud () {
		boatAudioSource.clip = boatMovingClip;
		boatAudioSource.Play ();
	}

	public void stopBoatMovingSound () {
		boatAudioSource.Stop ();
	}

	public void makeGameOverSound () {
		playEffect (gameOverClip);
	}

	public void makePlayerDeadSound () {
		playEffect (playerDeadClip);
	}

	public void makeSwardThrowSound () {
		playEffect (swardThrowClip);
	}

	void playEffect (AudioClip clip) {
		effectsAudioSource.clip = clip;
		effectsAudioSource.Play ();
	}

	public void pauseSounds () {
		boatAudioSource.Pause ();
		effectsAudioSource.Pause ();
	}

	public void resumeSounds () {
		boatAudioSource.UnPause ();
		effectsAudioSource.UnPause ();
	}
}
