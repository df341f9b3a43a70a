/*
 * Loads and saves the game's persistent state through the ConnectDBTest component: the level being
 * played, per-level targets and shark counts, unlocked levels per scene, coin and diamond totals,
 * and shop item upgrade levels. Start runs four loaders in a fixed order. As values are read, they
 * are passed into SharkSpawner, WeatherManager, GameUI and GameStore. Every query reads rows until
 * the reader ends and keeps the last row, so a missing row leaves the earlier value in place. Each
 * reader is closed before the next query. Other scripts reach this component through the static
 * instance set in Awake.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System.Data;

public class DataBaseManagement : MonoBehaviour {
    
	public ConnectDBTest db;

	public GameStore shop;

	public static DataBaseManagement instance;

	/// <summary>
	/// The three lists below are parallel: index i of each comes from the same ShopItems row.
	/// </summary>
	public List<int> creationId = new List<int> ();
	public List<int> itemsUpdateLevel = new List<int> ();
	public List<string> itemsID = new List<string> ();
	public List<string> itemsName = new List<string> ();

    public int currentLevel;

	public int currentTarget; 

	public int currentTime;

	public int currentEffect;

	public int currentScene;

	public int targetBlueSharks;
	public int targetBlackSharks;
	public int targetWhiteSharks;

	public int levelsCleared;

	public WeatherManager SceneEffects;

	public int totalCoins;

	public int totalDiamonds;

	//Update Items Coordinates
	public int gunUpdatedValue;
	public int timeUpdatedValue;
	public int boatUpdatedValue;
	public int arrowUpdateValue;
	public int spearUpdateValue;

    private void Awake()
    {

        // db must sit on the same GameObject. Setting instance in Awake makes it usable from other
        // scripts' Start methods.
        db = gameObject.GetComponent<ConnectDBTest>();
        instance = this;
    }

    void Start()
	{
		setCurrentGameValues ();
		setTotalCoinsAndDiamondsDisplay ();
		setUpdatedValues ();
		setUpdateShopItems ();
	}

	//Intilize and set loaded data base values relatd to the current game
	public void setCurrentGameValues()
	{
		// Columns are taken by position: column 0 is the scene and column 1 is the level. With
		// several rows, the last one wins.
		IDataReader reader = db.fetchFromDatabase ("'CurrentTable'", new string[0], null);
		while (reader.Read ())
		{
			currentScene = reader.GetInt32 (0);
			currentLevel = reader.GetInt32 (1);
		}
		reader.Close ();
		reader = null;
		// Shark counts are loaded before unlockAllSharks runs. setTarget must run before
		// initializeEffects because setTarget is what fills currentEffect.
		setDatabaseSharks (currentLevel);
		SharkSpawner.instance.unlockAllSharks();
		setTarget (currentLevel);
		SceneEffects.initializeEffects (currentEffect);
	}

	public void setUpdateShopItems()
	{
		// Clearing first keeps a reload from appending a second copy of every row.
		itemsName.Clear ();
		itemsUpdateLevel.Clear ();
		itemsID.Clear ();
		IDataReader reader = db.fetchFromDatabase ("'ShopItems'", new[]{ "Item","UpdateLevel","ItemId" }, null);
		while (reader.Read ()) {
			itemsName.Add (reader.GetString (0));
			itemsUpdateLevel.Add (reader.GetInt32 (1));
			itemsID.Add (reader.GetString (2));
		}
		// GameStore gets array copies, so later list changes do not reach it until this method
		// runs again.
		shop.updateStates = itemsUpdateLevel.ToArray ();
		shop.dbItemIds = itemsID.ToArray ();
		reader.Close ();
		reader = null;
	}

	public void setUpdatedValues()
	{
		// Expects at most five ShopItems rows. Their row order decides which update field each
		// value lands in.
		string[] tempIds = new string[5];
		int count = 0;
		IDataReader idsReader = db.fetchFromDatabase ("'ShopItems'", new[]{ "ItemId" }, null);
		while (idsReader.Read ()) {
			tempIds [count] = idsReader.GetString (0);
			count++;
		}
		idsReader.Close ();
		idsReader = null;
		initializeUpdateValues (tempIds);
	}

	/// <summary>
	/// Looks up each id's StoreItems Value, keeping row order: slot 0 goes to gun, 1 to time, 2 to
	/// boat, 3 to arrow and 4 to spear. An id with no StoreItems row leaves 0 in its slot.
	/// </summary>
	public void initializeUpdateValues(string[] tempIds)
	{
		int[] values = new int[5];
		for (int i = 0; i < tempIds.Length; i++) {
			IDataReader reader = db.fetchFromDatabase ("'StoreItems'", new[]{ "Value" }, "ItemId='" + tempIds [i] + "'");
			while (reader.Read ()) {
				values [i] = reader.GetInt32 (0);
			}
			reader.Close ();
			reader = null;
		}
		gunUpdatedValue = values [0];
		timeUpdatedValue = values [1];
		boatUpdatedValue = values [2];
		arrowUpdateValue = values [3];
		spearUpdateValue = values [4];
	}

	public int getLevel()
	{
		return currentLevel;
	}

	public int getTarget()
	{
		return currentTarget;
	}

	public int getTime()
	{
		return currentTime;
	}

	//Set target for the game played on the current level
	public void setTarget(int level)
	{
		// All eight columns of the level's row are read by position. GainCoins and GainDiamonds go
		// straight into GameUI as the level's bonus.
		IDataReader reader = db.fetchFromDatabase ("'LevelTable'", new[]{ "Target","Time", "Effects","BlueShark","BlackShark","WhiteShark","GainCoins","GainDiamonds" }, "Level="+level);
		while (reader.Read ())
		{
			currentTarget = reader.GetInt32 (0);
			currentTime = reader.GetInt32 (1);
			currentEffect = reader.GetInt32 (2);
			targetBlueSharks = reader.GetInt32 (3);
			targetBlackSharks = reader.GetInt32 (4);
			targetWhiteSharks = reader.GetInt32 (5);
			GameUI.instance.bonusCoins = reader.GetInt32 (6);
			GameUI.instance.bonusDiamonds = reader.GetInt32 (7);
		}
		reader.Close ();
		reader = null;
	}

	public void setDatabaseSharks(int level)
	{
		IDataReader reader = db.fetchFromDatabase ("'SharkTable'", new[]{ "BlueShark","BlackShark","WhiteShark"}, "Level="+level);
		while (reader.Read ())
		{
			SharkSpawner.instance.dbB = reader.GetInt32 (0);
			SharkSpawner.instance.dbBL = reader.GetInt32 (1);
			SharkSpawner.instance.dbW = reader.GetInt32 (2);
		}
		reader.Close ();
		reader = null;
	}

	/// <summary>
	/// Advances the scene's unlock level only when the level just finished is the highest one
	/// unlocked and below 20. Example: MainTable holds 5 for the scene and currentLevel is 5, so
	/// Level becomes 6 and true is returned. Replaying level 3 returns false and writes nothing.
	/// </summary>
	public bool levelCompleted()
	{
		int scene = PlayerPrefs.GetInt ("PLS");
		if (getMainLevel (scene) == currentLevel && currentLevel < 20)
		{
			db.updateFieldstoDatabse ("'MainTable'", new[] {
				"Level=" + (currentLevel + 1)
			}, "Scene=" + scene);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites the CurrentTable row whose Level equals currentLevel, so currentLevel must still
	/// hold the value loaded from that table.
	/// </summary>
	public void updateCurrentPlayLevel(int targetLevel)
	{
		db.updateFieldstoDatabse ("'CurrentTable'", new[] {
			"Level=" + targetLevel
		}, "Level=" + currentLevel);
	}

	/// <summary>
	/// Returns the highest unlocked level stored for a scene, or 0 when the scene has no MainTable
	/// row.
	/// </summary>
	public int getMainLevel(int scene)
	{
		int mainLevel = 0;
		IDataReader reader = db.fetchFromDatabase ("'MainTable'", new[]{ "Level" }, "Scene="+scene);
		while (reader.Read ())
		{
			mainLevel = reader.GetInt32 (0);
		}
		reader.Close ();
		reader = null;
		return mainLevel;
	}

	//sets the value to max number of unlocked levels ;
	public void nextButtonClicked()
	{
		// GameLevel.OnEnable reads levelsCleared, so this needs to run before the level panel is
		// shown for it to reflect the current unlock count.
		int scene = PlayerPrefs.GetInt ("PLS");
		IDataReader reader = db.fetchFromDatabase ("'MainTable'", new[]{ "Level" }, "Scene="+scene);
		while (reader.Read ())
		{
			levelsCleared = reader.GetInt32 (0);
		}
		reader.Close ();
		reader = null;
	}

	public int[] getTotalCoinsAndDiamonds()
	{
		int[] values = new int[2];
		// With no Store row both totals stay 0.
		IDataReader reader = db.fetchFromDatabase ("'Store'", new[]{ "TotalCoins","TotalDiamonds" }, null);
		while (reader.Read ())
		{
			values [0] = reader.GetInt32 (0);
			values [1] = reader.GetInt32 (1);
		}
		reader.Close ();
		reader = null;
		return values;
	}

	public void setCoinsAndDiamonds(int newCoins, int newDiamonds)
	{
		// Each total is written in its own update with no condition. The totals are then read back
		// so the display shows what was stored.
		db.updateSingleFieldtoDatabse ("'Store'", new[]{ "TotalCoins="+newCoins},string.Empty);
		db.updateSingleFieldtoDatabse ("'Store'", new[]{ "TotalDiamonds="+newDiamonds},string.Empty);
		setTotalCoinsAndDiamondsDisplay ();
	}

	public void setTotalCoinsAndDiamondsDisplay()
	{
		int[] values = getTotalCoinsAndDiamonds ();
		totalCoins = values[0];
		totalDiamonds = values[1];
		// GameUI fields are set before continuePanelTotalCoinsDisplay so it shows the new totals.
		GameUI.instance.totalCoins = values [0];
		GameUI.instance.totalDiamonds = values [1];
		GameUI.instance.continuePanelTotalCoinsDisplay ();
		shop.setTotalCoinsAndDiamondsDisplay (totalCoins, totalDiamonds);
	}

	/// <summary>
	/// Returns the upgrade level of the row whose Item matches name, or 0 if there is none.
	/// </summary>
	public int getCurrentItemUpdateValue(string name)
	{
		int value = 0;
		IDataReader reader = db.fetchFromDatabase ("'ShopItems'", new[]{ "UpdateLevel" }, "Item='"+name+"'");
		while (reader.Read ())
		{
			value = reader.GetInt32 (0);
		}
		reader.Close ();
		reader = null;
		return value;
	}

	public int[] getCoinsAndDiamonds(string id)
	{
		// Slots 0 and 1 hold the coin and diamond price; slot 2 is left 0. An unknown id gives all
		// zeros.
		int[] values = new int[3];
		IDataReader reader = db.fetchFromDatabase ("'StoreItems'", new[]{ "Coins","Diamonds" }, "ItemId='"+id+"'");
		while (reader.Read ())
		{
			values [0] = reader.GetInt32 (0);
			values [1] = reader.GetInt32 (1);
		}
		reader.Close ();
		reader = null;
		return values;
	}

	public void updateItem(string idName)
	{
		int tempValue = 0;
		// Raises the named item's upgrade level by one and refreshes the shop. Example: Gun at
		// level 2 becomes 3 and its ItemId becomes G3. Names outside the five cases change
		// nothing.
		switch (idName) {
		case "Gun":
			tempValue = getCurrentItemUpdateValue (idName);
			tempValue++;
			setUpdateValue (idName, tempValue, "G");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (tempValue, shop.gunIcon, shop.gunImage);
			break;
		case "Time":
			tempValue = getCurrentItemUpdateValue (idName);
			tempValue++;
			setUpdateValue (idName, tempValue, "T");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (tempValue, shop.timeIcon, shop.timeImage);
			break;
		case "Boat":
			tempValue = getCurrentItemUpdateValue (idName);
			tempValue++;
			setUpdateValue (idName, tempValue, "B");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (tempValue, shop.boatIcon, shop.boatImage);
			break;
		case "Spear":
			tempValue = getCurrentItemUpdateValue (idName);
			tempValue++;
			setUpdateValue (idName, tempValue, "SP");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (tempValue, shop.spearIcon, shop.spearImage);
			break;
		case "Arrow":
			tempValue = getCurrentItemUpdateValue (idName);
			tempValue++;
			setUpdateValue (idName, tempValue, "AR");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (tempValue, shop.arrowIcon, shop.arrowImage);
			break;
		}
	}

	public void setUpdateValue(string name, int value, string id)
	{
		db.updateFieldstoDatabse ("'ShopItems'",new[] {
			"UpdateLevel=" + value
		}, "Item='"+name+"'");
		// ItemId is rebuilt as the prefix plus the new level. That is the key
		// initializeUpdateValues and getCoinsAndDiamonds use for StoreItems, so each level points
		// at its own StoreItems row.
		string tempName = id + value.ToString ();
		db.updateFieldstoDatabse ("'ShopItems'",new[] {
			"ItemId=" + "'"+tempName+"'"
		}, "Item='"+name+"'");
	}

	/// <summary>
	/// Same query and result as getMainLevel.
	/// </summary>
	public int getUnlockLevelValue(int sc)
	{
		int mainLevel = 0;
		IDataReader reader = db.fetchFromDatabase ("'MainTable'", new[]{ "Level" }, "Scene="+sc);
		while (reader.Read ())
		{
			mainLevel = reader.GetInt32 (0);
		}
		reader.Close ();
		reader = null;
		return mainLevel;
	}
}
