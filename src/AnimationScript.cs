/*
 * Public callbacks that run the hero's weapon actions through the PlayerController, GameManager,
 * GameUI, GunHanddle and SoundManager singletons. The throw and shoot calls fire the gun, hide the
 * hero's stick, make the fire button non-interactable and freeze the other buttons. The reset
 * calls clear the matching animator bool, show the stick again and, for the spear, make the fire
 * button interactable again.
 */
using UnityEngine;
using System.Collections;

public class AnimationScript : MonoBehaviour {

	public void throwSward(){
		PlayerController.instance.heroStick.SetActive (false);
		PlayerController.instance.fireButton.GetComponent<UnityEngine.UI.Button> ().interactable = false;
		SoundManager.instance.makeSwardThrowSound ();
		GameManager.instance.freezeButtons ();
		// The button lock, sound and freeze above always happen; the shot itself needs lives left
		// and the action camera turned off.
		if (GameUI.instance.totalLifes > 0) {
			if (!GameManager.instance.actionCamera.GetComponent<Camera> ().enabled) {
				GunHanddle.instance.Shoot ();
			}
		}
	}
	IEnumerator resetHero(){
		PlayerController.instance.hero.GetComponent<Animator> ().SetBool ("Throw", false);
		enableWeapon ();
		PlayerController.instance.heroStick.SetActive (true);
		// Everything before this yield runs inside the StartCoroutine call, so the reset takes
		// effect at once; the yield only ends the coroutine a frame later.
		yield return 0;
	}
	public void makeSniperReady(){
		// A paused game blocks the sniper, unless the continue panel is showing.
		if (!GameUI.instance.gamePaused || GameUI.instance.gameCantinuePanelShow) {
			PlayerController.instance.gunbuttonClicked ();
		}
	}
	/*
	 * Bow & Arrow 
	 */
	public void shootArrow(){
		if (GameUI.instance.totalLifes > 0) {
			GunHanddle.instance.Shoot ();
			PlayerController.instance.fireButton.GetComponent<UnityEngine.UI.Button> ().interactable = false;
			PlayerController.instance.heroStick.SetActive (false);
			GameManager.instance.freezeButtons ();
		}
	}
	/// <summary>
	/// The bow reset shows the stick and clears Shoot but leaves the fire button as it is.
	/// </summary>
	public void resetBowAndArrow(){
		StartCoroutine (resetBowHero ());
	}
	public void resetSpear(){
		StartCoroutine (resetHero ());
	}
	IEnumerator resetBowHero(){
		PlayerController.instance.heroStick.SetActive (true);
		PlayerController.instance.hero.GetComponent<Animator> ().SetBool ("Shoot", false);
		yield return 0;
	}
	public void enableWeapon(){
		PlayerController.instance.fireButton.GetComponent<UnityEngine.UI.Button> ().interactable = true;
	}
	public void dummyHeroFalling(){
		PlayerController.instance.currentAttackGoldenShark.GetComponent<GoldenAttackShark> ().goldenSharkEatingPerson ();
	}
	public void throwFalse(){
		PlayerController.instance.hero.GetComponent<Animator> ().SetBool ("Throw", false);
		// Throw is always cleared, but the stick and fire button come back only while the action
		// camera is on.
		if (GameManager.instance.actionCamera.GetComponent<Camera> ().enabled ) {
			StartCoroutine (resetHero ());
		}
	}
}
