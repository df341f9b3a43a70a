/*
 * Drives an upgrade store panel whose items 0 to 4 are gun, time, boat, arrow and spear. On enable
 * it lights each item's upgrade indicators from updateStates, writes each item's id into a child
 * Text, and selects the first item. Selecting an item reads that id back to fetch a coin/diamond
 * price and the item's upgrade level from DataBaseManagement, then chooses between the buy panel
 * and the maxed panel. Buying checks cached totals, which setTotalCoinsAndDiamondsDisplay fills,
 * and writes the new totals and the upgrade through the database object. refreshShopPanel then
 * redraws and re-selects the held item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameStore : MonoBehaviour {

    public static GameStore instance;

    public Sprite[] gunImage , timeImage, boatImage, arrowImage, spearImage;

    public GameObject gunIcon, timeIcon, boatIcon, arrowIcon, spearIcon;

    public Scrollbar storeScrollBar;

    public Button startButton;

    public Text showPanelTitleTex;
    public Text showPanelInformation;
    public Text showPanelCoinsText;
    public Text coinsShowText;
    public Text diamondShowText;


    /// <summary>
    /// Children 0 to 2 of each entry are upgrade indicator images and child 3 is a Text holding the
    /// item id; updateStates and dbItemIds are indexed in parallel with this array.
    /// </summary>
    public GameObject[] storeItems;
    public int[] updateStates;
    public string[] dbItemIds;
    public GameObject coinsError,diamondsError;
    /// <summary>
    /// Price of the selected item, filled by ItemButtonClicked and checked in buyButtonClicked.
    /// </summary>
    public int buyCoins;
    public int buyDiamonds;

    public Text BuyButtonId;

    /// <summary>
    /// The last id object passed to ItemButtonClicked, reused by refreshShopPanel.
    /// </summary>
    public GameObject tempHoldingItem;

    public Text totalCoinsDisplay;
    public Text totalDiamondsDisplay;

    /// <summary>
    /// Cached totals used for purchase checks, kept in step with the display text by
    /// setTotalCoinsAndDiamondsDisplay.
    /// </summary>
    public int totalCoins;
    public int totalDiamonds;

    public GameObject buyPanel, successPanel, lockPanel;

    /// <summary>
    /// Cleared in OnDisable, so Update resets the scrollbar once on the first frame after each
    /// enable.
    /// </summary>
    public bool setZero;

    public DataBaseManagement db;

    // Use this for initialization
    void Awake ()
    {
        instance = this;
        db = DataBaseManagement.instance;
    }

    private void Update()
    {
        if (!setZero)
        {
            setZero = true;
            storeScrollBar.value = 0;
            
        }

    }

    /// <summary>
    /// arrangeItems must run before ItemButtonClicked, because it writes the item id text that is
    /// read there.
    /// </summary>
    private void OnEnable()
    {
        storeScrollBar.value = 0;
        StartCoroutine(resetScrollbar());
        arrangeItems();
        setShowPanelTitle("Gun");
        // Item 0 is selected by default. The title Gun is set first because ItemButtonClicked
        // reads BuyButtonId to find the upgrade level.
        ItemButtonClicked(storeItems[0].transform.GetChild(3).gameObject);
        deactivateAllButtons(storeItems[0]);
    }

    /// <summary>
    /// Resets the panels so the next opening starts on the buy panel with no lock message.
    /// </summary>
    private void OnDisable()
    {
        setZero = false;
        storeScrollBar.value = 0;
        lockPanel.SetActive(false);
        buyPanel.SetActive(true);
    }


    public void setShowPanelTitle(string title)
    {
        // BuyButtonId doubles as the name passed to db.getCurrentItemUpdateValue, so the title set
        // here decides which item's level is checked.
        showPanelTitleTex.text = title;
        BuyButtonId.text = title;
    }

    public void setShowPanelInformation(string information)
    {
        showPanelInformation.text = information;
    }

    public void ItemButtonClicked(GameObject idObjec)
    {
        // Hides any lock message, so checkLevelUnlocked must run after this call for its lock
        // panel to stay visible.
        lockPanel.SetActive(false);
        tempHoldingItem = idObjec;
        // The id is read from the Text on the passed object, normally child 3 of a store item as
        // written by getDatabaseList.
        string itemId = idObjec.GetComponent<Text>().text;
        // Element 0 is the coin price and element 1 the diamond price.
        int[] itemValues = db.getCoinsAndDiamonds(itemId);
        buyCoins = itemValues[0];
        buyDiamonds = itemValues[1];
        coinsShowText.text = buyCoins.ToString();
        diamondShowText.text = buyDiamonds.ToString();
        // A level of 3 or more counts as fully upgraded, so the success panel replaces the buy
        // panel.
        if (db.getCurrentItemUpdateValue(BuyButtonId.text) >= 3)
        {            
            successPanel.SetActive(true);
            buyPanel.SetActive(false);
        }
        else
        {            
            successPanel.SetActive(false);
            buyPanel.SetActive(true);
        }


    }


    public void buyButtonClicked(GameObject buyID)
    {
        // Coins are checked before diamonds, so only one error shows. For example, a price of 300
        // coins and 2 diamonds against 500 coins and 1 diamond shows diamondsError and deducts
        // nothing.
        if (buyCoins > totalCoins)
        {
            coinsError.SetActive(true);
            return;
        }
        else if (buyDiamonds > totalDiamonds)
        {
            diamondsError.SetActive(true);
            return;
        }

        totalCoins = totalCoins - buyCoins;
        totalDiamonds = totalDiamonds - buyDiamonds;

        // The new totals are persisted before the upgrade is recorded under the id text on buyID.
        db.setCoinsAndDiamonds(totalCoins, totalDiamonds);

        db.updateItem(buyID.GetComponent<Text>().text);
     
    }

    //Arrange the store items when activated this function will be called
    public void arrangeItems()
    {
       
        // updateStates needs at least as many entries as storeItems.
        for (int i = 0; i < storeItems.Length; i++)
        {
            getDatabaseList(i,updateStates[i]);
        }


    }

    //This function updates the sprites from databse
    public void getDatabaseList(int id, int level)
    {
        // Ids 0 to 4 map to gun, time, boat, arrow and spear; any other id does nothing.
        switch (id)
        {
            case 0:
                // For level L, the first L indicator children are made opaque white and the icon
                // ends on sprite index L-1. For example, level 2 lights children 0 and 1 and shows
                // gunImage[1]. Level 0 lights none and leaves the icon unchanged.
                for (int i = 0; i < level; i++)
                {                    
                    storeItems[0].transform.GetChild(i).GetComponent<Image>().color = new Color(1,1,1, 1f);


                    gunIcon.GetComponent<Image>().sprite = gunImage[i];
                }
                // Child 3's text is the id that ItemButtonClicked reads back.
                storeItems[0].transform.GetChild(3).GetComponent<Text>().text = dbItemIds[0];                
                break;
            case 1:
                for (int i = 0; i < level; i++)
                {
                    storeItems[1].transform.GetChild(i).GetComponent<Image>().color = new Color(1,1,1, 1f);
                    timeIcon.GetComponent<Image>().sprite = timeImage[i];
                }
                storeItems[1].transform.GetChild(3).GetComponent<Text>().text = dbItemIds[1];                
                break;
            case 2:
                for (int i = 0; i < level; i++)
                {
                    storeItems[2].transform.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                    boatIcon.GetComponent<Image>().sprite = boatImage[i];
                }
                storeItems[2].transform.GetChild(3).GetComponent<Text>().text = dbItemIds[2];                
                break;
            case 3:
                for (int i = 0; i < level; i++)
                {
                    storeItems[3].transform.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                    arrowIcon.GetComponent<Image>().sprite = arrowImage[i];
                }
                storeItems[3].transform.GetChild(3).GetComponent<Text>().text = dbItemIds[3];                
                break;
            case 4:
                for (int i = 0; i < level; i++)
                {
                    storeItems[4].transform.GetChild(i).GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                    spearIcon.GetComponent<Image>().sprite = spearImage[i];
                }
                storeItems[4].transform.GetChild(3).GetComponent<Text>().text = dbItemIds[4];                
                break;
        }
    }

    //Activate the seleted itemButton
    public void deactivateAllButtons(GameObject currentGameObject)
    {       


        // ColorBlock is a struct, so each change is made on a copy and assigned back to the
        // Button. Every item is greyed first, then the chosen one is set to white.
        for (int i = 0; i < storeItems.Length; i++)
        {
            ColorBlock allColors = storeItems[i].GetComponent<Button>().colors;
            allColors.normalColor = Color.grey;
            storeItems[i].GetComponent<Button>().colors = allColors;
            
            ColorBlock allHighlighedColors = storeItems[i].GetComponent<Button>().colors;
            allHighlighedColors.highlightedColor = Color.grey;
            storeItems[i].GetComponent<Button>().colors = allHighlighedColors;

        }

        ColorBlock singleColor = currentGameObject.GetComponent<Button>().colors;
        singleColor.normalColor = Color.white;
        currentGameObject.GetComponent<Button>().colors = singleColor;
        ColorBlock singleHighlightedColor = currentGameObject.GetComponent<Button>().colors;
        singleHighlightedColor.highlightedColor = Color.white;
        currentGameObject.GetComponent<Button>().colors = singleHighlightedColor;

    }

    /// <summary>
    /// Reloads shop data, redraws the indicators and re-selects the held item so its price and
    /// panel match its new level. tempHoldingItem must already be set, as OnEnable does.
    /// </summary>
    public void refreshShopPanel()
    {
        db.setUpdateShopItems();
        arrangeItems();
        ItemButtonClicked(tempHoldingItem);
    }

    public void setTotalCoinsAndDiamondsDisplay(int temCoins, int tempDiamonds)
    {
        totalCoinsDisplay.text = temCoins.ToString();
        totalCoins = temCoins;
        totalDiamondsDisplay.text = tempDiamonds.ToString();
        totalDiamonds = tempDiamonds;
    }

    /// <summary>
    /// Only scenes 2 and 3 can be locked. When the database reports 0 for that level, a lock panel
    /// with a message replaces the buy panel; any other value leaves the panels unchanged.
    /// </summary>
    public void checkLevelUnlocked(int sceneLevel)
    {
        switch (sceneLevel)
        {
            case 2:

                if (db.getUnlockLevelValue(2) == 0)
                {
                    buyPanel.SetActive(false);
                    lockPanel.SetActive(true);
                    lockPanel.transform.GetChild(0).GetComponent<Text>().text = "Unlock Spear Weapon..!!";
                }
                break;
            case 3:
                if (db.getUnlockLevelValue(3) == 0)
                {
                    buyPanel.SetActive(false);
                    lockPanel.SetActive(true);
                    lockPanel.transform.GetChild(0).GetComponent<Text>().text = "Unlock Bow and Arrow Weapon..!!";
                }
                break;
        }
    }

    /// <summary>
    /// A status of 1 to 3 selects updateImages[status - 1], so status 2 shows index 1; any other
    /// status leaves the sprite unchanged.
    /// </summary>
    public void changeUpdatedImage(int status, GameObject iconObject, Sprite[] updateImages)
    {       

        switch (status)
        {
            case 1:

                iconObject.GetComponent<Image>().sprite = updateImages[status - 1];
                break;
            case 2:
                iconObject.GetComponent<Image>().sprite = updateImages[status - 1];
                break;
            case 3:
                iconObject.GetComponent<Image>().sprite = updateImages[status - 1];
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the scrollbar to 0, then yields once and finishes on the next frame.
    /// </summary>
    IEnumerator resetScrollbar()
    {
        storeScrollBar.value = 0;
        yield return 0;
    }

    
}
