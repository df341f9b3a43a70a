/*
 * Drives the main menu. It handles sound and music toggles saved as SC and MC in PlayerPrefs, and
 * the Escape exit panel. It fills the shop totals and buys scene, weapon and level unlocks,
 * charging the coins and diamonds held in UIDatabase. Panel changes requested by buttons are
 * queued through enablePanels and disablePanels. They are applied together when
 * fadeOutAnimationCompleted runs at the end of a fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;

public class MainUI : MonoBehaviour
{

    public UnityEngine.UI.Image soundButtonImage;
    public UnityEngine.UI.Image musicButtonImage;
    public AudioSource[] gameAudioSources;
    public UILevel uiLevelScript;
    public GameObject exitPanel;
    public GameObject fadeOutImage;
    public GameObject sceneSelectPanel;
    public GameObject sceneSelectCamera;
    public bool gameStarted;

    /// <summary>
    /// Panels waiting to be activated when the next fade completes.
    /// </summary>
    public System.Collections.Generic.List<GameObject> buttonClickEnablePanels = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<GameObject> buttonClickDisablePanels = new System.Collections.Generic.List<GameObject>();


    public static MainUI instance;
    public AudioSource canvasAudioSource;
    public AudioSource sharkSource;
    public AudioClip buttonClickSound;
    public AudioClip waterSplash;
    public AudioClip sharkRoar;
    public GameObject soundButton;
    public GameObject moreGamesButton;


    public bool loading;
    public float loadingSpeed = 1f;

    /// <summary>
    /// Scene number last chosen with sceneButtonClick; the same choice is saved as PLS.
    /// </summary>
    public int loadScene;

    public GameObject mainCamera;
    public GameObject levelWindow;
    public Animator settingAnimator;
    public GameObject background;



    public Text coinShopCoinText;
    public Text coinShopDiamondText;
    public Text diamondShopCoinText;
    public Text diamondShopDiamondText;
    public Text BonusCoinsText;
    public GameObject BonusReturnPanel;


    public GameObject coinsError;
    public GameObject diamondsError;

    public GameObject scene2BlankScreen;
    public GameObject scene3BlankScreen;


    public int unlockScene2Coins;
    public int unlockScene2Diamonds;
    public int unlockScene3Coins;
    public int unlockScene3Diamonds;

    public int unlockAllWeaponsDiamonds;
    public int unlockAllLevelsDiamonds;


    public AudioSource bgSource;
    public AudioClip bgclip;


    // Use this for initialization
    void Start()
    {
        Chartboost.cacheMoreApps(CBLocation.Startup);
        instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Defaults are written only when a key is missing, so the player's saved choices survive
        // restarts. Sound and music start on; PLS starts at 0.
        if (!PlayerPrefs.HasKey("SC"))
        {
            PlayerPrefs.SetInt("SC", 1);
        }

        if (!PlayerPrefs.HasKey("MC"))
        {
            PlayerPrefs.SetInt("MC", 1);
        }

        if (!PlayerPrefs.HasKey("PLS"))
        {
            PlayerPrefs.SetInt("PLS", 0);
        }

        int forSC = PlayerPrefs.GetInt("SC");
        manageSoundImage(forSC);
        manageMusicImage(PlayerPrefs.GetInt("MC"));



    }

    // Update is called once per frame
    void Update()
    {
        // Escape is ignored while loading and while the background is hidden. A second press
        // closes an open exit panel. The panel opens only if the ad SDK did not take the back
        // press and shows no view of its own.
        if (Input.GetKeyDown(KeyCode.Escape) && !loading)
        {
            if (!background.activeInHierarchy)
            {

                return;
            }

            if (exitPanel.activeInHierarchy)
            {
                exitPanel.SetActive(false);

            }

            else if (!exitPanel.activeInHierarchy && !CBExternal.onBackPressed() && !CBExternal.isAnyViewVisible())
            {


                exitPanel.SetActive(true);


            }


        }
    }



    public void sceneButtonClick(int scene)
    {
        loadScene = scene;
        // PLS is read later by unlockallLevels to decide which scene's levels to unlock.
        PlayerPrefs.SetInt("PLS", scene);
		UIDatabase.instance.setUnlockLevelsValues(scene);

    }



    public void SoundButtonClicked()
    {

        int forSC = PlayerPrefs.GetInt("SC");

        // Only 1 counts as on; any other stored value is treated as off and becomes 1.
        if (forSC == 1)
        {
            PlayerPrefs.SetInt("SC", 0);
            manageSoundImage(0);
        }
        else
        {
            PlayerPrefs.SetInt("SC", 1);
            manageSoundImage(1);
        }
    }

    public void MusicButtonClicked()
    {

        int forMC = PlayerPrefs.GetInt("MC");

        if (forMC == 1)
        {
            PlayerPrefs.SetInt("MC", 0);
            manageMusicImage(0);
        }
        else
        {
            PlayerPrefs.SetInt("MC", 1);
            manageMusicImage(1);
        }
    }

    /// <summary>
    /// Status 1 shows the button at full opacity and sets every game audio source to volume 1. Any
    /// other status dims the button to alpha 0.35 and mutes those sources.
    /// </summary>
    public void manageSoundImage(int status)
    {
        if (status == 1)
        {
            soundButtonImage.color = new Color(1f, 1f, 1f, 1f);
            for (int i = 0; i < gameAudioSources.Length; i++)
            {
                gameAudioSources[i].volume = 1f;
            }
        }
        else
        {
            soundButtonImage.color = new Color(1f, 1f, 1f, 0.35f);
            for (int i = 0; i < gameAudioSources.Length; i++)
            {
                gameAudioSources[i].volume = 0;
            }
        }
    }

    public void manageMusicImage(int status)
    {
        if (status == 1)
        {
            musicButtonImage.color = new Color(1f, 1f, 1f, 1f);
            for (int i = 0; i < gameAudioSources.Length; i++)
            {
                bgSource.volume = 1f;
            }
        }
        else
        {
            musicButtonImage.color = new Color(1f, 1f, 1f, 0.35f);
            for (int i = 0; i < gameAudioSources.Length; i++)
            {
                bgSource.volume = 0;
            }
        }
    }

    public void quiteGame()
    {
        Application.Quit();
    }

    public void moreGamesButtonClicked()
    {
        Chartboost.showMoreApps(CBLocation.Startup);

    }


    public void makeButtonClickSound()
    {

        canvasAudioSource.clip = buttonClickSound;
        canvasAudioSource.Play();

    }

    public void makeWaterSplashSound()
    {
        canvasAudioSource.clip = waterSplash;
        canvasAudioSource.Play();
    }

    public void makeSharkRoar()
    {

        sharkSource.clip = sharkRoar;
        sharkSource.Play();

    }

    public void settingButtonClicked()
    {

        settingAnimator.SetBool("Open", !settingAnimator.GetBool("Open"));

    }

    public void enterToShop()
    {
        if (sceneSelectPanel.activeInHierarchy)
        {
            // The scene-select camera is hidden while the shop is open; closeCoinsAndDiamondsShop
            // turns it back on.
            sceneSelectCamera.SetActive(false);
        }
        // The array holds coins at index 0 and diamonds at index 1; both shops show the same
        // totals.
        int[] totalCoinsDiamonds = UIDatabase.instance.getTotalCoinsAndDiamonds();
        coinShopCoinText.text = totalCoinsDiamonds[0].ToString();
        diamondShopCoinText.text = totalCoinsDiamonds[0].ToString();

        coinShopDiamondText.text = totalCoinsDiamonds[1].ToString();
        diamondShopDiamondText.text = totalCoinsDiamonds[1].ToString();

    }

    public void closeCoinsAndDiamondsShop()
    {
        print("scene Camera is activating camere");
        if (sceneSelectPanel.activeInHierarchy) {
            sceneSelectCamera.SetActive(true);
        }
    }



    /// <summary>
    /// Checks coins first, then diamonds, and charges nothing unless both are enough. For example,
    /// with a cost of 500 coins and 5 diamonds and a balance of 600 and 3, the diamond error shows
    /// and nothing is taken. On success, the totals are saved, the scene button's cover is removed,
    /// the button becomes clickable, and the unlock is recorded. Values other than 2 and 3 do
    /// nothing.
    /// </summary>
    public void unlockScene(int sceneValue)
    {
        switch (sceneValue)
        {
            case 2:
                if (unlockScene2Coins > UIDatabase.instance.totalCoins)
                {
                    coinsError.SetActive(true);
                    sceneSelectCamera.SetActive(false);
                    return;
                }
                else
                {
                    if (unlockScene2Diamonds > UIDatabase.instance.totalDiamonds)
                    {
                        diamondsError.SetActive(true);
                        sceneSelectCamera.SetActive(false);
                        return;
                    }
                    else
                    {
                        UIDatabase.instance.totalCoins -= unlockScene2Coins;
                        UIDatabase.instance.totalDiamonds -= unlockScene2Diamonds;
                        UIDatabase.instance.setCoinsAndDiamonds(UIDatabase.instance.totalCoins, UIDatabase.instance.totalDiamonds);

                        scene2BlankScreen.SetActive(false);
                        scene2BlankScreen.transform.parent.GetComponent<Button>().interactable = true;
						UIDatabase.instance.scenUnlock (2);


                    }
                }
                break;
            case 3:
                if (unlockScene3Coins > UIDatabase.instance.totalCoins)
                {
                    coinsError.SetActive(true);
                    sceneSelectCamera.SetActive(false);
                    return;
                }
                else
                {
                    if (unlockScene3Diamonds > UIDatabase.instance.totalDiamonds)
                    {
                        diamondsError.SetActive(true);
                        sceneSelectCamera.SetActive(false);
                        return;
                    }
                    else
                    {
                        UIDatabase.instance.totalCoins -= unlockScene3Coins;
                        UIDatabase.instance.totalDiamonds -= unlockScene3Diamonds;
                        UIDatabase.instance.setCoinsAndDiamonds(UIDatabase.instance.totalCoins, UIDatabase.instance.totalDiamonds);

                        scene3BlankScreen.SetActive(false);
                        scene3BlankScreen.transform.parent.GetComponent<Button>().interactable = true;
						UIDatabase.instance.scenUnlock (3);

                    }
                }
                break;
        }
    }


    public void unlockAllWeapons()
    {
        if (unlockAllWeaponsDiamonds > UIDatabase.instance.totalDiamonds)
        {
            diamondsError.SetActive(true);
            sceneSelectCamera.SetActive(false);

        }
        else
        {
            UIDatabase.instance.totalDiamonds -= unlockAllWeaponsDiamonds;
            UIDatabase.instance.setCoinsAndDiamonds(UIDatabase.instance.totalCoins, UIDatabase.instance.totalDiamonds);

            // Only scenes whose unlock value is 0 or less are unlocked, so scenes already unlocked
            // are left as they are.
            if(UIDatabase.instance.getUnlockLevelValue(2) <= 0){
    
                    scene2BlankScreen.SetActive(false);
                    scene2BlankScreen.transform.parent.GetComponent<Button>().interactable = true;
                    UIDatabase.instance.scenUnlock(2);
              

            }
            if(UIDatabase.instance.getUnlockLevelValue(3) <= 0){
              

                    scene3BlankScreen.SetActive(false);
                    scene3BlankScreen.transform.parent.GetComponent<Button>().interactable = true;
                    UIDatabase.instance.scenUnlock(3);
                

            }

            // Brings the scene-select camera back, since the error path is not taken here.
            closeCoinsAndDiamondsShop();
        }
       
      
    }

    public void unlockallLevels()
    {
        
        if (unlockAllLevelsDiamonds > UIDatabase.instance.totalDiamonds)
        {
            diamondsError.SetActive(true);
           
            return;

        }
        else
        {
            // Counts the levels from the cleared count through 20, inclusive. The diamonds taken
            // are the price minus that count, and the count is shown on the bonus panel. For
            // example, with 5 levels cleared, remainLevels is 16, and a price of 50 takes 34
            // diamonds.
            int remainLevels = (20 - UIDatabase.instance.levelsCleared)+1;
            BonusCoinsText.text = remainLevels.ToString();
            UIDatabase.instance.totalDiamonds -= unlockAllLevelsDiamonds - remainLevels;
            UIDatabase.instance.setCoinsAndDiamonds(UIDatabase.instance.totalCoins, UIDatabase.instance.totalDiamonds);

			UIDatabase.instance.levelsUnlock(PlayerPrefs.GetInt("PLS"));
            uiLevelScript.unlockLevels(20);

            BonusReturnPanel.SetActive(true);

           


        }
    }




    public void playBGSound()
    {
        bgSource.clip = bgclip;
        bgSource.Play();
    }

    void OnApplicationPause(bool state)
    {
        print("OnMainUi Application Pause" + state);
     
        if (state)
        {
            // Story is set to 0 when the app pauses and to 1 when it resumes after gameStarted was
            // set; OnApplicationQuit also sets it to 0.
            PlayerPrefs.SetInt("Story",0);
        }
        if (!state && gameStarted)
        {
            PlayerPrefs.SetInt("Story", 1);

        }
    }

    public void enableFadeImage()
    {
        fadeOutImage.SetActive(true);
    }

    public void enablePanels(GameObject enablePanel)
    {
        buttonClickEnablePanels.Add(enablePanel);
    }

    public void disablePanels(GameObject disablePanel)
    {
        buttonClickDisablePanels.Add(disablePanel);
    }

    /// <summary>
    /// Disables run before enables, so a panel queued in both lists ends up active. Clearing both
    /// lists afterwards means each fade applies only the requests made since the previous fade.
    /// </summary>
    public void fadeOutAnimationCompleted()
    {
        GameObject[] activePanels = buttonClickDisablePanels.ToArray();
        GameObject[] enablePanels = buttonClickEnablePanels.ToArray();

        for (int i = 0; i <activePanels.Length ; i++)
        {
            activePanels[i].SetActive(false);
        }
        for (int i = 0; i < enablePanels.Length; i++)
        {
            enablePanels[i].SetActive(true);
        }
        buttonClickDisablePanels.Clear();
        buttonClickEnablePanels.Clear();

    }


    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("Story", 0);
    }

}
