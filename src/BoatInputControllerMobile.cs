/*
 * Touch aim for the boat. OnGUI draws touchAim over the full screen. When panning is allowed and
 * nothing is paused or over, Update passes touchAim's drag direction to BoatController.Aim, with y
 * flipped and scaled by TouchSensMult. A second finger or a pause turns panning off, and lifting
 * all fingers turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoatInputControllerMobile : MonoBehaviour {

	private BoatController FPSmotor;

	public float TouchSensMult = 0.05f;
	public TouchScreenVal touchAim;
	public TouchScreenVal touchShoot;
	public TouchScreenVal touchZoom;
	public TouchScreenVal touchJump;
	public TouchScreenVal touchPlus;
	public TouchScreenVal touchMinus;

	public Texture2D ImgButton;

	public bool zooming;

	public bool panning = true;
	
	public bool plus;
	public bool minus;

	public static BoatInputControllerMobile instance;
	public GameUI gUI;
	public Camera foreGroundCamera;
	public GameObject zoomUIBackImage;
	// Use this for initialization
	void Start () {
		instance = this;
		gUI = GameUI.instance;
		// The aim area covers the whole screen, so a drag anywhere aims.
		touchAim.ButtonArea.width = Screen.width;
		touchAim.ButtonArea.height = Screen.height;
	}

	void OnEnable () {
		// Aiming stays off after enabling until a frame with no touches sets panning again.
		panning = false;
	}
		
	void Awake () {
		FPSmotor = GetComponent<BoatController>();
	}
	
	void OnGUI () {

		if (!gUI.gameOver && !GameManager.instance.gamePaused && !gUI.gamePaused) {
			touchAim.Draw ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (panning && !GameManager.instance.gamePaused && !gUI.gameOver && !gUI.gamePaused){
			Vector2 mD = touchAim.OnDragDirection(true);
			// For example, a drag of (20, 10) becomes (1, -0.5) with the default multiplier.
			FPSmotor.Aim(new Vector2(mD.x,-mD.y)*TouchSensMult);
		}
		//check zoom and pan
		if (Input.touchCount > 1) {
			panning = false;
		}
		if (Input.touchCount == 0) {
			panning = true;
		}
		if (GameManager.instance.gamePaused) {
			panning = false;
		}
	}
}
