using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Story : MonoBehaviour {
   

    public static Story instance;

    public GameObject skipButton;                   // skip cutscene
    public GameObject boatDriver;                   // boat driver
    public GameObject DriverFear1;                  // boat driver fear when shark attacks
    public GameObject DriverFear2;                  // boat driver fear after shark attack
    public GameObject parkingboat0;                 // hero is running
    public GameObject parkingBoat1;                 // boat driver
    public GameObject enterHero1;                   // hero on boat
    public GameObject EnterHero2;                   // hero on boat
    public GameObject EnterHero3;                   // hero on boat
    public GameObject storyCamera0;                 // camera on beach
    public GameObject storyCamera1;                 // camera on boat
    public GameObject storyCamera2;                 // camera on boat
    public GameObject storyCamera3;                 // camera on boat
    public GameObject storyCamera4;                 // camera on boat
    public GameObject storyCamera5;                 // camera on boat
    public GameObject storyCamera6;                 // camera on beach
    public GameObject boat;                         // boat
    public Animator fadeInOutAnimator;              // animator to fade on canvas
    public GameObject blackShark;                   // black shark
    public GameObject blackShark2;                  // second black shark
    public GameObject runningHero;                  // hero running on beach
    public GameObject mainCamera;                   // environment camera
    public GameObject fadeCanvas;                   // fade canvas
    public StoryBoat myStoryBoat;                   // start cutscene boat moving







    public int cameraId;



	/// <summary>
	/// instance is assigned before loadStory, so anything reached from it can already use
	/// Story.instance.
	/// </summary>
	void Start () {
        instance = this;                    // this script
        loadStory();                        // load story
        // GetInt returns 0 for a key never saved, so the skip button stays hidden until Help holds
        // a non-zero value.
        if (PlayerPrefs.GetInt("Help") == 0) {          // disable cutscene skip button
            skipButton.SetActive(false);
        }
	}
    // enable/disable cuscene cameras
    public void enabelCamera()
    {
        // Each case hides the previous shot's camera and shows the next, so stages must advance in
        // the order 0, 2, 3, 4, 5, 6, 7. There is no case 1, and any other value does nothing.
        switch (cameraId)
        {
            case 0:                 // beach camera
                storyCamera0.SetActive(false);
                parkingboat0.SetActive(false);
                parkingBoat1.SetActive(true);
                enterHero1.SetActive(false);
                EnterHero2.SetActive(false);
                EnterHero3.SetActive(false);
                storyCamera1.SetActive(true);
                // Enabling StoryBoat here runs its Start, which plays the engine-start clip and
                // begins its per-frame movement.
                boat.GetComponent<StoryBoat>().enabled = true;
                break;

                case 2:         // boat camera
                storyCamera1.SetActive(false);
                storyCamera2.SetActive(true);
                break;

                case 3:         // boat camera (inside boat)
                storyCamera2.SetActive(false);
                storyCamera3.SetActive(true);
                
                break;
                 case 4:         // boat camera
                storyCamera3.SetActive(false);
                storyCamera4.SetActive(true);
              
                break;

                 case 5:         // boat camera (inside boat)
                storyCamera4.SetActive(false);
                storyCamera5.SetActive(true);
             
               DriverFear2.SetActive(false);

                boatDriver.SetActive(true);
                break;

                 case 6:            // beach camera
                storyCamera5.SetActive(false);
                storyCamera6.SetActive(true);
                break;

            case 7:            // end cutscene
			
                storyCamera6.SetActive(false);
                runningHero.SetActive(false);
                MainUI.instance.playBGSound();
                 
                mainCamera.SetActive(true);
                break;
        }
    }


    
    // disable canvas
    public void disablebleCanvas()
    {
        // The canvas is hidden only after the final stage, because every earlier fade still needs
        // it.
        if(cameraId == 7)
        {
            fadeCanvas.SetActive(false);
        }
    }
    /// <summary>
    /// Timeline: shot 0 at 5 s, shot 2 at 8 s with the boat at 150, shot 3 at 12 s with the boat
    /// stopped, and shot 4 at 15 s when both sharks appear.
    /// </summary>
    IEnumerator startGamePart1()
    {
        yield return new WaitForSeconds(5);
        cameraId = 0;           // beach camera
        // cameraId is set before each toggle so that enabelCamera reads the new stage. Flipping
        // the bool instead of setting it reverses the fade direction on every call.
        fadeInOutAnimator.SetBool("Fade", !fadeInOutAnimator.GetBool("Fade")); 
        yield return new WaitForSeconds(3);
        cameraId = 2;          // cuscene camera id
        fadeInOutAnimator.SetBool("Fade", !fadeInOutAnimator.GetBool("Fade")); 

        myStoryBoat.movingSpeed = 150f;
        yield return new WaitForSeconds(4);
        cameraId = 3;          // cuscene camera id
        fadeInOutAnimator.SetBool("Fade", !fadeInOutAnimator.GetBool("Fade"));

        // Speed is set while stopped so the boat resumes at 50 when stopMoving clears.
        myStoryBoat.movingSpeed = 50;
        myStoryBoat.stopMoving = true;

        yield return new WaitForSeconds(3);
        cameraId = 4;          // cuscene camera id
        fadeInOutAnimator.SetBool("Fade", !fadeInOutAnimator.GetBool("Fade"));

        myStoryBoat.movingSpeed = 50;
        myStoryBoat.playBoatSpeedClip();
        myStoryBoat.stopMoving = false;
        blackShark.SetActive(true);             // enable black shark
        blackShark2.SetActive(true);                // enable second black shark
    }





    public void startGamePart2Method()
    {
        StartCoroutine(startGamePart2());
    }

    /// <summary>
    /// StoryBoat starts this after the attack ends. Three seconds later it cuts to shot 5 and
    /// releases the chasing sharks.
    /// </summary>
    IEnumerator startGamePart2()
    {
        yield return new WaitForSeconds(3);
       
        instance.cameraId = 5;          // cuscene camera id
        fadeInOutAnimator.SetBool("Fade", !fadeInOutAnimator.GetBool("Fade")); 
        myStoryBoat.followShark1.SetActive(true);
        myStoryBoat.followShark2.SetActive(true);
        myStoryBoat.disableFollwSharkMethod();
    }

    // skip media
    public void skipStory() {
        deactivateStory();
    }

    public void deactivateStory(){

        MainUI.instance.gameStarted = true;             // game started
        parkingboat0.SetActive(false);                  // hero running
        parkingBoat1.SetActive(false);
        enterHero1.SetActive(false);                    // hero entering boat
        EnterHero2.SetActive(false);
        EnterHero3.SetActive(false);
        storyCamera0.SetActive(false);                  // camera beach
        boat.SetActive(false);                          // boat
        mainCamera.SetActive(true);                     // enable main camera(environment view)
        // Deactivating the parent hides the whole story hierarchy and stops the coroutines running
        // on this object.
        gameObject.transform.parent.gameObject.SetActive(false);        // disable story
        MainUI.instance.playBGSound();                  // play background music sea
    }

    // load story 
    public void loadStory(){

        // The flag is written before the cutscene starts, so quitting midway still counts as seen
        // and later launches go straight to the game.
        if (PlayerPrefs.GetInt("Story") == 0) {
            PlayerPrefs.SetInt ("Story", 1);                    // story cuscene
            MainUI.instance.gameStarted = true;
            StartCoroutine(startGamePart1());


        } else {
            deactivateStory();
        }
    }
}
