/*
 * Runs one level's session state. It pauses and resumes play through Time.timeScale, a pause panel
 * and SoundManager, and it advances a fill-image timer every frame. At Start it applies stored
 * upgrades to lives, boat speed and level time. The gamePaused, stopTime, bulletMoving and
 * showinghelp flags gate both the Escape key and the timer, and pause state is mirrored into
 * GameUI.instance.gamePaused so the two objects agree. gameStart begins play and, on a qualifying
 * first run, walks the player through six help screens whose click handlers unlock buttons one
 * step at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake so other scripts can reach this component from their own Start; a later
    /// instance replaces an earlier one.
    /// </summary>
    public static GameManager instance;

    public bool gamePaused = true;

    public AS_ActionCamera actionCamera;

    /// <summary>
    /// Added to initialTime once per rendered frame, not per second, so the timer's real duration
    /// depends on frame rate.
    /// </summary>
    public float timerSpeed = 3f;

    /// <summary>
    /// Denominator of the timer fill; updateItems adds the stored time upgrade to it.
    /// </summary>
    public float levelTime = 1f;

    /// <summary>
    /// Halts the timer while true; it is set by freezeButtons, by the tutorial and by the timeout
    /// itself.
    /// </summary>
    public bool stopTime;
    /// <summary>
    /// While true, Escape, the pause button and background pausing are all ignored.
    /// </summary>
    public bool bulletMoving;
    public bool targetStatus;

    public bool showinghelp;

    public GameObject pausePanel, pauseButton, zoomButton, sniperButton, boatButton, player, fireButton, attackCamer, boat;

    public Image timer;
    public float initialTime;

    public GameObject boatUpdate1, boatUpdate2, boatUpdate3;

    public BoatManager boatScript;

    public GameObject helpScreen1, helpScreen2, helpScreen3, helpScreen4, helpScreen5, helpScreen6;
    


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        updateItems();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles the pause panel, but not while a shot is in flight or the help sequence
        // is showing. Update keeps running at Time.timeScale 0, so Escape can also unpause.
        if ( Input.GetKeyDown(KeyCode.Escape) &&  !bulletMoving  && !showinghelp)
        {
            if (pausePanel.activeInHierarchy)
            {
                gamePaused = false;
                GameUI.instance.gamePaused = false;
                Time.timeScale = 1;
                pausePanel.SetActive(false);

                SoundManager.instance.resumeSounds();
            }
            else if (!pausePanel.activeInHierarchy && !GameUI.instance.gamePaused && !GameUI.instance.gameOver)
            {
                gamePaused = true;
                GameUI.instance.gamePaused = true;
                Time.timeScale = 0;
                pausePanel.SetActive(true);

                SoundManager.instance.pauseSounds();
            }
            
        }

        
        // The timer advances by frames rather than Time.deltaTime, so it checks gamePaused itself
        // instead of relying on timeScale. For example, with levelTime 3000 and timerSpeed 3, the
        // fill reaches 0.98 after 980 frames (initialTime 2940).
        if(!gamePaused && !stopTime && timer.fillAmount < 1f && !GameUI.instance.gameOver)
        {
            initialTime += 1 * timerSpeed;
            timer.fillAmount = initialTime / levelTime;
            // At 0.98 the level times out: the continue prompt opens, the boat's BoatManager is
            // disabled, and stopTime keeps this branch from running again. Image.fillAmount is
            // clamped to 1, and the fill < 1 check above stops further increments once the image
            // is full.
            if (timer.fillAmount >= 0.98)
            {
                GameUI.instance.showTimeContinueGame();
                PlayerController.instance.boat.GetComponent<BoatManager>().enabled = false;                
                stopTime = true;
            }
        }
       

    }    

    /// <summary>
    /// Same pause steps as Escape, but only when no bullet is moving and GameUI is not already
    /// paused.
    /// </summary>
    public void pauseButtonClicked()
    {
        if (!bulletMoving && !GameUI.instance.gamePaused)
        {
            gamePaused = true;
            GameUI.instance.gamePaused = true;
            Time.timeScale = 0;
            SoundManager.instance.pauseSounds();
            pausePanel.SetActive(true);
        }
        
    }

    /// <summary>
    /// Undoes the pause state set by pauseButtonClicked, restoring timeScale, both pause flags and
    /// sound.
    /// </summary>
    public void resumeButtonĆlicked()
    {
        Time.timeScale = 1;
        gamePaused = false;
        GameUI.instance.gamePaused = false;
        SoundManager.instance.resumeSounds();
    }

    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is reset to 1 before the current
    /// scene reloads; otherwise the reloaded level would start frozen.
    /// </summary>
    public void restartButtonClicked()
    {        
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Resets timeScale before loading build index 0, for the same reason as a restart.
    /// </summary>
    public void homeButtonClicked()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    public void helpButtonclicked()
    {        
        pauseButtonClicked();
    }

    /// <summary>
    /// Called while a bullet travels. It stops the timer, clears GameUI's hitted flag and disables
    /// the Button components so clicks are ignored until releaseButtons runs.
    /// </summary>
    public void freezeButtons()
    {
        bulletMoving = true;
        stopTime = true;
        GameUI.instance.hitted = false;
        pauseButton.GetComponent<Button>().enabled = false;
        zoomButton.GetComponent<Button>().enabled = false;
        boatButton.GetComponent<Button>().enabled = false;
        fireButton.GetComponent<Button>().enabled = false;        

    }

    /// <summary>
    /// Reverses freezeButtons: it re-enables the buttons and lets the timer run again.
    /// </summary>
    public void releaseButtons()
    {
        bulletMoving = false;
        stopTime = false;
        pauseButton.GetComponent<Button>().enabled = true;
        zoomButton.GetComponent<Button>().enabled = true;
        sniperButton.GetComponent<Button>().enabled = true;
        boatButton.GetComponent<Button>().enabled = true;
        fireButton.GetComponent<Button>().enabled = true;        
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns. Play is
    /// paused only under the same conditions as the pause button, while the Story preference is
    /// written on every call.
    /// </summary>
    private void OnApplicationPause(bool status)
    {
        if (status && !GameUI.instance.gameOver && !bulletMoving && !GameUI.instance.gamePaused)
        {
            Time.timeScale = 0;
            gamePaused = true;
            GameUI.instance.gamePaused = true;
            pausePanel.SetActive(true);
            SoundManager.instance.pauseSounds();
        }

        if (status)
        {            
            PlayerPrefs.SetInt("Story", 0);            
        }
        if (!status)
        {
            PlayerPrefs.SetInt("Story", 1);
        }
    }

    /// <summary>
    /// Starts play: clearing gamePaused lets the timer run, the boat's BoatManager is enabled, and
    /// PlayerController.boatButtonClicked is called.
    /// </summary>
    public void gameStart()
    {

        
        gamePaused = false;
        boat.GetComponent<BoatManager>().enabled = true;
        PlayerController.instance.boatButtonClicked();

        // PlayerPrefs.GetInt returns 0 for a missing key, so the help sequence runs on the first
        // level-1 start with PLS set to 1. Storing Help as 1 below keeps it from running again.
        if (PlayerPrefs.GetInt("Help") == 0 &&  PlayerPrefs.GetInt("PLS") == 1 &&  DataBaseManagement.instance.currentLevel == 1)
        {
            showinghelp = true;
            PlayerController.instance.sniperButton.GetComponent<Button>().interactable = false;
            PlayerController.instance.boatIconButton.GetComponent<Button>().interactable = false;
            fireButton.GetComponent<Button>().interactable = false;            
            zoomButton.GetComponent<Button>().interactable = false;
            // One extra life is granted for the tutorial run.
            GameUI.instance.totalLifes++;
            pauseButton.GetComponent<Button>().interactable = false;
            StartCoroutine(startHelpScreens(helpScreen1, 0f));
            // The boat moves for one second of scaled time before stopBoat disables it. stopTime
            // keeps the timer still until helpScreen6Clicked.
            StartCoroutine(stopBoat(1f));
            stopTime = true;
            PlayerPrefs.SetInt("Help", 1);
        }        
    }

    /// <summary>
    /// Called from Start. It adds the life bonus matching the stored PLS value (1, 2 or 3; any
    /// other value adds nothing) and refreshes the life text.
    /// </summary>
    public void updateItems()
    {
        switch (PlayerPrefs.GetInt("PLS"))
        {
            case 1:
                GameUI.instance.totalLifes += DataBaseManagement.instance.gunUpdatedValue;
                GameUI.instance.lifeDisplayText.text = GameUI.instance.totalLifes.ToString();
                break;
            case 2:
                GameUI.instance.totalLifes += DataBaseManagement.instance.spearUpdateValue;
                GameUI.instance.lifeDisplayText.text = GameUI.instance.totalLifes.ToString();
                break;
            case 3:
                GameUI.instance.totalLifes += DataBaseManagement.instance.arrowUpdateValue;
                GameUI.instance.lifeDisplayText.text = GameUI.instance.totalLifes.ToString();
                break;
                default:
                break;
                
        }

        // Boat upgrade visuals are cumulative: level 2 shows the first two objects and level 3
        // shows all three. A value of 0, or any value above 3, activates none.
        switch (DataBaseManagement.instance.itemsUpdateLevel[2])
        {
            case 1:
                boatUpdate1.SetActive(true);
                break;
            case 2:
                boatUpdate1.SetActive(true);
                boatUpdate2.SetActive(true);
                break;
            case 3:
                boatUpdate1.SetActive(true);
                boatUpdate2.SetActive(true);
                boatUpdate3.SetActive(true);
                break;
            default:
                break;

        }

        // A larger levelTime makes the timer fill more slowly, rather than adding a fixed delay.
        levelTime += DataBaseManagement.instance.timeUpdatedValue;

        boatScript.speed += DataBaseManagement.instance.boatUpdatedValue;
    }

    /// <summary>
    /// Reads both totals and writes them back together, because setCoinsAndDiamonds takes both;
    /// only the coin total changes.
    /// </summary>
    public void coinsButtonClicked(int no_Of_Coins)
    {
        int tempTotalCoins = DataBaseManagement.instance.totalCoins;
        int tempDiamonds = DataBaseManagement.instance.totalDiamonds;
        tempTotalCoins += no_Of_Coins;
        DataBaseManagement.instance.setCoinsAndDiamonds(tempTotalCoins,tempDiamonds);
    }
    public void diamondsButtonClicked(int no_Of_Diamonds)
    {
        // A diamond credit also clears GameUI's pending continuePurchase flag; coins pass through
        // unchanged.
        if (GameUI.instance.continuePurchase)
        {
            GameUI.instance.continuePurchase = false;
        }
        int tempTotalCoins = DataBaseManagement.instance.totalCoins;
        int tempDiamonds = DataBaseManagement.instance.totalDiamonds;
        tempDiamonds += no_Of_Diamonds;
        DataBaseManagement.instance.setCoinsAndDiamonds(tempTotalCoins,tempDiamonds);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so this delay stretches while Time.timeScale is 0.
    /// </summary>
    IEnumerator stopBoat(float t)
    {
        yield return new WaitForSeconds(t);
        PlayerController.instance.boat.GetComponent<BoatManager>().enabled = false;
    }

    IEnumerator startHelpScreens(GameObject helpScreen, float t)
    {
        yield return new WaitForSeconds(t);
        helpScreen.SetActive(true);
    }

    /// <summary>
    /// Opens screen 2 and re-enables the sniper button, which gameStart made non-interactable.
    /// </summary>
    public void helpScreen1Clicked()
    {
        helpScreen2.SetActive(true);
        PlayerController.instance.sniperButton.GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Each later help handler acts only while showinghelp is true. It opens the next screen and
    /// switches which buttons are interactable, so the player can use only the control being shown.
    /// </summary>
    public void helpScreen2Clicked()
    {
        if (showinghelp)
        {
            helpScreen3.SetActive(true);
            PlayerController.instance.boatIconButton.GetComponent<Button>().interactable = false;            
            PlayerController.instance.zoomButton.GetComponent<Button>().interactable = false;
            PlayerController.instance.fireButton.GetComponent<Button>().interactable = false;            
        }

    }

    public void helpScreen3Clicked()
    {
        if (showinghelp)
        {
            helpScreen4.SetActive(true);            
            PlayerController.instance.zoomButton.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Marks the game paused and stops boat panning while screen 5 shows; helpScreen5Clicked undoes
    /// both.
    /// </summary>
    public void helpScreen4Clicked()
    {
        if (showinghelp)
        {
            BoatInputControllerMobile.instance.panning = false;
            gamePaused = true;
            helpScreen5.SetActive(true);            
            PlayerController.instance.zoomButton.GetComponent<Button>().interactable = false;
            PlayerController.instance.fireButton.GetComponent<Button>().interactable = true;
        }
    }
    public void helpScreen5Clicked()
    {
        if (showinghelp)
        {
            BoatInputControllerMobile.instance.panning = true;
            gamePaused = false;
            helpScreen6.SetActive(true);            
            PlayerController.instance.fireButton.GetComponent<Button>().interactable = false;
            PlayerController.instance.boatIconButton.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Ends the tutorial: clearing showinghelp makes Escape work again, and the timer restarts.
    /// </summary>
    public void helpScreen6Clicked()
    {
        if (showinghelp)
        {
            showinghelp = false;
            pauseButton.GetComponent<Button>().interactable = true;
            PlayerController.instance.fireButton.GetComponent<Button>().interactable = true;
            PlayerController.instance.zoomButton.GetComponent<Button>().interactable = true;            
            stopTime = false;
        }
    }
    
    

}
