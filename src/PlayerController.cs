/*
 * Switches between the boat view and the gun view by toggling cameras, HUD buttons and the boat's
 * BoatManager, and restores the playing state after a death. instance holds the last-awakened
 * controller, which other scripts such as GoldenAttackShark use.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public static PlayerController instance;
	public GameObject boat;
	public GameObject playerTarget;
	public GameObject boatCamera;
	public GameObject fpsCamera;
	public GameObject attackCamera;
	public GameObject sniperButton;
	public GameObject boatIconButton;
	public GameObject fireButton;
	public GameObject zoomButton;
	public GameObject hero;
	public GameObject heroStick;
	public GameObject actionHero;
	public GameObject dummyHero;
	public GameObject currentAttackGoldenShark;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Boat view: boat camera and sniper button on, gun camera and its buttons off, BoatManager
	/// enabled; gunbuttonClicked does the exact reverse.
	/// </summary>
	public void boatButtonClicked () {
		boatCamera.SetActive (true);
		fpsCamera.SetActive (false);
		sniperButton.SetActive (true);
		boatIconButton.SetActive (false);
		fireButton.SetActive (false);
		zoomButton.SetActive (false);
		boat.GetComponent<BoatManager> ().enabled = true;
	}

	public void gunbuttonClicked () {
		boatCamera.SetActive (false);
		fpsCamera.SetActive (true);
		sniperButton.SetActive (false);
		boatIconButton.SetActive (true);
		fireButton.SetActive (true);
		zoomButton.SetActive (true);
		disableBoatComponent ();
	}

	public void disableBoatComponent () {
		boat.GetComponent<BoatManager> ().enabled = false;
	}

	public void disableAllCameras () {
		boatCamera.SetActive (false);
		fpsCamera.SetActive (false);
	}

	public void hidePlayingAndMapButton () {
		fireButton.SetActive (false);
		zoomButton.SetActive (false);
		sniperButton.SetActive (false);
		boatIconButton.SetActive (false);
	}

	// The attack camera destroys itself after its animation, so it may be gone already.
	public void resetGame () {
		if (attackCamera) {
			attackCamera.GetComponent<Camera> ().enabled = false;
		}
		// Ending with boatButtonClicked means every reset returns to the boat view with
		// BoatManager on and the gun buttons hidden.
		dummyHero.SetActive (false);
		actionHero.SetActive (true);
		GameUI.instance.playerDead = false;
		GameUI.instance.gamePaused = false;
		boatButtonClicked ();
	}
}
