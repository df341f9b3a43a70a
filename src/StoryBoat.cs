/*
 * Moves the cutscene boat forward every frame at movingSpeed unless stopMoving is set. Story's
 * coroutines and the shark's Attack also write that flag. When a shark calls blackShaksAttacked,
 * the boat waits five seconds, resumes at 150 and hands control to Story.startGamePart2Method,
 * which later calls disableFollwSharkMethod. That coroutine detaches both follow sharks, ramps the
 * boat back up, switches Story's cameraId to 6 with a fade, and stops the boat two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryBoat : MonoBehaviour
{

    public float movingSpeed = 5;
    public bool stopMoving;
    public bool stopRotating;
    public Animator storyCamera;
    public Animator boatAnimator;
    public GameObject followShark1;
    public GameObject followShark2;
    public GameObject heroRunning;

    public AudioSource boatAudioSource;
    public AudioClip boatStartingClip;
    public AudioClip boatMovingSpeed;
    // Start is called before the first frame update
    void Start()
    {
        stopMoving = false;
        stopRotating = false;
        playStartingBoatClip();

    }

    // Update is called once per frame
    void Update()
    {
        manageMoving();
    }


    // manage boat moving
    public void manageMoving()
    {
        if (!stopMoving)
        {
            // Translate is scaled by deltaTime, so at 150 the boat covers about 150 units per
            // second along its own forward axis.
            transform.Translate(Vector3.forward * Time.deltaTime * movingSpeed);

        }
    }

    public void blackShaksAttacked()
    {
        StartCoroutine(blackSharksAttack());
    }

    IEnumerator blackSharksAttack()
    {
        yield return new WaitForSeconds(5);
        Story.instance.DriverFear1.SetActive(false);
        Story.instance.DriverFear2.SetActive(true);
        stopMoving = false;
        movingSpeed = 150;
        playBoatSpeedClip();
        storyCamera.SetBool("Attack", false);
        boatAnimator.SetBool("BoatShaking", false);
        Story.instance.startGamePart2Method();
    }

    public void disableFollwSharkMethod()
    {
        StartCoroutine(disableFollowSharks());
    }

    IEnumerator disableFollowSharks()
    {
        yield return new WaitForSeconds(1.0f);
        // Drops the speed to 90 so that speedUpBoat can ramp it back. At 50 per second, going from
        // 90 to 150 takes about 1.2 seconds.
        movingSpeed = 90;
        followShark1.transform.parent = null;
        followShark1.GetComponent<FollowSharkMoving>().moveSpeed = 90f;
        followShark1.GetComponent<FollowSharkMoving>().decreaseSpeed();

        yield return new WaitForSeconds(0.5f);

        followShark2.transform.parent = null;
        followShark2.GetComponent<FollowSharkMoving>().moveSpeed = 90f;

        // Started without waiting, so the ramp runs alongside the remaining delays here.
        StartCoroutine(speedUpBoat());

        yield return new WaitForSeconds(2.5f);
        Story.instance.cameraId = 6;
        boatAudioSource.Stop();
        // Flips the current Fade flag instead of setting it, so each call asks for the opposite
        // fade.
        Story.instance.fadeInOutAnimator.SetBool("Fade", !Story.instance.fadeInOutAnimator.GetBool("Fade"));
        heroRunning.SetActive(true);


        yield return new WaitForSeconds(2.0f);
        stopMoving = true;
    }

    IEnumerator speedUpBoat()
    {
        while(movingSpeed < 150)
        {
            movingSpeed += Time.deltaTime * 50;
            yield return 0;
        }

        yield return 0;
    }


    // play start boat audio clip
    public void playStartingBoatClip()
    {
        boatAudioSource.clip = boatStartingClip;
        boatAudioSource.Play();
    }

    // play boat moving clip
    public void playBoatSpeedClip()
    {
        boatAudioSource.clip = boatMovingSpeed;
        boatAudioSource.Play();
    }
}
