using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StoryBlackShark : MonoBehaviour {


    public Animator sharkAnimator;                     //shark's animator component
    public bool sharkDead;                             //shark's dead state
    public bool eat;                                   //boat shaking state on being eaten
    public bool rotating;                              // shark rotation
    public float rotateSpeed = 5;
    public bool isMoving = true;
    public float attackSpeed = 16;                     
    public bool jump;

    public GameObject target;                           // boat
    public GameObject eatingBlood;                      // blood on eating
    public GameObject eatHero;                          // hero on eat stage
    public GameObject blackSharkPlayer;                 // shark eating
    public GameObject blackSharkDummyHero;              // dummy hero on enabling
    public StoryBoat storyBoat;                         // story boat
    public bool attackCameraEnabled;                    // attack camera enabled

    public GameObject[] jumpWaterSplash;                // water splash on jump
    public GameObject[] landWaterSplash;                 // water splash on land
    public ParticleSystem bodyWater;                    // water swipe swim body
    public ParticleSystem wingWater;                    // water swipe swim wing


	public AudioSource ScreamAus;
	public AudioClip playerScreamClip;


	void Start () {

        sharkAnimator = gameObject.GetComponent<Animator>();

        // The loop never sets start to false, so it runs every frame until the object is disabled
        // or destroyed.
        StartCoroutine(sharkUpdating());          // shark start

    }


	// Update is called once per frame
	void Update () {

        Attack();       //attack
    }




    // start shark movement
    IEnumerator sharkUpdating(){
        bool start = true;
        while (start)
        {
            if (!sharkDead){                // is shark not dead
                sharkMovingRandom();

                // Int Range excludes 8000, giving a chance of 10/8000 per frame. At 60 fps a turn
                // starts about every 13 s on average.
                if(Random.Range(0, 8000) < 10){        // generate random number
                StartCoroutine(shrakRotation());
            }
            }
            yield return 0;
        }
    }



    // move shark
    public void sharkMovingRandom(){
         
        if (isMoving) {
            transform.Translate(Vector3.forward * Time.deltaTime * attackSpeed);
        }

    }

    /// Roatate shark
    IEnumerator shrakRotation(){
        
        // Calls made while a turn is running are dropped, so turns never stack.
        if (!rotating) {
            rotating = true;
            // 250 frames at rotateSpeed 5 deg/s: at 60 fps that is about 4.2 s and 21 degrees.
            int count = 250;

            while(count > 0){
                count--;
                transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
                if (count == 0) {
                    rotating = false;
                }
                yield return 0;
            }
        }

    }






    /// <summary>
    /// Rotate shark towards target
    /// </summary>
    /// <param name="to"></param>
    public void rotateTowards(Vector3 to){
        Quaternion _lookRotation = Quaternion.LookRotation((to - this.transform.position).normalized);
                 // Each frame covers a share of the remaining angle (8 × deltaTime, about 0.13 at
                 // 60 fps), so the turn eases as the heading nears the target.
                 transform.rotation = Quaternion.Slerp(transform.rotation ,_lookRotation , Time.deltaTime * 8);
    }
    public void enableDummyHero(){
        blackSharkDummyHero.GetComponent<Animator>().SetBool("Fear", true);
    }
    public void enableEatingHero(){
        storyBoat.boatAnimator.SetBool("BoatShaking", true);
        blackSharkDummyHero.SetActive(false);
        eatHero.SetActive(true);
    }
    public void completeEating()
    {
        eatHero.SetActive(false);
        eatingBlood.SetActive(false);
        // Destruction is delayed 2 s, so the shark stays in the scene briefly after eating.
        Destroy(gameObject, 2f);
    }
    public void enableEatingBlood(){
        eatingBlood.SetActive(true);
    }



    // enable jump water splash, pauses/start swim water swipes
    IEnumerator jumpWaterSplashs(){
        wingWater.Stop();                           // stop wing water swipe
        bodyWater.Play();                           // play body water swipe
		playScreamSound();

        yield return new WaitForSeconds(0.1f);
        // Each splash array needs at least three entries with a ParticleSystem. Splashes fire at
        // 0.1, 0.3 and 0.4 s.
        jumpWaterSplash[0].GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.2f);
        jumpWaterSplash[1].GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.1f);
        jumpWaterSplash[2].GetComponent<ParticleSystem>().Play();
        yield return 0;
    }

    // water splash on land pauses/start swim water swipes
    IEnumerator landWaterSplashs(){
       
        yield return new WaitForSeconds(0.1f);
        landWaterSplash[0].GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.1f);
      
        landWaterSplash[1].GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.1f);
     
        landWaterSplash[2].GetComponent<ParticleSystem>().Play();
        yield return 0;
    }

    // shark falls in sea
    IEnumerator sharkFalling() {
        bool start = true;
        yield return new WaitForSeconds(5);
        while(start){
            // Sinks at 9 units/s after a 5 s wait. From y 0 it passes -90 in about 10 s, and then
            // the shark is destroyed.
            transform.Translate(Vector3.down * Time.deltaTime * 9);
            if(gameObject.transform.position.y < - 90){
                start = false;
                Destroy(gameObject);
            }
            yield return 0;
        }

       yield return 0;
    }

    //shark attacking
    public void Attack()
    {
        // Runs every frame. Once eat is set it stops for good, steering included.
        if (!eat && !sharkDead)
        {

            // While the boat is stopped, the other shark within 80 units cannot trigger the attack
            // again.
            if (Vector3.Distance(gameObject.transform.position, target.transform.position) < 80 && !storyBoat.stopMoving)
            {
                storyBoat.stopMoving = true;
                storyBoat.storyCamera.SetBool("Attack" , true);
                Story.instance.boatDriver.SetActive(false);
                Story.instance.DriverFear1.SetActive(true);

                storyBoat.blackShaksAttacked();
            }

            ///Eat boat
            if (Vector3.Distance(gameObject.transform.position, target.transform.position) < 50 && !eat)
            {
                isMoving = false;
                eat = true;
                sharkAnimator.SetBool("Attack", true);
            }


            rotateTowards(target.transform.position);
        }

    }


	// play player's scream
	public void playScreamSound(){
		ScreamAus.clip = playerScreamClip;
		ScreamAus.Play();

	}





}
