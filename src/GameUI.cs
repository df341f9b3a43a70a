/*
 * Runs the in-level interface. It tracks lives, earned coins, stored coins and diamonds, and the
 * remaining shark targets. When lives reach zero or a countdown ends, it opens a timed continue
 * panel; spending a diamond there resumes play. When the countdown fills, it ends the game
 * instead. The shared flags gamePaused, gameOver and gameCantinuePanelShow tie the panel coroutine
 * to the continue buttons. Both final screens add the coins earned in the level to the stored
 * totals through DataBaseManagement.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class GameUI : MonoBehaviour
{

    /// <summary>
    /// Static handle set in Awake; other scripts reach the level UI through it, and the last GameUI
    /// to wake replaces it.
    /// </summary>
    public static GameUI instance;
    public int totalLifes = 3;
    public bool gameOver;
    public bool gamePaused;
    public bool continuePurchase;
    /// <summary>
    /// Set when a shot hits; checkGameOver reads it and clears it, so a hit spares one life check.
    /// </summary>
    public bool hitted;
    public bool sliderOn;
    public bool gameContinued;
	public bool playerDead;

    public bool gameCantinuePanelShow;
    public GameObject scoreCoinsObject;
	public GameObject gameOverPanel;
    public GameObject levelCompletedPopUp;
    public GameObject sharkContinuePanel;
    public GameObject timeContinuePanel;
    public GameObject lifeContinuePanel;
    public Image sharkContinuePanelTimeFiller;
    public Image timeContinuePanelTimerFiller;
    public Image lifeContinuePanelTimerFiller;
    public Text levelCompletedText;
    public Text lifeDisplayText;
    public GameObject shootText;
    public string[] shootSuccessText;
    public string[] shootFailText;
    public Text earndCoinsText;
    public Text sharkContinueCoisText;
    public Text timeContinueCoinText;
    public Text lifeContinueCoinText;

    public Text earnedLevelSuccessCoins;
    public Text earnedLevlFailedCoins;
    public Text bonusCoinsText;
    public Text bonusDiamondsText;


    /// <summary>
    /// Coins gained during this level only; they are added to totalCoins when the game ends or the
    /// level completes.
    /// </summary>
    public int earnedCoins;
    public int totalCoins;
    public int totalDiamonds;
    public int bonusCoins;
    public int bonusDiamonds;
    



    public GameObject gun;
    public GameObject  fireButton;
    public GameObject zoomButton;
    public GameObject zoomBackground;

    

    public GameObject fpsCamera;

    public int totalTarget;
    public int totalGain;
    public Animator targetDisplayAnimator;
    public GameObject targetSlideButton;
    public Text blueShrakText;
    public Text blackSharkText;
    public Text whiteSharkText;
    public int targetBlueSharks;
    public int targetBlackSharks;
    public int targetWhiteSharks;

    public GameObject totalCoinsObject;
    public GameObject totalDiamondsObject;

    public GameObject diamondsError;

    public GameObject levelSuccesNoAdsButton;
    public GameObject levelFailedNoAdsButton;


    public GameObject congratsWindow;


    // Use this for initialization
    void Awake()
    {
        gameOver = false;
        instance = this;
    }

    void Start()
    {
        // Loads the more-games view into the cache so moreGamesButtonClicked can show it later.
        Chartboost.cacheMoreApps(CBLocation.Startup);
        lifeDisplayText.text = totalLifes.ToString();

        // The returned array holds coins at index 0 and diamonds at index 1.
        int[] totalCoinsDiamonds = DataBaseManagement.instance.getTotalCoinsAndDiamonds();
        totalCoins= totalCoinsDiamonds[0];
        totalDiamonds = totalCoinsDiamonds[1];
    }

    public void homeButtonClick(){
		// Loads build index 0; checkGameOver and AsActionCameraCompleted treat that scene as one
		// with no life continue.
		SceneManager.LoadScene(0);
	}

	public void replayButtonClick(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void increaseScore(int sc,string tag){
		earnedCoins += sc;
		scoreCoinsObject.SetActive (true);
        // The same kill also counts toward the per-type targets, so the score and the target
        // display stay in step.
        decreaseDisplayTarget(tag);


	}


    /// <summary>
    /// Counts down the remaining target for one shark tag and counts it in totalGain. A type
    /// already at zero is left alone and does not add to totalGain, so extra kills cannot push
    /// totalGain past the targets. For example, with targetBlueSharks at 1, the first "Shark" kill
    /// sets it to 0 and totalGain to 1; a second "Shark" kill changes nothing. Any other tag is
    /// ignored.
    /// </summary>
    public void decreaseDisplayTarget(string tag){
        switch (tag)
        {
            case "Shark":
                if (targetBlueSharks!=0)
                {
                    targetBlueSharks--;
                    totalGain++;
                    blueShrakText.text = targetBlueSharks.ToString();
                }

                break;
            case "AttackShark":
                if (targetBlackSharks != 0)
                {
                    targetBlackSharks--;
                    totalGain++;
                    blackSharkText.text = targetBlackSharks.ToString();
                }

                break;
            case "WhiteShark":
                if (targetWhiteSharks != 0)
                {
                    targetWhiteSharks--;
                    totalGain++;
                    whiteSharkText.text = targetWhiteSharks.ToString();
                }

                break;

            default:

                break;
        }
    }


    /// <summary>
    /// Lives are not floored here, and only checkGameOver's exact-zero test opens the continue
    /// panel.
    /// </summary>
    public void loseLife(){
        totalLifes--;
        selectShootFailText();
		lifeDisplayText.text = totalLifes.ToString ();
        // The fail text stays up for 0.2 seconds before the coroutine hides it.
        StartCoroutine(hideShootStatusText());
	

	}

    public void showSharkContinueGame()
    {
        // The flag stops a second panel and a second countdown coroutine from starting while one
        // is open; the continue methods clear it.
        if (!gameCantinuePanelShow)
        {
            gameCantinuePanelShow = true;
            gameContinued = false;
            gamePaused = true;
                 PlayerController.instance.boat.GetComponent<BoatManager>().boatStop = true;
            StartCoroutine(startContinueGameFiller(sharkContinuePanelTimeFiller, sharkContinuePanel));
            GameManager.instance.stopTime = true;

           
            sharkContinuePanel.SetActive(true);
           
            
        }
    }

    public void showTimeContinueGame()
    {
        if (!gameCantinuePanelShow)
        {
            gameCantinuePanelShow = true;
            gameContinued = false;
            gamePaused = true;
            PlayerController.instance.boat.GetComponent<BoatManager>().boatStop = true;
            StartCoroutine(startContinueGameFiller(timeContinuePanelTimerFiller, timeContinuePanel));
            

          

            timeContinuePanel.SetActive(true);
         
        }
    }


    public void showLifeContinueGame()
    {
        if (!gameCantinuePanelShow)
        {
            gameCantinuePanelShow = true;
            gameContinued = false;
            gamePaused = true;
            PlayerController.instance.boat.GetComponent<BoatManager>().boatStop = true;
            StartCoroutine(startContinueGameFiller(lifeContinuePanelTimerFiller, lifeContinuePanel));
            GameManager.instance.stopTime = true;

           
            lifeContinuePanel.SetActive(true);
           
        }
    }






    /// <summary>
    /// Costs one diamond. With none, it shows the error and sets continuePurchase, which freezes
    /// the countdown while the panel stays up. On success, it saves the new diamond total and
    /// clears the pause flags. Setting gameContinued ends the countdown loop in
    /// startContinueGameFiller, and the filler is reset for the next time the panel opens.
    /// </summary>
    public void sharkContinueGame()
    {
        if(totalDiamonds < 1)
        {
            diamondsError.SetActive(true);
            continuePurchase = true;
            return;
        }
        totalDiamonds--;
        // Saves totalCoins as it stands; this level's earnedCoins are not in it yet and are added
        // only by the end screens.
        DataBaseManagement.instance.setCoinsAndDiamonds(totalCoins, totalDiamonds);
        sharkContinuePanel.SetActive(false);

        gameContinued = true;
        gamePaused = false;
        PlayerController.instance.boat.GetComponent<BoatManager>().boatStop = false;
        gameCantinuePanelShow = false;
        GameManager.instance.stopTime = false;
        PlayerController.instance.resetGame();
        sharkContinuePanelTimeFiller.fillAmount = 0;
    }

    public void timeContinueGame()
    {
        if (totalDiamonds < 1)
        {
            diamondsError.SetActive(true);
            continuePurchase = true;
            return;
        }
        totalDiamonds--;
        DataBaseManagement.instance.setCoinsAndDiamonds(totalCoins, totalDiamonds);
        timeContinuePanel.SetActive(false);

        gameContinued = true;
        gamePaused = false;
        gameCantinuePanelShow = false;
        PlayerController.instance.boat.GetComponent<BoatManager>().boatStop = false;
        // Restarts the clock at half the level time, for example 60 when levelTime is 120.
        GameManager.instance.initialTime = GameManager.instance.levelTime / 2f;
        GameManager.instance.stopTime = false;
        if (playerDead)
        {
            PlayerController.instance.resetGame();
        }
        if (PlayerController.instance.sniperButton.activeInHierarchy)
        {
            PlayerController.instance.boat.GetComponent<BoatManager>().enabled = true;
        }

        timeContinuePanelTimerFiller.fillAmount = 0;
    }

    public void lifeContinueGame()
    {
        if (totalDiamonds < 1)
        {
            diamondsError.SetActive(true);
            continuePurchase = true;
            return;
        }
        totalDiamonds--;
        DataBaseManagement.instance.setCoinsAndDiamonds(totalCoins, totalDiamonds);
        lifeContinuePanel.SetActive(false);
        gameContinued = true;
        gamePaused = false;
        gameCantinuePanelShow = false;
        PlayerController.instance.boat.GetComponent<BoatManager>().boatStop = false;
        // A life continue always leaves exactly one life, whatever the count was before.
        totalLifes = 1;
        lifeDisplayText.text = totalLifes.ToString();
        GameManager.instance.stopTime = false;
        if (playerDead)
        {
            PlayerController.instance.resetGame();
        }
        lifeContinuePanelTimerFiller.fillAmount = 0;
    }







    /// <summary>
    /// The ad preference OWSADS decides the path: at 0 an interstitial is requested, otherwise the
    /// no-ads buttons are hidden. Play then stops, the player controls are hidden and
    /// Time.timeScale goes back to 1. This level's coins are added to the stored total and saved
    /// before the panel appears.
    /// </summary>
    public void showGameOver(){
		gameOver = true;
        gamePaused = true;
        if(PlayerPrefs.GetInt("OWSADS") == 0)
        {
            GameAdds.instance.admobInterstitial();
        }
        else
        {
            levelSuccesNoAdsButton.SetActive(false);
            levelFailedNoAdsButton.SetActive(false);
        }
        
        SoundManager.instance.stopBoatMovingSound();
        SoundManager.instance.makeGameOverSound ();
        BoatManager.instance.boatStop = true;
        hidePlayerObjects();
            Time.timeScale = 1;



        earnedLevlFailedCoins.text = earnedCoins.ToString();
         totalCoins += earnedCoins;
         updateCoinsAndDiamonds(totalCoins, totalDiamonds);
        totalCoinsObject.SetActive(true);
        totalDiamondsObject.SetActive(true);

        gameOverPanel.SetActive(true);


       

    }


    public void increseLife(int li){
		totalLifes += li;

	}

    public void selectShootSuccessText(){
        shootText.SetActive(true);
        // Random.Range with int arguments excludes the upper bound, so any index is valid. The
        // array must not be empty: Random.Range(0, 0) returns 0, and indexing an empty array
        // throws.
        shootText.GetComponent<Text>().text = shootSuccessText[UnityEngine.Random.Range(0, shootSuccessText.Length)];

    }


    public void selectShootFailText()
    {
        print("YEs fail");
        shootText.SetActive(true);
        shootText.GetComponent<Text>().text = shootFailText[UnityEngine.Random.Range(0, shootFailText.Length)];

    }

    /// <summary>
    /// A missed shot costs a life unless the hitted flag was set since the last check. Reaching
    /// zero lives outside build index 0 opens the life continue panel.
    /// </summary>
    public void checkGameOver()
    {
        if(hitted)
        {
            hitted = false;
         
        }
        else
        {
            loseLife();

        }
        if (totalLifes == 0)
        {
            
            if (SceneManager.GetActiveScene().buildIndex != 0)
            {
                showLifeContinueGame();
                return;
            }
          
        }
       
    }


    public void AsActionCameraCompleted()
    {
        print("As Action Completed On GameUI");
        // A completed level is not offered a life continue.
        if (totalGain == totalTarget)
        {
            showLevelCompleted();
        }
     



        else if (totalLifes == 0)
        {

            if (SceneManager.GetActiveScene().buildIndex != 0)
            {
                showLifeContinueGame();
            }
        }
    }


    public int checkHiscore(int cS)
    {
        return 0;
    }

    IEnumerator hideShootStatusText()
    {
        yield return new WaitForSeconds(0.2f);
        shootText.SetActive(false);


    }

    public void hidePlayerObjects()
    {
        zoomButton.SetActive(false);
        zoomBackground.SetActive(false);
        fireButton.SetActive(false);
        gun.SetActive(false);
   

    }

    /// <summary>
    /// Ends play and shows the completion pop-up. A true result from levelCompleted() adds earned
    /// plus bonus coins and the bonus diamonds; otherwise only earned coins are added and the
    /// bonuses read zero. For example, 50 earned with a bonus of 100 coins and 2 diamonds adds 150
    /// coins and 2 diamonds; the other branch adds just 50. Level 20 also opens the congratulations
    /// window.
    /// </summary>
    public void showLevelCompleted()
    {
        gameOver = true;
        gamePaused = true;
        int forCurrentLevel = DataBaseManagement.instance.currentLevel;

        if(forCurrentLevel == 20)
        {
            congratsWindow.SetActive(true);
        }
        levelCompletedText.text = "Level " + forCurrentLevel + " Completed";
        PlayerController.instance.boat.GetComponent<BoatManager>().enabled = false;
        if (PlayerPrefs.GetInt("OWSADS") == 0)
        {
            GameAdds.instance.admobInterstitial();
        }
        else
        {
            levelSuccesNoAdsButton.SetActive(false);
            levelFailedNoAdsButton.SetActive(false);
        }
        SoundManager.instance.stopBoatMovingSound();
        SoundManager.instance.makeGameOverSound();

      
        bool levelStatus = DataBaseManagement.instance.levelCompleted();
        totalCoinsObject.SetActive(true);
        totalDiamondsObject.SetActive(true);

        if (levelStatus)
        {
          
            print("Level Success");
            totalCoins += earnedCoins + bonusCoins;
            totalDiamonds += bonusDiamonds;
           
            updateCoinsAndDiamonds(totalCoins, totalDiamonds);
            earnedLevelSuccessCoins.text = earnedCoins.ToString();
            bonusCoinsText.text = bonusCoins.ToString();
            bonusDiamondsText.text = bonusDiamonds.ToString();
            levelCompletedPopUp.SetActive(true);

        }
        else
        {
            totalCoins += earnedCoins;
           
            print("Level Again Playing");
            updateCoinsAndDiamonds(totalCoins, totalDiamonds);
            earnedLevelSuccessCoins.text = earnedCoins.ToString();
            bonusCoinsText.text = "0";
            bonusDiamondsText.text = " 0";
            levelCompletedPopUp.SetActive(true);

        }

    }

    /// <summary>
    /// Toggles the target panel and turns the arrow 180 degrees each way, so two clicks leave it as
    /// it was. Opening also starts closeSlider, which shuts the panel after 2 seconds if sliderOn
    /// is still set. The panel does nothing once the game is over.
    /// </summary>
    public void targetSlideButtonClick()
    {
        if (!gameOver)
        {
            if (!targetDisplayAnimator.GetBool("Show"))
            {
                targetDisplayAnimator.SetBool("Show", true);
                targetSlideButton.transform.Rotate(0, 0, -180);
                sliderOn = true;
                StartCoroutine(closeSlider());

            }
            else
            {
                targetDisplayAnimator.SetBool("Show", false);
                targetSlideButton.transform.Rotate(0, 0, 180);
                sliderOn = false;

            }
        }
    }



    /// <summary>
    /// Fills the timer at 0.2 per second unless a purchase is pending, so an untouched panel
    /// reaches 0.99 after about 4.95 seconds. At that point it hides the panel and calls
    /// showGameOver. The loop ends when gameContinued is set, either here or by a continue method.
    /// The gameOver check keeps showGameOver from running twice.
    /// </summary>
    IEnumerator startContinueGameFiller(Image timerFiller , GameObject   gameContinuePanel)
    {
        gameContinued = false;
        while (!gameContinued)
        {
            if (!continuePurchase)
            {
                timerFiller.fillAmount += (Time.deltaTime * 0.2f);
            }

            if (timerFiller.fillAmount > 0.99f && !gameOver)
            {
                gameContinuePanel.SetActive(false);
                gameContinued = true;
                showGameOver();
            }
            yield return 0;
        }
        yield return 0;
    }



    IEnumerator closeSlider(){
        yield return new WaitForSeconds(2);
        if (sliderOn)
        {
            sliderOn = false;
            targetDisplayAnimator.SetBool("Show", false);
            targetSlideButton.transform.Rotate(0, 0, 180);
        }

    }


    /// <summary>
    /// Only saves the values; the callers update totalCoins and totalDiamonds themselves first.
    /// </summary>
    public void updateCoinsAndDiamonds(int coins,int diamonds)
    {
        DataBaseManagement.instance.setCoinsAndDiamonds(coins,diamonds);
    }


    public void continuePanelTotalCoinsDisplay()
    {
        // All three panels show the diamond count, since continuing is paid in diamonds.
        sharkContinueCoisText.text = totalDiamonds.ToString();
        timeContinueCoinText.text = totalDiamonds.ToString();
        lifeContinueCoinText.text = totalDiamonds.ToString();
    }

    public void closeCantinueShop()
    {
        // Clearing this lets startContinueGameFiller resume filling the timer.
        continuePurchase = false;
    }


    public void moreGamesButtonClicked()
    {
        Chartboost.showMoreApps(CBLocation.Startup);

    }
}
