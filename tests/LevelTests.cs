/*
 * Drives whole levels through the Game harness and checks what the player would see and what is
 * stored: level setup from the database and upgrades, the tutorial, aiming and shooting, lives and
 * continues, the shark attack, time-out, pause, the in-game shop and the world's own motion. Each
 * test builds its own Game over a fresh temporary directory and disposes it at the end. The
 * assembly turns off test parallelization, so the classes run one after another over the shared
 * static Engine, Time, Input and PlayerPrefs. Commands run strictly in order and each "wait" lets
 * game time pass, so many asserts depend on the length of the waits before them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Xunit;

public class LevelSetupTests
{
	[Fact]
	public void L1_LevelIsSetUpFromTheDatabaseAndTheUpgrades ()
	{
		// Only the cutscene flag is set here, so the run starts at the menu; the 300 coins and 2
		// diamonds are bought first so that the loop below can afford its three purchases.
		using (Game game = new Game ("Story", "1")) {
			game.run ("wait 0.1", "CoinsAndDiamondsPurchase.coinsButtonClicked 300", "CoinsAndDiamondsPurchase.diamondsButtonClicked 2", "MainUI.enablePanels storePanel", "MainUI.fadeOutAnimationCompleted");
			// Each upgrade is bought in three steps and in this order: choose the panel by title,
			// pick the item by its id button, then press the buy button.
			foreach (string item in new[] { "Gun", "Time", "Boat" })
				game.run ("Store.setShowPanelTitle " + item, "Store.ItemButtonClicked " + item + "Id", "Store.buyButtonClicked BuyButtonId");
			// playLevel enters level 2 of area 1 and waits out the three-second scene load; the
			// extra 0.1 s runs the new scene's first frames before anything is read.
			game.playLevel (2);
			game.run ("wait 0.1");
			Assert.Equal ("2", game.get<string> ("Target.targetPopUpLevelText.text"));
			// tpTxt1 to tpTxt3 must read 2, 1 and 1 for level 2, and tp3 with td3 must be shown.
			Assert.Equal (new[] { "2", "1", "1" }, new[] { "tpTxt1", "tpTxt2", "tpTxt3" }.Select (t => game.obj (t).GetComponent<Text> ().text));
			Assert.True (game.active ("tp3") && game.active ("td3"));
			// Only the sharks that level 2 uses are active: blueShark1, blueShark3 and blackShark1
			// are on, blueShark4 is off.
			Assert.Equal (new[] { true, true, true, false }, new[] { "blueShark1", "blueShark3", "blackShark1", "blueShark4" }.Select (game.active));
			Assert.True (game.active ("whiteShark1") && !game.active ("whiteShark2"));
			// The lives, the level time and a boat speed of 30 come from the level data together
			// with the three upgrades just bought.
			Assert.Equal (4, game.get<int> ("GameUI.totalLifes"));
			Assert.Equal (11700f + 1800f, game.get<float> ("GameManager.levelTime"));
			Assert.Equal (30f, game.get<float> ("BoatManager.speed"));
			// One Boat purchase shows the first boat upgrade and not the second.
			Assert.True (game.active ("boatUpdate1") && !game.active ("boatUpdate2"));
			WeatherManager weather = game.obj ("WeatherManager").GetComponent<WeatherManager> ();
			// Level 2 has early-morning weather: that skybox and its exposure, fog on at density
			// 0.002, the matching water colour on water[1]'s material, and neither rain nor snow.
			Assert.Same (weather.earlyMorningSkyBox, RenderSettings.skybox);
			Assert.Equal (weather.earlyMorningExposure, RenderSettings.skybox.GetFloat ("_Exposure"));
			Assert.Equal (0.002f, RenderSettings.fogDensity);
			Assert.True (RenderSettings.fog);
			Assert.Equal (weather.earlyMorningWaterColor, weather.water [1].material.GetColor ("_BaseColor"));
			Assert.False (game.active ("rain") || game.active ("snow"));
		}
	}

	[Fact]
	public void L1_RainBringsThunderAndTheDarkLevelsSnow ()
	{
		// Game.level(4) starts with rain and its background clip; after 40 s the weather source
		// plays thunder and the sun's intensity reads 2.
		using (Game game = Game.level (4)) {
			Assert.True (game.active ("rain"));
			Assert.Equal ("rainBg", game.get<AudioClip> ("WeatherManager.weatherBackground.clip").name);
			game.run ("wait 40");
			Assert.Equal ("thunderSound", game.get<AudioClip> ("WeatherManager.weatherSoundSource.clip").name);
			Assert.Equal (2f, game.get<float> ("WeatherManager.sun.intensity"));
		}
		// A second Game opens only after the first is disposed, because both share the static
		// engine state; level 15 of area 1 plays in scene Level3 with snow and no rain.
		using (Game game = Game.level (15)) {
			Assert.Equal ("Level3", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
			Assert.True (game.active ("snow"));
			Assert.False (game.active ("rain"));
		}
	}
}

public class LevelStartTests
{
	[Fact]
	public void L2_FirstStartRunsTheTutorialOnce ()
	{
		// Game.level writes Story 1 and Help 1 first and the extra prefs after them, and Game
		// applies them with SetInt in order, so "Help", "0" overrides the earlier 1 and the
		// tutorial has not been seen.
		using (Game game = Game.level (1, "Help", "0")) {
			game.run ("Target.gameStart");
			Assert.False (game.active ("targetPopUp"));
			// Just after gameStart the boat runs and Help is already saved as 1, which is why a
			// restart later skips the tutorial.
			Assert.True (game.get<bool> ("BoatManager.enabled"));
			Assert.Equal (4, game.get<int> ("GameUI.totalLifes"));
			Assert.Equal (1, PlayerPrefs.GetInt ("Help"));
			// After 1.5 s the first help screen appears, the boat stops and the level timer has
			// not started (fill 0).
			game.run ("wait 1.5");
			Assert.True (game.active ("helpScreen1"));
			Assert.False (game.get<bool> ("BoatManager.enabled"));
			Assert.Equal (0f, game.get<float> ("GameManager.timer.fillAmount"));
			// Each help-screen click unlocks the next control in turn: sniper, then zoom, then
			// fire (with zoom locked again), then the boat icon.
			game.run ("GameManager.helpScreen1Clicked");
			Assert.True (game.obj ("sniperButton").GetComponent<Button> ().interactable);
			game.run ("GameManager.helpScreen2Clicked", "GameManager.helpScreen3Clicked");
			Assert.True (game.obj ("zoomButton").GetComponent<Button> ().interactable);
			game.run ("GameManager.helpScreen4Clicked");
			Assert.True (game.obj ("fireButton").GetComponent<Button> ().interactable);
			Assert.False (game.obj ("zoomButton").GetComponent<Button> ().interactable);
			game.run ("GameManager.helpScreen5Clicked");
			Assert.True (game.obj ("boatIconButton").GetComponent<Button> ().interactable);
			// After the sixth screen and 1 s the pause button works and the timer has begun to
			// fill.
			game.run ("GameManager.helpScreen6Clicked", "wait 1");
			Assert.True (game.active ("helpScreen6"));
			Assert.True (game.obj ("pauseButton").GetComponent<Button> ().interactable);
			Assert.True (game.get<float> ("GameManager.timer.fillAmount") > 0f);
			// With Help now 1, the restarted level shows no help screen, starts with 3 lives
			// instead of 4, and the boat runs at once.
			game.run ("GameManager.restartButtonClicked", "wait 0.1", "Target.gameStart", "wait 1.5");
			Assert.False (game.active ("helpScreen1"));
			Assert.Equal (3, game.get<int> ("GameUI.totalLifes"));
			Assert.True (game.get<bool> ("BoatManager.enabled"));
		}
	}

	[Fact]
	public void L3_SniperViewStopsTheBoatAndDragAimsTheRig ()
	{
		using (Game game = Game.level (1)) {
			// makeSniperReady is called directly, as the animator event would be; it swaps to the
			// scope camera and its buttons and stops the boat.
			game.run ("Target.gameStart", "wait 0.5", "AnimationScript.makeSniperReady");
			Assert.True (game.active ("fpsCamera") && !game.active ("boatCamera"));
			Assert.True (game.active ("fireButton") && game.active ("boatIconButton") && !game.active ("sniperButton"));
			Assert.False (game.get<bool> ("BoatManager.enabled"));
			// Game.aimAt treats one drag unit as 0.75°, so 20 + 20 units come to about 30° of yaw,
			// inside the accepted 5°–40° band.
			game.run ("drag 20 0", "drag 20 0");
			float yaw = game.obj ("fpsRig").transform.eulerAngles.y;
			Assert.InRange (yaw, 5f, 40f);
			// The boat button undoes the sniper view: boat camera and sniper button back, fire
			// button hidden, boat moving again.
			game.run ("PlayerController.boatButtonClicked");
			Assert.True (game.active ("boatCamera") && game.active ("sniperButton") && !game.active ("fireButton"));
			Assert.True (game.get<bool> ("BoatManager.enabled"));
		}
	}
}

public class LevelShootTests
{
	[Fact]
	public void L4_LastHitCompletesTheLevelAndUnlocksTheNext ()
	{
		using (Game game = Game.level (1)) {
			// freezeButtons then Shoot is what the fire button does; while the shot resolves, the
			// fire button is disabled and stopTime is set.
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "GameManager.freezeButtons", "GunHanddle.Shoot");
			Assert.False (game.obj ("fireButton").GetComponent<Button> ().enabled);
			Assert.True (game.get<bool> ("GameManager.stopTime"));
			// After 1.1 s the hit has landed: blueShark1 is dead, its counter reads 1, 5 coins are
			// earned and a praise text is shown.
			game.run ("wait 1.1");
			Assert.True (game.obj ("blueShark1").GetComponent<StartSharkMoving> ().sharkDead);
			Assert.Equal ("1", game.get<string> ("GameUI.blueShrakText.text"));
			Assert.Equal (5, game.get<int> ("GameUI.earnedCoins"));
			Assert.Contains (game.obj ("shootText").GetComponent<Text> ().text, new[] { "Great Shot!", "Perfect!", "Bull's Eye!" });
			Assert.True (game.obj ("fireButton").GetComponent<Button> ().enabled);
			// A hit costs no life: lives stay at 3, against 2 after a miss in the test below.
			Assert.Equal (3, game.get<int> ("GameUI.totalLifes"));
			// The second hit clears level 1, so its completion popup opens.
			game.run ("GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1");
			Assert.True (game.active ("levelCompletedPopUp"));
			Assert.Equal ("Level 1 Completed", game.get<string> ("GameUI.levelCompletedText.text"));
			// Clearing level 1 stores 2 as the unlocked level for scene 1.
			Assert.Equal (2, game.scalar ("SELECT Level FROM MainTable WHERE Scene=1"));
			// 200 is a fresh install's coin total (500 bought in L9 gives 700), 10 is two hits at
			// 5 coins each, and 50 is the first-clear bonus shown below.
			Assert.Equal (200 + 10 + 50, game.scalar ("SELECT TotalCoins FROM Store"));
			// A fresh install shows 3 diamonds (see L9), so clearing the level adds one.
			Assert.Equal (4, game.scalar ("SELECT TotalDiamonds FROM Store"));
			Assert.Equal ("50", game.get<string> ("GameUI.bonusCoinsText.text"));
			// The congratulations window is kept for level 20, as the replay test shows.
			Assert.False (game.active ("congratsWindow"));
			// After 5.5 s the dead shark has sunk straight down: the same z, a lower y.
			Vector3 dead = game.obj ("blueShark1").transform.position;
			game.run ("wait 5.5");
			Assert.Equal (dead.z, game.obj ("blueShark1").transform.position.z);
			Assert.True (game.obj ("blueShark1").transform.position.y < dead.y);
		}
	}

	[Fact]
	public void L4_SpearAndBowShotsGoThroughTheHeroEvents ()
	{
		using (Game game = Game.level (1)) {
			// The spear's animation events are called directly; while the spear flies, the hero's
			// stick is hidden and fire cannot be pressed.
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "AnimationScript.throwSward");
			Assert.False (game.active ("heroStick"));
			Assert.False (game.obj ("fireButton").GetComponent<Button> ().interactable);
			Assert.Equal ("swardThrowClip", game.get<AudioClip> ("SoundManager.effectsAudioSource.clip").name);
			// throwFalse, 1.1 s and resetSpear complete the throw; each spear or arrow hit raises
			// totalGain by one, to 1 and then 2.
			game.run ("AnimationScript.throwFalse", "wait 1.1", "AnimationScript.resetSpear", "wait 0.1");
			Assert.True (game.active ("heroStick"));
			Assert.True (game.obj ("fireButton").GetComponent<Button> ().interactable);
			Assert.Equal (1, game.get<int> ("GameUI.totalGain"));
			game.run ("AnimationScript.shootArrow");
			Assert.False (game.active ("heroStick"));
			game.run ("wait 1.1", "AnimationScript.resetBowAndArrow", "wait 0.1");
			Assert.True (game.active ("heroStick"));
			Assert.Equal (2, game.get<int> ("GameUI.totalGain"));
		}
	}

	[Fact]
	public void L4_AMissCostsALifeAndShowsAFailText ()
	{
		using (Game game = Game.level (1)) {
			// The rig is dragged 40 units, about 30° at 0.75° a unit, away from the target before
			// firing, so the shot misses; 1.05 s later the fail text is showing.
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "wait 0.1", "drag 40 0", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.05");
			// The miss takes lives from 3 to 2, and the life counter text follows.
			Assert.Equal (2, game.get<int> ("GameUI.totalLifes"));
			Assert.Equal ("2", game.get<string> ("GameUI.lifeDisplayText.text"));
			Assert.True (game.active ("shootText"));
			Assert.Contains (game.obj ("shootText").GetComponent<Text> ().text, new[] { "Missed!", "Try Again!" });
			// The fail text is gone by 0.3 s later, and a miss adds nothing to totalGain.
			game.run ("wait 0.3");
			Assert.False (game.active ("shootText"));
			Assert.Equal (0, game.get<int> ("GameUI.totalGain"));
		}
	}

	[Fact]
	public void L4_AReplayedLevelGetsNoBonusAndLevel20Congratulates ()
	{
		using (Game game = new Game ("Story", "1", "Help", "1")) {
			// After UIDatabase.levelsUnlock 1 the stored level for scene 1 already reads 20, so
			// clearing level 1 is a replay.
			game.run ("wait 0.1", "UIDatabase.levelsUnlock 1");
			game.playLevel (1);
			game.run ("wait 0.1", "Target.gameStart", "AnimationScript.makeSniperReady", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1");
			Assert.True (game.active ("levelCompletedPopUp"));
			// A replay pays no bonus: 210 is the starting 200 plus two hits at 5.
			Assert.Equal ("0", game.get<string> ("GameUI.bonusCoinsText.text"));
			Assert.Equal (210, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (20, game.scalar ("SELECT Level FROM MainTable WHERE Scene=1"));
			// showLevelCompleted is called directly on level 20, the level that opens the
			// congratulations window.
			game.run ("GameUI.homeButtonClick", "wait 0.1");
			game.playLevel (20);
			game.run ("wait 0.1", "GameUI.showLevelCompleted");
			Assert.True (game.active ("congratsWindow"));
			Assert.Equal ("Level 20 Completed", game.get<string> ("GameUI.levelCompletedText.text"));
		}
	}
}

public class LevelContinueTests
{
	/// <summary>
	/// Each miss fires once and waits 1.1 s for the result; callers first turn the rig well away
	/// from any target (drag 60, about 45°) so the shots miss.
	/// </summary>
	static void miss (Game game, int times)
	{
		for (int i = 0; i < times; i++)
			game.run ("GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1");
	}

	[Fact]
	public void L5_NoLivesOffersAContinueThenTheGameEnds ()
	{
		using (Game game = Game.level (1)) {
			// The first shot, fired before the drag, hits as in L4 and earns 5 coins; the three
			// misses after it use up all 3 lives and open the continue panel.
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1", "drag 60 0");
			miss (game, 3);
			Assert.True (game.active ("lifeContinuePanel"));
			// The continue offer shows the 3 diamonds a fresh install has.
			Assert.Equal ("3", game.get<string> ("ContinuePanel.totalDiamondsText.text"));
			float timer = game.get<float> ("GameManager.timer.fillAmount");
			game.run ("wait 1");
			// The band brackets 0.2, one fifth of the countdown after 1 s, consistent with the 5.1
			// s wait further down that runs it out.
			Assert.InRange (game.get<float> ("GameUI.lifeContinuePanelTimerFiller.fillAmount"), 0.15f, 0.25f);
			// While the continue panel is up, the level timer does not move.
			Assert.Equal (timer, game.get<float> ("GameManager.timer.fillAmount"));
			// Continuing costs one diamond (3 to 2), gives back 1 life and restarts the level
			// timer.
			game.run ("GameUI.lifeContinueGame", "wait 1");
			Assert.True (game.get<float> ("GameManager.timer.fillAmount") > timer);
			Assert.False (game.active ("lifeContinuePanel"));
			Assert.Equal (1, game.get<int> ("GameUI.totalLifes"));
			Assert.Equal (2, game.scalar ("SELECT TotalDiamonds FROM Store"));
			miss (game, 1);
			Assert.True (game.active ("lifeContinuePanel"));
			// Left alone for 5.1 s, the second offer runs out into game over: the single hit's 5
			// coins are shown and saved (200 + 5 = 205), an interstitial is logged and the no-ads
			// button and game-over clip appear.
			game.run ("wait 5.1");
			Assert.True (game.active ("gameOverPanel"));
			Assert.False (game.active ("lifeContinuePanel"));
			Assert.Equal ("5", game.get<string> ("GameUI.earnedLevlFailedCoins.text"));
			Assert.Equal (205, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Contains ("Interstitial", game.log.ToString ());
			Assert.True (game.active ("levelFailedNoAdsButton"));
			Assert.Equal ("gameOverClip", game.get<AudioClip> ("SoundManager.effectsAudioSource.clip").name);
		}
	}

	[Fact]
	public void L5_WithoutDiamondsTheCountdownWaitsForTheShop ()
	{
		// With the OWSADS pref at 1 and no opening hit, three misses use up all 3 lives at once.
		using (Game game = Game.level (1, "OWSADS", "1")) {
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "wait 0.1", "drag 60 0");
			miss (game, 3);
			// Each continue costs a diamond, so three of them take the 3 diamonds to 0, and the
			// miss after each takes the life it gave back.
			for (int i = 0; i < 3; i++) {
				game.run ("GameUI.lifeContinueGame");
				miss (game, 1);
			}
			// The fourth continue has no diamond to spend and opens the diamond shop error
			// instead.
			game.run ("GameUI.lifeContinueGame");
			Assert.True (game.active ("diamondsError"));
			float frozen = game.get<float> ("GameUI.lifeContinuePanelTimerFiller.fillAmount");
			// While that shop is open the continue countdown stays frozen, even through 6 s.
			game.run ("wait 6");
			Assert.Equal (frozen, game.get<float> ("GameUI.lifeContinuePanelTimerFiller.fillAmount"));
			// Closing the shop lets the countdown run out into game over; with OWSADS at 1 there
			// is no interstitial and no no-ads button.
			game.run ("GameUI.closeCantinueShop", "wait 5.1");
			Assert.True (game.active ("gameOverPanel"));
			Assert.False (game.active ("levelFailedNoAdsButton"));
			Assert.DoesNotContain ("Interstitial", game.log.ToString ());
		}
	}

	[Fact]
	public void L6_AttackingSharkEatsTheHeroAndAContinueResets ()
	{
		using (Game game = Game.level (2)) {
			// In level 2 the attacking shark strikes by 24 s after the start: attack camera on
			// with Attack set to 1, the other views and controls hidden, the boat stopped.
			game.run ("Target.gameStart", "wait 24");
			Assert.True (game.get<bool> ("AttackSharkMoving.attackCameraEnabled"));
			Assert.True (game.obj ("attackCamera").GetComponent<Camera> ().enabled);
			Assert.Equal (1, game.obj ("attackCamera").GetComponent<Animator> ().GetInteger ("Attack"));
			Assert.False (game.active ("boatCamera") || game.active ("fpsCamera") || game.active ("sniperButton"));
			Assert.False (game.get<bool> ("BoatManager.enabled"));
			Assert.False (game.active ("help"));
			game.run ("wait 1");
			Assert.True (game.get<bool> ("AttackSharkMoving.eat"));
			// The attack's animation events are called in the order the animators would fire them:
			// dummy hero, eating, blood, splash and the death clip.
			game.run ("AttackCamera.startAttacking", "AttackSharkMoving.enableDummyHero");
			Assert.True (game.active ("dummyHero") && !game.active ("actionHero"));
			game.run ("AttackSharkMoving.enableEatingHero", "AttackSharkMoving.enableEatingBlood", "AttackCamera.enableEatingHero", "AttackCamera.playParticles 2");
			Assert.True (game.active ("eatingBlood") && game.active ("sharkEatingHero"));
			Assert.True (game.obj ("attackSplash1").GetComponent<ParticleSystem> ().isPlaying);
			Assert.Equal ("playerDeadClip", game.get<AudioClip> ("SoundManager.effectsAudioSource.clip").name);
			game.run ("AttackSharkMoving.completeEating", "AttackCamera.gameover", "wait 1");
			Assert.True (game.active ("sharkContinuePanel"));
			// A shark continue puts the action hero and the boat camera back, clears playerDead,
			// restarts the boat and costs one diamond (3 to 2).
			game.run ("GameUI.sharkContinueGame");
			Assert.False (game.active ("sharkContinuePanel") || game.active ("dummyHero"));
			Assert.True (game.active ("actionHero") && game.active ("boatCamera"));
			Assert.False (game.get<bool> ("GameUI.playerDead"));
			Assert.True (game.get<bool> ("BoatManager.enabled"));
			Assert.Equal (2, game.scalar ("SELECT TotalDiamonds FROM Store"));
		}
	}

	[Fact]
	public void L6_KillingTheEatingSharkResetsTheGame ()
	{
		using (Game game = Game.level (2)) {
			// Waiting 21 s brings the attack close; Game.aimAt then turns the scope onto
			// blackShark1.
			game.run ("Target.gameStart", "wait 21", "AnimationScript.makeSniperReady", "wait 0.1");
			game.aimAt ("blackShark1");
			// Polls in 0.25 s steps, up to 40 of them (10 s), until the attack camera comes on;
			// the assert after the loop fails the test if it never does.
			for (int i = 0; i < 40 && !game.get<bool> ("AttackSharkMoving.attackCameraEnabled"); i++)
				game.run ("wait 0.25");
			Assert.True (game.get<bool> ("AttackSharkMoving.attackCameraEnabled"));
			// Shooting the attacking shark during the attack kills it and returns the hero and
			// boat camera without a death.
			game.run ("GunHanddle.Shoot", "AttackSharkMoving.enableDummyHero", "wait 1.2");
			Assert.True (game.get<bool> ("AttackSharkMoving.sharkDead"));
			Assert.False (game.active ("dummyHero"));
			Assert.True (game.active ("actionHero") && game.active ("boatCamera"));
			Assert.False (game.get<bool> ("GameUI.playerDead"));
			// After the falling event the golden shark's first child is active and the game is not
			// paused, so the sniper view can be taken again.
			game.run ("AnimationScript.dummyHeroFalling");
			Assert.True (game.obj ("goldenShark").transform.GetChild (0).gameObject.activeSelf);
			Assert.False (game.get<bool> ("GameUI.gamePaused"));
			game.run ("AnimationScript.makeSniperReady");
			Assert.True (game.active ("fpsCamera"));
		}
	}

	[Fact]
	public void L7_TimeOutOffersAContinueAtHalfTime ()
	{
		using (Game game = Game.level (1)) {
			// The time-out panel is not up 58 s after the start but is by 59 s.
			game.run ("Target.gameStart", "wait 58");
			Assert.False (game.active ("timeContinuePanel"));
			game.run ("wait 1");
			Assert.True (game.active ("timeContinuePanel"));
			Assert.False (game.get<bool> ("BoatManager.enabled"));
			// A time continue costs one diamond (3 to 2) and restarts the boat.
			game.run ("GameUI.timeContinueGame", "wait 0.1");
			// The refilled timer is checked against a narrow band, not an exact value, because
			// frames run during the 0.1 s wait after the continue.
			Assert.InRange (game.get<float> ("GameManager.timer.fillAmount"), 0.5f, 0.52f);
			Assert.True (game.get<bool> ("BoatManager.enabled"));
			Assert.False (game.get<bool> ("BoatManager.boatStop"));
			Assert.Equal (2, game.scalar ("SELECT TotalDiamonds FROM Store"));
		}
	}
}

public class LevelMenuTests
{
	[Fact]
	public void L8_PauseStopsTimeAndSoundsUntilResumed ()
	{
		using (Game game = Game.level (1)) {
			// Escape pauses: timeScale 0 and the boat sound stops.
			game.run ("Target.gameStart", "wait 0.5", "key Escape");
			Assert.True (game.active ("pausePanel"));
			Assert.Equal (0f, Time.timeScale);
			Assert.False (game.get<bool> ("SoundManager.boatAudioSource.isPlaying"));
			float fill = game.get<float> ("GameManager.timer.fillAmount");
			Vector3 boat = game.obj ("boat").transform.position;
			// With timeScale 0 the stub's deltaTime is 0, so a second of waiting moves neither the
			// timer fill nor the boat.
			game.run ("wait 1");
			Assert.Equal (fill, game.get<float> ("GameManager.timer.fillAmount"));
			Assert.Equal (boat, game.obj ("boat").transform.position);
			game.run ("key Escape");
			Assert.False (game.active ("pausePanel"));
			Assert.Equal (1f, Time.timeScale);
			Assert.True (game.get<bool> ("SoundManager.boatAudioSource.isPlaying"));
			// The pause and resume buttons do the same as Escape.
			game.run ("GameManager.pauseButtonClicked");
			Assert.Equal (0f, Time.timeScale);
			game.run ("GameManager.resumeButtonĆlicked");
			Assert.Equal (1f, Time.timeScale);
			Assert.False (game.get<bool> ("GameUI.gamePaused"));
			// The host's pause and resume commands are checked through the Story pref, which reads
			// 0 while paused and 1 again after resume.
			game.run ("pause");
			Assert.Equal (0f, Time.timeScale);
			Assert.Equal (0, PlayerPrefs.GetInt ("Story"));
			game.run ("resume");
			Assert.Equal (1, PlayerPrefs.GetInt ("Story"));
			// Restart puts timeScale back to 1 and reopens the target popup in the same scene;
			// home returns to Menu.
			game.run ("GameManager.restartButtonClicked", "wait 0.1");
			Assert.Equal (1f, Time.timeScale);
			Assert.True (game.active ("targetPopUp"));
			Assert.Equal ("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
			game.run ("GameManager.homeButtonClicked", "wait 0.1");
			Assert.Equal ("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		}
	}

	[Fact]
	public void L9_InGameShopAndPacksGoThroughTheLevelDatabase ()
	{
		using (Game game = Game.level (1)) {
			// The shop opened from pause shows a first Gun price of 100 and the starting 3
			// diamonds.
			game.run ("Target.gameStart", "GameManager.pauseButtonClicked");
			Assert.Equal ("100", game.get<string> ("GameStore.coinsShowText.text"));
			Assert.Equal ("3", game.get<string> ("GameStore.totalDiamondsDisplay.text"));
			// The Boat purchase cannot be paid for and shows the diamonds error.
			game.run ("GameStore.setShowPanelTitle Boat", "GameStore.ItemButtonClicked BoatId", "GameStore.buyButtonClicked BuyButtonId");
			Assert.True (game.active ("diamondsError"));
			// The 500-coin pack takes the starting 200 to 700, in the database and on the display.
			game.run ("GameManager.coinsButtonClicked 500", "GameManager.diamondsButtonClicked 2");
			Assert.Equal (700, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal ("700", game.get<string> ("GameStore.totalCoinsDisplay.text"));
			Assert.Equal ("5", game.get<string> ("GameUI.sharkContinueCoisText.text"));
			// The Gun costs 100 (700 to 600), stores a G1 row for Gun at update level 1, switches
			// the icon to gunIcon1 and shows the next price, 250.
			game.run ("GameStore.setShowPanelTitle Gun", "GameStore.ItemButtonClicked GunId", "GameStore.buyButtonClicked BuyButtonId");
			Assert.Equal (600, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (1, game.scalar ("SELECT count(*) FROM ShopItems WHERE Item='Gun' AND UpdateLevel=1 AND ItemId='G1'"));
			Assert.Equal ("G1", game.obj ("GunId").GetComponent<Text> ().text);
			Assert.Equal ("gunIcon1", game.obj ("gunIcon").GetComponent<Image> ().sprite.name);
			Assert.Equal ("250", game.get<string> ("GameStore.coinsShowText.text"));
			// Selecting Boat and then pressing Escape twice leaves the panel on Gun with its 250
			// price.
			game.run ("GameStore.setShowPanelTitle Boat", "GameStore.ItemButtonClicked BoatId", "key Escape", "key Escape");
			Assert.Equal ("Gun", game.get<string> ("GameStore.showPanelTitleTex.text"));
			Assert.Equal ("250", game.get<string> ("GameStore.coinsShowText.text"));
		}
	}

	[Fact]
	public void L10_AfterALevelTheListOpensTheNextLevel ()
	{
		using (Game game = Game.level (1)) {
			// Two hits clear level 1, as in L4.
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1");
			// The next button opens the level list; after GameLevel.unlockLevels 2, level 2 is
			// enabled and level 3 is not.
			game.run ("DataBaseManagement.nextButtonClicked", "GameLevel.unlockLevels 2");
			Assert.True (game.active ("levelList"));
			Assert.True (game.obj ("level2").GetComponent<Button> ().enabled);
			Assert.False (game.obj ("level3").GetComponent<Button> ().enabled);
			// Picking level 2 stores 2 as the current level, and the next level is played in the
			// same scene, Level1.
			game.run ("GameLevel.levelButtonClick 2", "wait 3.1");
			Assert.Equal (2, game.scalar ("SELECT Level FROM CurrentTable"));
			Assert.Equal (2, game.get<int> ("DataBaseManagement.currentLevel"));
			Assert.Equal ("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
			// Replay opens the target popup for level 2, the level just picked; home returns to
			// Menu.
			game.run ("GameUI.replayButtonClick", "wait 0.1");
			Assert.Equal ("2", game.get<string> ("Target.targetPopUpLevelText.text"));
			game.run ("GameLevel.homeButtonClicked", "wait 0.1");
			Assert.Equal ("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		}
	}
}

public class LevelWorldTests
{
	[Fact]
	public void L11_BoatCollisionsTreasureAndTargetPanel ()
	{
		using (Game game = Game.level (1)) {
			// The collision handler is called with rock, as the physics engine would call it;
			// while in contact the boat holds its position and its wake and sound stop.
			game.run ("Target.gameStart", "wait 0.5", "BoatCollision.OnCollisionEnter rock");
			Vector3 stopped = game.obj ("boat").transform.position;
			game.run ("wait 0.5");
			Assert.Equal (stopped, game.obj ("boat").transform.position);
			Assert.False (game.obj ("wake0").GetComponent<ParticleSystem> ().isPlaying);
			Assert.False (game.get<bool> ("SoundManager.boatAudioSource.isPlaying"));
			// Leaving the rock lets the boat move forward again (z grows) with wake and sound back
			// on.
			game.run ("BoatCollision.OnCollisionExit rock", "wait 0.5");
			Assert.True (game.obj ("boat").transform.position.z > stopped.z);
			Assert.True (game.obj ("wake2").GetComponent<ParticleSystem> ().isPlaying);
			Assert.True (game.get<bool> ("SoundManager.boatAudioSource.isPlaying"));
			game.run ("TreasureBox.OnCollisionEnter boat", "wait 0.1");
			// The treasure box gives 10 coins and costs no life.
			Assert.Equal (10, game.get<int> ("GameUI.earnedCoins"));
			Assert.Equal (3, game.get<int> ("GameUI.totalLifes"));
			// Assert.Null checks for a plain null reference, so the box must be gone from lookup,
			// not merely flagged destroyed.
			Assert.Null (game.obj ("treasureBox"));
			// Hiding the score coins and blood, then pressing the target slide button, shows the
			// target display.
			game.run ("ScoreCoins.hideCoins", "BloodManage.hideBlood", "GameUI.targetSlideButtonClick");
			Assert.Equal ("10", game.get<string> ("GameUI.earndCoinsText.text"));
			Assert.False (game.active ("scoreCoinsObject") || game.active ("blood"));
			Assert.True (game.get<Animator> ("GameUI.targetDisplayAnimator").GetBool ("Show"));
			// About 2 s later the display hides again and the slide button's z rotation is back to
			// 0, compared to 3 decimal places.
			game.run ("wait 2.1");
			Assert.False (game.get<Animator> ("GameUI.targetDisplayAnimator").GetBool ("Show"));
			Assert.Equal (0f, game.obj ("targetSlideButton").transform.eulerAngles.z, 3);
		}
	}

	[Fact]
	public void L11_TheWorldMovesByItself ()
	{
		using (Game game = Game.level (1)) {
			string[] movers = { "blueShark2", "bird", "fish" };
			Vector3[] before = System.Array.ConvertAll (movers, m => game.obj (m).transform.position);
			float swing = game.obj ("pendulum").transform.eulerAngles.z;
			// Marks pixel (3, 4) grey and puts the mouse there; Input.clear leaves mousePosition
			// alone, so the position holds across frames.
			game.obj ("colorPick").GetComponent<ColorPick> ().mytex.SetPixel (3, 4, Color.grey);
			Input.mousePosition = new Vector3 (3, 4, 0);
			// Two seconds of play, one frame with UpArrow held, and the splash and fish collision
			// handlers called directly.
			game.run ("wait 2", "key UpArrow", "StartSharkMoving.playJumpWaterSplash", "StartSharkMoving.playLandingWaterSplash", "FishMovements.OnCollisionEnter rock");
			for (int i = 0; i < movers.Length; i++)
				Assert.NotEqual (before [i], game.obj (movers [i]).transform.position);
			Assert.NotEqual (swing, game.obj ("pendulum").transform.eulerAngles.z);
			FishMovements fish = game.obj ("fish").GetComponent<FishMovements> ();
			// The fish's random shift must land within maxDist of its starting point.
			Assert.True (Vector3.Distance (fish.startingPoint, fish.rndShift) <= fish.maxDist);
			Assert.Equal (new Vector3 (0, 3, 5), game.obj ("ragdollArm").GetComponent<Rigidbody> ().velocity);
			Assert.Equal (Color.grey, game.get<Color> ("ColorPick.pixelColor"));
			// 3/60 is one 1/60 s frame of movement at 3 units a second, which is the one frame the
			// key was held; it is compared to 4 decimal places.
			Assert.Equal (3f / 60f, game.obj ("simpleController").transform.position.z, 4);
			// The jump splash plays on the first child of blueShark1's last child.
			Assert.True (game.obj ("blueShark1").transform.GetChild (game.obj ("blueShark1").transform.childCount - 1).GetChild (0).GetComponent<ParticleSystem> ().isPlaying);
		}
	}
}
