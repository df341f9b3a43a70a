/*
 * Builds a level scene's objects, naming each after the inspector field that should hold it, and
 * ends with wire() to fill every reference still empty. The order matters. The HUD comes before
 * the shop, because the shop is placed under pausePanel, which is found by name. The boat and HUD
 * come before the lookups that hand actionHero, boatIconButton and attackCamera to the player and
 * game manager. wire() comes last, so every object already exists. Fields whose names match no
 * object, and plain values such as strings, prices or touch inputs, are set by hand here.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	/// <summary>
	/// Scenes 1-9: database, HUD and panels, target popup, game manager, shops, the boat with its
	/// weapon rig and heroes, sharks, weather, ads, treasure and the ambient scripts. The boat
	/// heads along +z from the origin; sharks wait inactive until SharkSpawner lets them loose.
	/// </summary>
	public static class LevelScene
	{
		public static void build ()
		{
			// One Database object carries both ConnectDBTest and DataBaseManagement.
			GameObject database = obj ("Database", null, true, typeof(ConnectDBTest));
			DataBaseManagement data = database.AddComponent<DataBaseManagement> ();
			SharkSpawner spawner = obj ("SharkSpawner").AddComponent<SharkSpawner> ();
			GameObject sound = obj ("SoundManager", null, true, typeof(SoundManager));
			obj ("boatAudioSource", sound, true, typeof(AudioSource));
			obj ("effectsAudioSource", sound, true, typeof(AudioSource));

			GameObject hud = ui ("HUD", null);
			GameUI gameUI = hud.AddComponent<GameUI> ();
			buildHud (hud, gameUI);
			// buildHud must come before shop, since Engine.find looks pausePanel up by name.
			buildTargetPopUp ();
			GameManager manager = obj ("GameManager").AddComponent<GameManager> ();
			// The upgrade shop opens with the pause panel.
			GameStore store = shop<GameStore> (Engine.find ("pausePanel"));
			// shop() leaves storePanel inactive; switching it on here leaves the inactive
			// pausePanel as its only switch.
			store.gameObject.SetActive (true);
			data.shop = store;
			GameObject levelList = ui ("levelList", hud, false);
			// GameLevel gets twenty numbered level buttons under a list that starts hidden.
			levelList.AddComponent<GameLevel> ().levels = levelButtons (levelList);
			ui ("levelScrollbar", levelList, true, typeof(Scrollbar));

			GameObject boat = buildBoat ();
			GameObject actionCamera = obj ("actionCamera", null, true, typeof(Camera));
			// Only the Camera component is disabled; the object stays active, so AS_ActionCamera
			// still runs.
			actionCamera.GetComponent<Camera> ().enabled = false;
			actionCamera.AddComponent<AS_ActionCamera> ();
			// The golden shark sits 20 units behind the origin with a hidden eatHero child. Black
			// sharks have eatHero children too, but wire searches the golden shark's own children
			// first, so its field gets this one.
			GameObject golden = at (obj ("goldenShark", null, true, typeof(GoldenAttackShark)), 0, 0, -20);
			obj ("eatHero", golden, false);
			PlayerController player = obj ("PlayerController").AddComponent<PlayerController> ();
			// The PlayerController object has no children, so wire fills its other fields from
			// anywhere in the scene by name.
			player.hero = Engine.find ("actionHero");
			player.currentAttackGoldenShark = golden;

			// These field names match no object name, such as attackCamer and boatButton, so wire
			// could not fill them and they are set here.
			manager.boatButton = Engine.find ("boatIconButton");
			manager.attackCamer = Engine.find ("attackCamera");
			manager.player = player.hero;
			manager.boatScript = boat.GetComponent<BoatManager> ();

			buildSharks (spawner);
			// DataBaseManagement gets the weather manager as its SceneEffects.
			data.SceneEffects = buildWeather ();
			// interstitialId is a string, which wire leaves alone, so it is set by hand.
			obj ("GameAdds", null, true, typeof(GameAdds)).GetComponent<GameAdds> ().interstitialId = "level-interstitial";
			// The treasure box lies 60 units ahead on the boat's +z course.
			at (obj ("treasureBox", null, true, typeof(TreasureBox)), 0, 0, 60);
			// The rock sits off the course at x 30, z 400, tagged Environment.
			at (obj ("rock"), 30, 0, 400).tag = "Environment";
			buildAmbience ();
			// wire skips fields already set, so the hand-set references above stay as they are.
			wire ();
		}

		static void buildHud (GameObject hud, GameUI gameUI)
		{
			text ("lifeDisplayText", hud);
			text ("earndCoinsText", hud, "0");
			filler ("timer", hud);
			button ("pauseButton", hud);
			button ("sniperButton", hud);
			// Zoom, boat icon and fire start hidden with sniper shown, the same state
			// PlayerController.boatButtonClicked sets.
			foreach (string hidden in new[] { "zoomButton", "boatIconButton", "fireButton" })
				button (hidden, hud, false);
			ui ("zoomBackground", hud, false);
			// targetDisplayAnimator does not match the object's name, so it is assigned here.
			GameObject targetDisplay = ui ("targetDisplay", hud, true, typeof(Animator));
			gameUI.targetDisplayAnimator = targetDisplay.GetComponent<Animator> ();
			button ("targetSlideButton", hud);
			for (int i = 1; i <= 3; i++)
				text ("tdTxt" + i, ui ("td" + i, targetDisplay, false, typeof(Image)));
			ui ("scoreCoinsObject", hud, false, typeof(ScoreCoins));
			text ("shootText", hud, "", false);
			// String arrays are not Unity objects, so wire would leave these null.
			gameUI.shootSuccessText = new[] { "Great Shot!", "Perfect!", "Bull's Eye!" };
			gameUI.shootFailText = new[] { "Missed!", "Try Again!" };
			ui ("totalCoinsObject", hud, false);
			ui ("totalDiamondsObject", hud, false);
			// pausePanel starts hidden; the level shop is attached under it later.
			ui ("pausePanel", hud, false);
			GameObject gameOver = ui ("gameOverPanel", hud, false);
			text ("earnedLevlFailedCoins", gameOver);
			button ("levelFailedNoAdsButton", gameOver);
			GameObject completed = ui ("levelCompletedPopUp", hud, false);
			foreach (string t in new[] { "levelCompletedText", "earnedLevelSuccessCoins", "bonusCoinsText", "bonusDiamondsText" })
				text (t, completed);
			button ("levelSuccesNoAdsButton", completed);
			ui ("congratsWindow", hud, false);
			string[] kinds = { "shark", "time", "life" };
			string[] fillers = { "sharkContinuePanelTimeFiller", "timeContinuePanelTimerFiller", "lifeContinuePanelTimerFiller" };
			string[] coinTexts = { "sharkContinueCoisText", "timeContinueCoinText", "lifeContinueCoinText" };
			// Each continue panel gets its own ContinuePanel, totalDiamondsText, filler and coin
			// text. Because wire looks in a panel's children first, each panel's totalDiamondsText
			// goes to that panel's own script.
			for (int i = 0; i < 3; i++) {
				GameObject panel = ui (kinds [i] + "ContinuePanel", hud, false, typeof(ContinuePanel));
				text ("totalDiamondsText", panel);
				filler (fillers [i], panel);
				text (coinTexts [i], panel);
			}
			ui ("coinsError", hud, false);
			ui ("diamondsError", hud, false);
			// Six help screens, helpScreen1 to helpScreen6, all start hidden.
			for (int i = 1; i <= 6; i++)
				ui ("helpScreen" + i, hud, false);
		}

		static void buildTargetPopUp ()
		{
			// The target popup is a root UI object with a Target script and three hidden slots tp1
			// to tp3, each with its text.
			GameObject popUp = ui ("targetPopUp", null, true, typeof(Target));
			text ("targetPopUpLevelText", popUp);
			for (int i = 1; i <= 3; i++)
				text ("tpTxt" + i, ui ("tp" + i, popUp, false, typeof(Image)));
		}

		/// <summary>The boat with its wake, upgrades, cameras, weapon rig, heroes and attack camera.</summary>
		static GameObject buildBoat ()
		{
			GameObject boat = obj ("boat", null, true, typeof(BoatManager), typeof(BoatCollision));
			boat.tag = "Boat";
			// BoatManager starts disabled until PlayerController.boatButtonClicked switches it on.
			boat.GetComponent<BoatManager> ().enabled = false;
			// Three wake particle systems sit under boatWaterParticles.
			particles ("wake", obj ("boatWaterParticles", boat), 3);
			for (int i = 1; i <= 3; i++)
				obj ("boatUpdate" + i, boat, false);
			obj ("playerTarget", boat);
			obj ("boatCamera", boat, true, typeof(Camera));

			GameObject rig = obj ("fpsRig", boat, true, typeof(CharacterMotor));
			rig.AddComponent<BoatInputController> ();
			BoatInputControllerMobile input = rig.AddComponent<BoatInputControllerMobile> ();
			// TouchScreenVal values are plain objects that wire does not create, so each touch
			// input gets one here.
			input.touchAim = new TouchScreenVal ();
			input.touchShoot = new TouchScreenVal ();
			input.touchZoom = new TouchScreenVal ();
			input.touchJump = new TouchScreenVal ();
			input.touchPlus = new TouchScreenVal ();
			input.touchMinus = new TouchScreenVal ();
			BoatController controller = rig.AddComponent<BoatController> ();
			// GunView does not match fpsCamera's name, so the camera is set by hand; it starts
			// inactive for the boat view.
			controller.GunView = obj ("fpsCamera", rig, false, typeof(Camera)).GetComponent<Camera> ();
			obj ("gunHanddle", rig, true, typeof(GunHanddle));
			obj ("gun", rig);

			// actionHero shown and dummyHero hidden is the same state PlayerController.resetGame
			// restores.
			GameObject hero = obj ("actionHero", boat, true, typeof(Animator), typeof(AnimationScript));
			obj ("heroStick", hero);
			obj ("dummyHero", boat, false, typeof(Animator));
			GameObject attack = obj ("attackCamera", boat, true, typeof(Camera), typeof(Animator));
			// The attack camera's Camera starts disabled, as resetGame also leaves it.
			attack.GetComponent<Camera> ().enabled = false;
			AttackCamera attackCamera = attack.AddComponent<AttackCamera> ();
			// attackSharkAnimator is filled by hand, since no object is named after the field.
			attackCamera.attackSharkAnimator = obj ("attackShark", attack, true, typeof(Animator)).GetComponent<Animator> ();
			obj ("sharkEatingHero", attack, false);
			obj ("eatBlood", attack, false);
			attackCamera.waterParticles = particles ("attackSplash", attack, 3);
			return boat;
		}

		/// <summary>Blue and white sharks ahead on the boat's course swimming away from it; black ones further on, facing it.</summary>
		static void buildSharks (SharkSpawner spawner)
		{
			// One splash prefab is shared by every blue and white shark.
			GameObject prefab = obj ("waterSplashPrefab");
			obj ("splash", prefab, true, typeof(ParticleSystem));
			// Rows are (x, z) pairs: blue row 2 puts blueShark3 at x -60, z 150, ahead of the
			// boat.
			float[,] blue = { { 0, 120 }, { 0, 220 }, { -60, 150 }, { 80, 260 }, { -120, 320 }, { 150, 90 } };
			float[,] white = { { 0, 170 }, { 40, 400 }, { -40, 400 } };
			float[,] black = { { 0, 700 }, { 300, 900 }, { -300, 900 } };
			spawner.blueSharks = new GameObject[6];
			for (int i = 0; i < 6; i++)
				spawner.blueSharks [i] = swimmer ("blueShark" + (i + 1), "Shark", blue [i, 0], blue [i, 1], prefab);
			spawner.whiteSharks = new GameObject[3];
			spawner.blackSharks = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				spawner.whiteSharks [i] = swimmer ("whiteShark" + (i + 1), "WhiteShark", white [i, 0], white [i, 1], prefab);
				// Black sharks are turned 180 degrees to face back down the course. At z 700 to
				// 900 they are the furthest out, and like all sharks here they start inactive.
				GameObject shark = at (obj ("blackShark" + (i + 1), null, false, typeof(Animator)), black [i, 0], 0, black [i, 1], 180);
				shark.tag = "AttackShark";
				AttackSharkMoving attack = shark.AddComponent<AttackSharkMoving> ();
				obj ("help", shark);
				obj ("sharkBlood", shark, true, typeof(ParticleSystem));
				obj ("eatingBlood", shark, false);
				obj ("eatHero", shark, false);
				obj ("bodyWater", shark, true, typeof(ParticleSystem));
				obj ("wingWater", shark, true, typeof(ParticleSystem));
				// Jump and land splashes are arrays, which wire does not fill, so each gets three
				// particle systems here.
				attack.jumpWaterSplash = particles ("jumpWaterSplash", shark, 3);
				attack.landWaterSplash = particles ("landWaterSplash", shark, 3);
				spawner.blackSharks [i] = shark;
			}
		}

		static GameObject swimmer (string name, string tag, float x, float z, GameObject prefab)
		{
			// Swimmers keep the default heading of +z, the same direction as the boat.
			GameObject shark = at (obj (name, null, false, typeof(Animator)), x, 0, z);
			shark.tag = tag;
			StartSharkMoving moving = shark.AddComponent<StartSharkMoving> ();
			// Each swimmer's speed range is 2 to 3.
			moving.minMoveSpeed = 2;
			moving.maxMoveSpeed = 3;
			moving.waterSplashPrefab = prefab;
			// Seven deadSplash particle systems go to each swimmer.
			moving.waterSplashes = particles ("deadSplash", shark, 7);
			obj ("helpObject", shark);
			obj ("sharkBlood", shark, true, typeof(ParticleSystem));
			return shark;
		}

		static WeatherManager buildWeather ()
		{
			GameObject weather = obj ("WeatherManager");
			WeatherManager manager = weather.AddComponent<WeatherManager> ();
			obj ("sun", weather, true, typeof(Light));
			obj ("rain", weather, false);
			obj ("snow", weather, false);
			obj ("lightning", weather, false);
			// Each water renderer gets a material using the shader named Water.
			manager.waterBase = renderer ("waterBase", weather);
			manager.water = new[] { renderer ("water1", weather), renderer ("water2", weather) };
			obj ("boatSkyBoxCamerera", weather, true, typeof(Skybox));
			obj ("weatherSoundSource", weather, true, typeof(AudioSource));
			obj ("weatherBackground", weather, true, typeof(AudioSource));
			// Each look gets its own made-up colour, so that which one was applied can be seen.
			int n = 0;
			// n counts the Color fields in the order GetFields lists them: n = 1 gives (0.5, 0.25,
			// 0.17), n = 2 gives (1, 0.5, 0.33), n = 3 gives (0, 0.75, 0.5).
			foreach (FieldInfo f in typeof(WeatherManager).GetFields ())
				if (f.FieldType == typeof(Color)) {
					n++;
					f.SetValue (manager, new Color (n % 3 / 2f, n % 5 / 4f, n % 7 / 6f, 1f));
				}
			// The exposure values are plain floats, set by hand.
			manager.earlyMorningExposure = 1.1f;
			manager.morningExposure = 1.3f;
			manager.morningRainExposure = 0.8f;
			manager.eveningExpoure = 0.9f;
			manager.nightExposure = 0.4f;
			return manager;
		}

		static void buildAmbience ()
		{
			// The bird starts 40 up and 100 ahead.
			at (obj ("bird", null, true, typeof(BirdMoving)), 0, 40, 100);
			// The fish starts 5 below the surface with maxDist 5.
			at (obj ("fish", null, true, typeof(FishMovements)), 10, -5, 50).GetComponent<FishMovements> ().maxDist = 5;
			obj ("pendulum", null, true, typeof(IxnoTix.MovePendulum));
			GameObject ragdoll = obj ("ragdoll", null, true, typeof(Rigidbody), typeof(RagdollForce));
			// The ragdoll starts with velocity (0, 3, 5): up and forward along +z.
			ragdoll.GetComponent<RagdollForce> ().startingVelocity = new Vector3 (0, 3, 5);
			obj ("ragdollArm", ragdoll, true, typeof(Rigidbody));
			obj ("ragdollLeg", ragdoll, true, typeof(Rigidbody));
			// ColorPick gets a texture the size of the screen.
			obj ("colorPick", null, true, typeof(ColorPick)).GetComponent<ColorPick> ().mytex = new Texture2D (Screen.width, Screen.height);
			obj ("simpleController", null, true, typeof(SimpleController));
			obj ("blood", null, true, typeof(BloodManage));
		}
	}
}
