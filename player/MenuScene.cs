/*
 * Builds scene 0: database scripts, cameras and audio, then a canvas with the main menu, the area
 * and level choosers, the shared upgrade shop, the coin and diamond shops, and the hidden error,
 * exit and fade panels. The story cutscene follows, and wire() runs last to fill every remaining
 * reference by name. Only area 1 is playable at first. Areas 2 and 3 get non-interactable buttons,
 * each with a blank-screen child that UIDatabase receives. Prices and audio lists are plain values
 * set by hand.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	/// <summary>Scene 0: database, main menu, area and level choice, shops, social links and the story cutscene.</summary>
	public static class MenuScene
	{
		public static void build ()
		{
			GameObject database = obj ("Database", null, true, typeof(ConnectDBTest));
			UIDatabase uiDatabase = database.AddComponent<UIDatabase> ();
			// The main camera starts off and the scene-select camera on.
			obj ("mainCamera", null, false, typeof(Camera));
			obj ("sceneSelectCamera", null, true, typeof(Camera));
			// Canvas and shark audio both go into mainUI.gameAudioSources below.
			AudioSource canvasAudio = obj ("canvasAudioSource", null, true, typeof(AudioSource)).GetComponent<AudioSource> ();
			AudioSource sharkAudio = obj ("sharkSource", null, true, typeof(AudioSource)).GetComponent<AudioSource> ();
			obj ("bgSource", null, true, typeof(AudioSource));

			GameObject canvas = ui ("Canvas", null);
			MainUI mainUI = canvas.AddComponent<MainUI> ();
			GameObject background = ui ("background", canvas);
			text ("totalCoinsText", background);
			text ("totalDiamondsText", background);
			GameObject settings = ui ("settings", background, true, typeof(Animator));
			// MainUI keeps the Image components of the sound and music buttons.
			mainUI.soundButtonImage = button ("soundButton", settings).GetComponent<Image> ();
			mainUI.musicButtonImage = button ("musicButton", settings).GetComponent<Image> ();
			button ("moreGamesButton", background);
			// obj rather than ui, so socialLinks has no RectTransform.
			obj ("socialLinks", background, true, typeof(FacebookAndTwitter));

			GameObject scenes = ui ("sceneSelectPanel", background, false);
			button ("scene1Button", scenes);
			for (int area = 2; area <= 3; area++) {
				GameObject areaButton = button ("scene" + area + "Button", scenes);
				// Areas 2 and 3 cannot be tapped; their blankScreen children are looked up by name
				// further down.
				areaButton.GetComponent<Button> ().interactable = false;
				ui ("scene" + area + "BlankScreen", areaButton);
			}
			button ("unlockAllWeaponsButton", scenes);

			GameObject levelWindow = ui ("levelWindow", background, false);
			UILevel uiLevel = levelWindow.AddComponent<UILevel> ();
			uiLevel.levels = levelButtons (levelWindow);
			button ("nextButton", levelWindow);
			button ("prevButton", levelWindow);
			ui ("levelScrollbar", levelWindow, true, typeof(Scrollbar));
			button ("unlockAllLevelsButton", levelWindow);

			// Here the shop sits directly under the canvas, and its panel stays hidden as shop()
			// leaves it.
			Store store = shop<Store> (canvas);
			GameObject coinShop = ui ("coinShop", canvas, false);
			// storeOBj does not match an object name, so the coin shop's Store is set by hand.
			coinShop.AddComponent<CoinsAndDiamondsPurchase> ().storeOBj = store;
			text ("coinShopCoinText", coinShop);
			text ("coinShopDiamondText", coinShop);
			GameObject diamondShop = ui ("diamondShop", canvas, false);
			text ("diamondShopCoinText", diamondShop);
			text ("diamondShopDiamondText", diamondShop);
			text ("BonusCoinsText", ui ("BonusReturnPanel", canvas, false));
			ui ("coinsError", canvas, false);
			ui ("diamondsError", canvas, false);
			ui ("exitPanel", canvas, false);
			ui ("fadeOutImage", canvas, false);

			uiDatabase.shop = store;
			uiDatabase.blankScreen2 = Engine.find ("scene2BlankScreen");
			uiDatabase.blankScreen3 = Engine.find ("scene3BlankScreen");
			mainUI.uiLevelScript = uiLevel;
			mainUI.gameAudioSources = new[] { canvasAudio, sharkAudio };
			mainUI.settingAnimator = settings.GetComponent<Animator> ();
			// Unlock prices are plain ints, which wire never fills.
			mainUI.unlockScene2Coins = 1000;
			mainUI.unlockScene2Diamonds = 10;
			mainUI.unlockScene3Coins = 2000;
			mainUI.unlockScene3Diamonds = 20;
			mainUI.unlockAllWeaponsDiamonds = 30;
			mainUI.unlockAllLevelsDiamonds = 50;

			// The story is built before wire so its scripts' empty fields are filled too.
			buildStory (canvas);
			wire ();
		}

		/// <summary>The opening cutscene: beach and boat shots, the story boat, two attacking black sharks, chasers and the running hero.</summary>
		static void buildStory (GameObject canvas)
		{
			GameObject root = obj ("story");
			Story story = obj ("Story", root).AddComponent<Story> ();
			GameObject fadeCanvas = ui ("fadeCanvas", root, true, typeof(Animator));
			button ("skipButton", fadeCanvas);
			story.fadeInOutAnimator = fadeCanvas.GetComponent<Animator> ();
			// Seven story cameras, storyCamera0 to storyCamera6, are made; only storyCamera0
			// starts active.
			for (int i = 0; i <= 6; i++)
				obj ("storyCamera" + i, root, i == 0, typeof(Camera), typeof(Animator));
			foreach (string actor in new[] { "boatDriver", "parkingboat0", "enterHero1", "EnterHero2", "EnterHero3" })
				obj (actor, root);
			foreach (string actor in new[] { "DriverFear1", "DriverFear2", "parkingBoat1" })
				obj (actor, root, false);

			GameObject boat = obj ("boat", root, true, typeof(Animator));
			StoryBoat storyBoat = boat.AddComponent<StoryBoat> ();
			// StoryBoat starts disabled.
			storyBoat.enabled = false;
			story.myStoryBoat = storyBoat;
			// storyCamera4 already exists from the loop above, so the lookup finds it.
			storyBoat.storyCamera = Engine.find ("storyCamera4").GetComponent<Animator> ();
			storyBoat.boatAnimator = boat.GetComponent<Animator> ();
			obj ("boatAudioSource", boat, true, typeof(AudioSource));
			// The chasers are children of the story boat, 40 and 50 units behind it, and start
			// hidden.
			at (obj ("followShark1", boat, false, typeof(FollowSharkMoving)), -15, 0, -40);
			at (obj ("followShark2", boat, false, typeof(FollowSharkMoving)), 15, 0, -50);

			// The running hero starts hidden 30 units behind the origin, with three hidden
			// weapons.
			GameObject runningHero = at (obj ("runningHero", root, false, typeof(HeroRunning)), 0, 0, -30);
			storyBoat.heroRunning = runningHero;
			foreach (string weapon in new[] { "HeroStick", "HeroBow", "HeroGun" })
				obj (weapon, runningHero, false);
			obj ("playerRunningAus", runningHero, true, typeof(AudioSource));

			// Ahead of where the boat is when shot 4 sets the sharks loose, facing it.
			string[] sharkNames = { "blackShark", "blackShark2" };
			for (int i = 0; i < 2; i++) {
				// i = 0 puts blackShark at (0, 0, 865); i = 1 puts blackShark2 at (20, 0, 880),
				// both turned 180 degrees.
				GameObject shark = at (obj (sharkNames [i], root, false, typeof(Animator)), 20 * i, 0, 865 + 15 * i, 180);
				StoryBlackShark blackShark = shark.AddComponent<StoryBlackShark> ();
				blackShark.target = boat;
				blackShark.storyBoat = storyBoat;
				obj ("eatingBlood", shark, false);
				obj ("eatHero", shark, false);
				obj ("blackSharkPlayer", shark);
				obj ("blackSharkDummyHero", shark, true, typeof(Animator));
				blackShark.jumpWaterSplash = particles ("jumpWaterSplash", shark, 3);
				blackShark.landWaterSplash = particles ("landWaterSplash", shark, 3);
				obj ("bodyWater", shark, true, typeof(ParticleSystem));
				obj ("wingWater", shark, true, typeof(ParticleSystem));
				obj ("ScreamAus", shark, true, typeof(AudioSource));
			}
		}
	}
}
