using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Xunit;

public class LevelSetupTests
{
	[Fact]
	public void L1_LevelIsSetUpFromTheDatabaseAndTheUpgrades ()
	{
		using (Game game = new Game ("Story", "1")) {
			game.run ("wait 0.1", "CoinsAndDiamondsPurchase.coinsButtonClicked 300", "CoinsAndDiamondsPurchase.diamondsButtonClicked 2", "MainUI.enablePanels storePanel", "MainUI.fadeOutAnimationCompleted");
			foreach (string item in new[] { "Gun", "Time", "Boat" })
				game.run ("Store.setShowPanelTitle " + item, "Store.ItemButtonClicked " + item + "Id", "Store.buyButtonClicked BuyButtonId");
			game.playLevel (2);
			game.run ("wait 0.1");
			Assert.Equal ("2", game.get<string> ("Target.targetPopUpLevelText.text"));
			Assert.Equal (new[] { "2", "1", "1" }, new[] { "tpTxt1", "tpTxt2", "tpTxt3" }.Select (t => game.obj (t).GetComponent<Text> ().text));
			Assert.True (game.active ("tp3") && game.active ("td3"));
			Assert.Equal (new[] { true, true, true, false }, new[] { "blueShark1", "blueShark3", "blackShark1", "blueShark4" }.Select (game.active));
			Assert.True (game.active ("whiteShark1") && !game.active ("whiteShark2"));
			Assert.Equal (4, game.get<int> ("GameUI.totalLifes"));
			Assert.Equal (11700f + 1800f, game.get<float> ("GameManager.levelTime"));
			Assert.Equal (30f, game.get<float> ("BoatManager.speed"));
			Assert.True (game.active ("boatUpdate1") && !game.active ("boatUpdate2"));
			WeatherManager weather = game.obj ("WeatherManager").GetComponent<WeatherManager> ();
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
		using (Game game = Game.level (4)) {
			Assert.True (game.active ("rain"));
			Assert.Equal ("rainBg", game.get<AudioClip> ("WeatherManager.weatherBackground.clip").name);
			game.run ("wait 40");
			Assert.Equal ("thunderSound", game.get<AudioClip> ("WeatherManager.weatherSoundSource.clip").name);
			Assert.Equal (2f, game.get<float> ("WeatherManager.sun.intensity"));
		}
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
		using (Game game = Game.level (1, "Help", "0")) {
			game.run ("Target.gameStart");
			Assert.False (game.active ("targetPopUp"));
			Assert.True (game.get<bool> ("BoatManager.enabled"));
			Assert.Equal (4, game.get<int> ("GameUI.totalLifes"));
			Assert.Equal (1, PlayerPrefs.GetInt ("Help"));
			game.run ("wait 1.5");
			Assert.True (game.active ("helpScreen1"));
			Assert.False (game.get<bool> ("BoatManager.enabled"));
			Assert.Equal (0f, game.get<float> ("GameManager.timer.fillAmount"));
			game.run ("GameManager.helpScreen1Clicked");
			Assert.True (game.obj ("sniperButton").GetComponent<Button> ().interactable);
			game.run ("GameManager.helpScreen2Clicked", "GameManager.helpScreen3Clicked");
			Assert.True (game.obj ("zoomButton").GetComponent<Button> ().interactable);
			game.run ("GameManager.helpScreen4Clicked");
			Assert.True (game.obj ("fireButton").GetComponent<Button> ().interactable);
			Assert.False (game.obj ("zoomButton").GetComponent<Button> ().interactable);
			game.run ("GameManager.helpScreen5Clicked");
			Assert.True (game.obj ("boatIconButton").GetComponent<Button> ().interactable);
			game.run ("GameManager.helpScreen6Clicked", "wait 1");
			Assert.True (game.active ("helpScreen6"));
			Assert.True (game.obj ("pauseButton").GetComponent<Button> ().interactable);
			Assert.True (game.get<float> ("GameManager.timer.fillAmount") > 0f);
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
			game.run ("Target.gameStart", "wait 0.5", "AnimationScript.makeSniperReady");
			Assert.True (game.active ("fpsCamera") && !game.active ("boatCamera"));
			Assert.True (game.active ("fireButton") && game.active ("boatIconButton") && !game.active ("sniperButton"));
			Assert.False (game.get<bool> ("BoatManager.enabled"));
			game.run ("drag 20 0", "drag 20 0");
			float yaw = game.obj ("fpsRig").transform.eulerAngles.y;
			Assert.InRange (yaw, 5f, 40f);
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
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "GameManager.freezeButtons", "GunHanddle.Shoot");
			Assert.False (game.obj ("fireButton").GetComponent<Button> ().enabled);
			Assert.True (game.get<bool> ("GameManager.stopTime"));
			game.run ("wait 1.1");
			Assert.True (game.obj ("blueShark1").GetComponent<StartSharkMoving> ().sharkDead);
			Assert.Equal ("1", game.get<string> ("GameUI.blueShrakText.text"));
			Assert.Equal (5, game.get<int> ("GameUI.earnedCoins"));
			Assert.Contains (game.obj ("shootText").GetComponent<Text> ().text, new[] { "Great Shot!", "Perfect!", "Bull's Eye!" });
			Assert.True (game.obj ("fireButton").GetComponent<Button> ().enabled);
			Assert.Equal (3, game.get<int> ("GameUI.totalLifes"));
			game.run ("GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1");
			Assert.True (game.active ("levelCompletedPopUp"));
			Assert.Equal ("Level 1 Completed", game.get<string> ("GameUI.levelCompletedText.text"));
			Assert.Equal (2, game.scalar ("SELECT Level FROM MainTable WHERE Scene=1"));
			Assert.Equal (200 + 10 + 50, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (4, game.scalar ("SELECT TotalDiamonds FROM Store"));
			Assert.Equal ("50", game.get<string> ("GameUI.bonusCoinsText.text"));
			Assert.False (game.active ("congratsWindow"));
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
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "AnimationScript.throwSward");
			Assert.False (game.active ("heroStick"));
			Assert.False (game.obj ("fireButton").GetComponent<Button> ().interactable);
			Assert.Equal ("swardThrowClip", game.get<AudioClip> ("SoundManager.effectsAudioSource.clip").name);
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
			game.run ("Target.gameStart", "AnimationScript.makeSniperReady", "wait 0.1", "drag 40 0", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.05");
			Assert.Equal (2, game.get<int> ("GameUI.totalLifes"));
			Assert.Equal ("2", game.get<string> ("GameUI.lifeDisplayText.text"));
			Assert.True (game.active ("shootText"));
			Assert.Contains (game.obj ("shootText").GetComponent<Text> ().text, new[] { "Missed!", "Try Again!" });
			game.run ("wait 0.3");
			Assert.False (game.active ("shootText"));
			Assert.Equal (0, game.get<int> ("GameUI.totalGain"));
		}
	}

	[Fact]
	public void L4_AReplayedLevelGetsNoBonusAndLevel20Congratulates ()
	{
		using (Game game = new Game ("Story", "1", "Help", "1")) {
			game.run ("wait 0.1", "UIDatabase.levelsUnlock 1");
			game.playLevel (1);
			game.run ("wait 0.1", "Target.gameStart", "AnimationScript.makeSniperReady", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1", "GameManager.freezeButtons", "GunHanddle.Shoot", "wait 1.1");
			Assert.True (game.active ("levelCompletedPopUp"));
			Assert.Equal ("0", game.get<string> ("GameUI.bonusCoinsText.text"));
			Assert.Equal (210, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (20, game.scalar ("SELECT Level FROM MainTable WHERE Scene=1"));
			game.run ("GameUI.homeButtonClick", "wait 0.1");
			game.playLevel (20);
			game.run ("wait 0.1", "GameUI.showLevelCompleted");
			Assert.True (game.active ("congratsWindow"));
			Assert.Equal ("Level 20 Completed", game.get<string> ("GameUI.levelCompletedText.text"));
		}
	}
}
