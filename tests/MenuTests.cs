/*
 * Xunit tests drive the menu scene through a Game harness. Each test builds a Game and feeds `run`
 * a sequence of command strings: waits, key presses, and `Type.method` calls with one argument. It
 * then checks PlayerPrefs, SQL scalars read from the game database, which objects are active, and
 * component state. A Game made with no arguments plays the opening cutscene. One made with Story
 * and 1 comes straight up on the menu, which `menu` and `shop` wrap with a 0.1 second wait. Every
 * Game sits in a using block, so it is disposed when its test ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void M1_CutscenePlaysThroughToTheMenu ()
	{
		using (Game game = new Game ()) {
			// After 5.1 seconds of the cutscene the four prefs read SC 1, MC 1, PLS 0 and Story 1,
			// and the skip button is hidden.
			game.run ("wait 5.1");
			Assert.Equal (new[] { 1, 1, 0, 1 }, new[] { PlayerPrefs.GetInt ("SC"), PlayerPrefs.GetInt ("MC"), PlayerPrefs.GetInt ("PLS"), PlayerPrefs.GetInt ("Story") });
			Assert.False (game.active ("skipButton"));
			// Each Story.enabelCamera call steps the cutscene on to its next camera, and the waits
			// between calls keep the timing the later checks rely on; the fourth call brings up
			// storyCamera4 with both sharks.
			game.run ("Story.enabelCamera", "wait 3", "Story.enabelCamera", "wait 4", "Story.enabelCamera", "wait 3", "Story.enabelCamera");
			Assert.True (game.active ("storyCamera4") && game.active ("blackShark") && game.active ("blackShark2"));
			game.run ("wait 4");
			// Four seconds later the boat stops, and one second after that the shark's eat flag is
			// set; the four StoryBlackShark calls then run the eating steps in order, and after 4
			// more seconds the boat moves again.
			Assert.True (game.get<bool> ("StoryBoat.stopMoving"));
			Assert.True (game.active ("DriverFear1"));
			game.run ("wait 1");
			Assert.True (game.get<bool> ("StoryBlackShark.eat"));
			game.run ("StoryBlackShark.enableDummyHero", "StoryBlackShark.enableEatingHero", "StoryBlackShark.enableEatingBlood", "StoryBlackShark.completeEating");
			game.run ("wait 4");
			Assert.False (game.get<bool> ("StoryBoat.stopMoving"));
			game.run ("wait 3", "Story.enabelCamera");
			Assert.True (game.active ("storyCamera5") && game.active ("followShark1"));
			game.run ("wait 1.6");
			// By 1.6 seconds after camera five, followShark1 has been detached from its parent and
			// its moveSpeed is below 90.
			Assert.Null (game.obj ("followShark1").transform.parent);
			Assert.True (game.obj ("followShark1").GetComponent<FollowSharkMoving> ().moveSpeed < 90f);
			game.run ("wait 2.5", "Story.enabelCamera");
			Assert.True (game.active ("storyCamera6") && game.active ("runningHero"));
			// The last camera step and disablebleCanvas end the cutscene, so the main camera is
			// on, the fade canvas is off and background music is playing.
			game.run ("wait 9.1", "Story.enabelCamera", "Story.disablebleCanvas");
			Assert.True (game.active ("mainCamera"));
			Assert.False (game.active ("fadeCanvas"));
			Assert.True (game.obj ("bgSource").GetComponent<AudioSource> ().isPlaying);
			// Quitting leaves Story at 0, where it read 1 during the cutscene.
			game.run ("quit");
			Assert.Equal (0, PlayerPrefs.GetInt ("Story"));
		}
	}
}

public class MenuChoiceTests
{
	/// <summary>
	/// Starts a Game with Story and 1 and waits 0.1 seconds, so the menu is up before any button is
	/// pressed; the caller owns the returned Game and disposes it.
	/// </summary>
	static Game menu ()
	{
		Game game = new Game ("Story", "1");
		game.run ("wait 0.1");
		return game;
	}

	[Fact]
	public void M2_SoundAndMusicButtonsMuteAndDim ()
	{
		using (Game game = menu ()) {
			// Clicking both buttons drops SC and MC to 0, dims both button images to alpha 0.35
			// and silences the canvas and background sources.
			game.run ("MainUI.SoundButtonClicked", "MainUI.MusicButtonClicked");
			Assert.Equal (new[] { 0, 0 }, new[] { PlayerPrefs.GetInt ("SC"), PlayerPrefs.GetInt ("MC") });
			Assert.Equal (0.35f, game.get<Color> ("MainUI.soundButtonImage.color").a);
			Assert.Equal (0.35f, game.get<Color> ("MainUI.musicButtonImage.color").a);
			Assert.Equal (0f, game.obj ("canvasAudioSource").GetComponent<AudioSource> ().volume);
			Assert.Equal (0f, game.obj ("bgSource").GetComponent<AudioSource> ().volume);
			// A second sound click toggles SC back to 1 and restores the shark source to full
			// volume.
			game.run ("MainUI.SoundButtonClicked");
			Assert.Equal (1, PlayerPrefs.GetInt ("SC"));
			Assert.Equal (1f, game.obj ("sharkSource").GetComponent<AudioSource> ().volume);
		}
	}

	[Fact]
	public void M3_AreaChoiceOpensItsUnlockedLevels ()
	{
		using (Game game = menu ()) {
			// Choosing area 1 and completing the fade opens the level window, and PLS records the
			// area; on a fresh save only level 1 is enabled.
			game.run ("MainUI.sceneButtonClick 1", "MainUI.enablePanels levelWindow", "MainUI.fadeOutAnimationCompleted");
			Assert.Equal (1, PlayerPrefs.GetInt ("PLS"));
			Assert.True (game.obj ("level1").GetComponent<Button> ().enabled);
			Assert.False (game.obj ("level2").GetComponent<Button> ().enabled);
			Assert.True (game.active ("unlockAllLevelsButton"));
			// Increment followed by 1.1 seconds moves the scrollbar to its end (value 1) and
			// disables next; decrement re-enables next and disables prev.
			game.run ("UILevel.increment", "wait 1.1");
			Assert.Equal (1f, game.get<float> ("UILevel.levelScrollbar.value"));
			Assert.False (game.get<bool> ("UILevel.nextButton.interactable"));
			game.run ("UILevel.decrement", "wait 1.1");
			Assert.True (game.get<bool> ("UILevel.nextButton.interactable"));
			Assert.False (game.get<bool> ("UILevel.prevButton.interactable"));
		}
	}

	[Fact]
	public void M4_LevelChoiceStoresItAndLoadsItsScene ()
	{
		using (Game game = menu ()) {
			// Level button 8 stores level 8 of scene 1 in CurrentTable and sets PLE to 2; at 2.9
			// seconds the menu (build index 0) is still active.
			game.run ("MainUI.sceneButtonClick 1", "MainUI.enablePanels levelWindow", "MainUI.fadeOutAnimationCompleted", "UILevel.levelButtonClick 8", "wait 2.9");
			Assert.Equal (8, game.scalar ("SELECT Level FROM CurrentTable"));
			Assert.Equal (1, game.scalar ("SELECT Scene FROM CurrentTable"));
			Assert.Equal (2, PlayerPrefs.GetInt ("PLE"));
			Assert.Equal (0, UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
			// By 3.1 seconds in total, Level2 has loaded and DataBaseManagement.currentLevel holds
			// 8.
			game.run ("wait 0.2");
			Assert.Equal ("Level2", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
			Assert.Equal (8, game.get<int> ("DataBaseManagement.currentLevel"));
		}
	}
}

public class MenuShopTests
{
	/// <summary>
	/// Works like menu, but also opens the store panel and completes its fade so the Store texts
	/// are filled.
	/// </summary>
	static Game shop ()
	{
		Game game = new Game ("Story", "1");
		game.run ("wait 0.1", "MainUI.enablePanels storePanel", "MainUI.fadeOutAnimationCompleted");
		return game;
	}

	[Fact]
	public void M5_BuyingAnUpgradeSpendsAndRaisesItsLevel ()
	{
		using (Game game = shop ()) {
			// A fresh save holds 200 coins; the price text shows 100 until Boat is chosen, then
			// 50, and reopening the store panel resets it to 100.
			Assert.Equal ("200", game.get<string> ("Store.totalCoinsDisplay.text"));
			Assert.Equal ("100", game.get<string> ("Store.coinsShowText.text"));
			game.run ("Store.setShowPanelTitle Boat", "Store.ItemButtonClicked BoatId", "Store.deactivateAllButtons Boat");
			Assert.Equal ("50", game.get<string> ("Store.coinsShowText.text"));
			Assert.Equal (Color.white, game.obj ("Boat").GetComponent<Button> ().colors.normalColor);
			game.run ("MainUI.disablePanels storePanel", "MainUI.fadeOutAnimationCompleted", "MainUI.enablePanels storePanel", "MainUI.fadeOutAnimationCompleted");
			Assert.Equal ("100", game.get<string> ("Store.coinsShowText.text"));
			// Buying the gun takes coins from 200 to 100, so the upgrade costs 100; it raises
			// UpdateLevel to 1, stores ItemId G1 and switches the icon to gunIcon1.
			game.run ("Store.setShowPanelTitle Gun", "Store.ItemButtonClicked GunId", "Store.buyButtonClicked BuyButtonId");
			Assert.Equal (100, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (1, game.scalar ("SELECT UpdateLevel FROM ShopItems WHERE Item='Gun'"));
			Assert.Equal (1, game.scalar ("SELECT count(*) FROM ShopItems WHERE ItemId='G1'"));
			Assert.Equal ("gunIcon1", game.obj ("gunIcon").GetComponent<Image> ().sprite.name);
		}
	}
}

public class MenuShopBranchTests
{
	[Fact]
	public void M5_ShopErrorsSuccessAndLockPanels ()
	{
		using (Game game = new Game ("Story", "1")) {
			game.run ("wait 0.1", "MainUI.enablePanels storePanel", "MainUI.fadeOutAnimationCompleted");
			// With the starting balance, buying the boat fails on diamonds, not coins.
			game.run ("Store.setShowPanelTitle Boat", "Store.ItemButtonClicked BoatId", "Store.buyButtonClicked BuyButtonId");
			Assert.True (game.active ("diamondsError"));
			Assert.False (game.active ("coinsError"));
			// The first gun purchase spends 100 of the 200 coins; the second finds only 100 left,
			// shows coinsError and leaves the row unchanged.
			game.run ("Store.setShowPanelTitle Gun", "Store.ItemButtonClicked GunId", "Store.buyButtonClicked BuyButtonId", "Store.buyButtonClicked BuyButtonId");
			Assert.True (game.active ("coinsError"));
			Assert.Equal (100, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (1, game.scalar ("SELECT UpdateLevel FROM ShopItems WHERE Item='Gun'"));
			// After a 1000 coin pack, two more purchases lift the gun to G3 and replace the buy
			// panel with the success panel.
			game.run ("CoinsAndDiamondsPurchase.coinsButtonClicked 1000", "Store.buyButtonClicked BuyButtonId", "Store.buyButtonClicked BuyButtonId");
			Assert.Equal ("G3", game.obj ("GunId").GetComponent<Text> ().text);
			Assert.True (game.active ("successPanel"));
			Assert.False (game.active ("buyPanel"));
			// Calling checkLevelUnlocked 2 on the spear shows the lock panel with its unlock text.
			game.run ("Store.setShowPanelTitle Spear", "Store.ItemButtonClicked SpearId", "Store.checkLevelUnlocked 2");
			Assert.True (game.active ("lockPanel"));
			Assert.Equal ("Unlock Spear Weapon..!!", game.obj ("lockText").GetComponent<Text> ().text);
		}
	}

	[Fact]
	public void M6_PacksAddToTheStoreRowAndTheShopTexts ()
	{
		using (Game game = new Game ("Story", "1")) {
			// Packs of 500 coins and 7 diamonds on top of the starting 200 and 3 give 700 and 10,
			// and all four shop texts show these totals.
			game.run ("wait 0.1", "CoinsAndDiamondsPurchase.coinsButtonClicked 500", "CoinsAndDiamondsPurchase.diamondsButtonClicked 7");
			Assert.Equal (700, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (10, game.scalar ("SELECT TotalDiamonds FROM Store"));
			Assert.Equal ("700", game.get<string> ("MainUI.coinShopCoinText.text"));
			Assert.Equal ("10", game.get<string> ("MainUI.diamondShopDiamondText.text"));
			Assert.Equal ("700", game.get<string> ("UIDatabase.totalCoinsText.text"));
			Assert.Equal ("10", game.get<string> ("Store.totalDiamondsDisplay.text"));
		}
	}

	[Fact]
	public void M7_UnlockingAreasWeaponsAndLevelsSpendsAndOpens ()
	{
		using (Game game = new Game ("Story", "1")) {
			// Starting from 1200 coins and 100 diamonds, unlocking scene 2 costs 1000 coins and 10
			// diamonds and gives it level 1; unlocking all weapons costs 30 more diamonds and also
			// opens scene 3.
			game.run ("wait 0.1", "CoinsAndDiamondsPurchase.coinsButtonClicked 1000", "CoinsAndDiamondsPurchase.diamondsButtonClicked 97");
			game.run ("MainUI.unlockScene 2");
			Assert.Equal (200, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (90, game.scalar ("SELECT TotalDiamonds FROM Store"));
			Assert.False (game.active ("scene2BlankScreen"));
			Assert.True (game.obj ("scene2Button").GetComponent<Button> ().interactable);
			Assert.Equal (1, game.scalar ("SELECT Level FROM MainTable WHERE Scene=2"));
			game.run ("MainUI.unlockAllWeapons");
			Assert.Equal (60, game.scalar ("SELECT TotalDiamonds FROM Store"));
			Assert.False (game.active ("scene3BlankScreen"));
			Assert.Equal (1, game.scalar ("SELECT Level FROM MainTable WHERE Scene=3"));
			game.run ("MainUI.sceneButtonClick 1", "MainUI.enablePanels levelWindow", "MainUI.fadeOutAnimationCompleted", "MainUI.unlockallLevels");
			// Unlocking all levels spends 50 diamonds and returns a 20 bonus, so 60 - 50 + 20 =
			// 30; scene 1 reaches level 20, the bonus panel shows 20 and the unlock button hides.
			Assert.Equal (60 - 50 + 20, game.scalar ("SELECT TotalDiamonds FROM Store"));
			Assert.Equal (20, game.scalar ("SELECT Level FROM MainTable WHERE Scene=1"));
			Assert.True (game.obj ("level20").GetComponent<Button> ().enabled);
			Assert.True (game.active ("BonusReturnPanel"));
			Assert.Equal ("20", game.get<string> ("MainUI.BonusCoinsText.text"));
			Assert.False (game.active ("unlockAllLevelsButton"));
		}
	}

	[Fact]
	public void M7_UnlockingWithTooLittleShowsTheErrorAndSpendsNothing ()
	{
		using (Game game = new Game ("Story", "1")) {
			// With 200 coins, unlocking scene 3 fails on coins; with 2200 coins it fails on the 3
			// diamonds held.
			game.run ("wait 0.1", "MainUI.unlockScene 3");
			Assert.True (game.active ("coinsError"));
			game.run ("CoinsAndDiamondsPurchase.coinsButtonClicked 2000", "MainUI.unlockScene 3");
			Assert.True (game.active ("diamondsError"));
			// UIDatabase.unlockScene keeps the blank screen because scene 3's level is still 0,
			// and neither failed purchase spent anything.
			game.run ("UIDatabase.unlockScene 3");
			Assert.True (game.active ("scene3BlankScreen"));
			Assert.Equal (2200, game.scalar ("SELECT TotalCoins FROM Store"));
			Assert.Equal (0, game.scalar ("SELECT Level FROM MainTable WHERE Scene=3"));
		}
	}

	[Fact]
	public void M3_AnAreaAlreadyUnlockedIsShownOpen ()
	{
		using (Game game = new Game ("Story", "1")) {
			// Calling scenUnlock and then unlockScene on scene 2 shows it open without any
			// purchase.
			game.run ("wait 0.1", "UIDatabase.scenUnlock 2", "UIDatabase.unlockScene 2");
			Assert.False (game.active ("scene2BlankScreen"));
			Assert.True (game.obj ("scene2Button").GetComponent<Button> ().interactable);
		}
	}
}

public class MenuChromeTests
{
	[Fact]
	public void M8_ExitPanelSettingsPanelsShopCameraAndLinks ()
	{
		using (Game game = new Game ("Story", "1")) {
			// Escape toggles the exit panel open and then shut.
			game.run ("wait 0.1", "key Escape");
			Assert.True (game.active ("exitPanel"));
			game.run ("key Escape");
			Assert.False (game.active ("exitPanel"));
			// quiteGame is checked by its Application.Quit line in the log below, and the settings
			// button sets the animator's Open flag.
			game.run ("MainUI.quiteGame", "MainUI.settingButtonClicked");
			Assert.True (game.get<Animator> ("MainUI.settingAnimator").GetBool ("Open"));
			game.run ("MainUI.enablePanels sceneSelectPanel", "MainUI.disablePanels settings", "MainUI.fadeOutAnimationCompleted");
			Assert.True (game.active ("sceneSelectPanel"));
			Assert.False (game.active ("settings"));
			// enterToShop turns off the scene select camera and shows the 200 coin balance;
			// closeCoinsAndDiamondsShop turns the camera back on.
			game.run ("MainUI.enterToShop");
			Assert.False (game.active ("sceneSelectCamera"));
			Assert.Equal ("200", game.get<string> ("MainUI.coinShopCoinText.text"));
			// The sound, more-games and link calls are checked through the clip names they set and
			// the lines they leave in the log.
			game.run ("MainUI.closeCoinsAndDiamondsShop", "MainUI.makeSharkRoar", "MainUI.makeWaterSplashSound", "MainUI.moreGamesButtonClicked", "FacebookAndTwitter.Twitter", "FacebookAndTwitter.FacebookLike");
			Assert.True (game.active ("sceneSelectCamera"));
			Assert.Equal ("sharkRoar", game.get<AudioClip> ("MainUI.sharkSource.clip").name);
			Assert.Equal ("waterSplash", game.get<AudioClip> ("MainUI.canvasAudioSource.clip").name);
			string log = game.log.ToString ();
			Assert.Contains ("Application.Quit", log);
			Assert.Contains ("Chartboost: more apps", log);
			Assert.Contains ("Application.OpenURL http://www.game-studio.example/go/twitter_games", log);
			Assert.Contains ("Application.OpenURL http://www.game-studio.example/go/studiogames", log);
		}
	}

	[Fact]
	public void M8_EscapeIsIgnoredWithTheBackgroundHidden ()
	{
		using (Game game = new Game ("Story", "1")) {
			// With the background panel hidden, Escape no longer opens the exit panel.
			game.run ("wait 0.1", "MainUI.disablePanels background", "MainUI.fadeOutAnimationCompleted", "key Escape");
			Assert.False (game.active ("exitPanel"));
		}
	}

	[Fact]
	public void M1_BackFromALevelTheMenuComesStraightUp ()
	{
		// Started with Story and 1, the menu comes up at once with music playing and no story;
		// pausing leaves Story at 0.
		using (Game game = new Game ("Story", "1")) {
			game.run ("wait 0.1");
			Assert.True (game.active ("mainCamera"));
			Assert.False (game.active ("story"));
			Assert.True (game.obj ("bgSource").GetComponent<AudioSource> ().isPlaying);
			game.run ("pause");
			Assert.Equal (0, PlayerPrefs.GetInt ("Story"));
		}
	}

	[Fact]
	public void M1_SkippingTheCutsceneBringsUpTheMenu ()
	{
		using (Game game = new Game ()) {
			// Skipping two seconds in and then waiting 5 reaches the menu, with the boat and the
			// first story camera gone.
			game.run ("wait 2", "Story.skipStory", "wait 5");
			Assert.True (game.active ("mainCamera"));
			Assert.False (game.active ("boat"));
			Assert.False (game.active ("storyCamera1"));
		}
	}
}
