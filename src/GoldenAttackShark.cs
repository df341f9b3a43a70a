/*
 * Hides the player's dummy hero, shows eatHero and plays the player-death sound.
 */
using UnityEngine;

public class GoldenAttackShark : MonoBehaviour {

	public GameObject eatHero;

	public void goldenSharkEatingPerson () {
		PlayerController.instance.dummyHero.SetActive (false);
		eatHero.SetActive (true);
		SoundManager.instance.makePlayerDeadSound ();
	}
}
