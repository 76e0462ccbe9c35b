/*
 * Controls road scroll speed, texture scrolling, the speedometer needle and engine sound, and
 * exposes throttle and brake state that other scripts read through the static instance. Start
 * picks a speedometer prefab, speed cap and needle factor from the selected screen, then either
 * runs AutoSpeed (throttle setting 0) or shows the Accelerator control. The four input handlers
 * only set flags, and Update applies them each frame to Scrollingspeed, the player's speed and the
 * sound's pitch and volume. canSpawn and spikedirectionstatus are read by the spawning and spike
 * scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class scroll : MonoBehaviour
{

    /// <summary>
    /// Scrollingspeed is the current speed and totalScrollingSpeed its cap; speedpointerSpeed
    /// scales the needle angle.
    /// </summary>
    public float Scrollingspeed, totalScrollingSpeed,speedpointerSpeed,fixedSpeed;
  
    /// <summary>
    /// Per-frame steps added to or taken from the car sound's volume and pitch.
    /// </summary>
    public float Volume =0.005f;
	public float Pitch =0.005f;
    /// <summary>
    /// scrollspeedStorage holds the speed at throttle release or brake press;
    /// tempTotalscrollingSpeed keeps the normal cap while ProgressBar's booster raises it.
    /// </summary>
    public float scrollspeedStorage,tempTotalscrollingSpeed;
    /// <summary>
    /// Read by spikespawn; spawning pauses while false.
    /// </summary>
    public bool canSpawn = true;
    public static scroll instance;
    float pos;
    public AudioSource carSound;
    /// <summary>
    /// 0 after a throttle release, 1 while braking; SpikeDirection uses it to pick its push rate.
    /// </summary>
    public int brackIdentityVal;
    private PlayerController playerController;
    public GameObject Accelerator;
    public GameObject smeter;
    public GameObject speedPointer;
    public bool brack;
    public bool buttonHeld;
    public bool spikedirectionstatus;
    // Use this for initialization
    [SerializeField]
    private GameObject[] speedometer;

    /// <summary>
    /// Set in Awake so other scripts' Start methods can already read scroll.instance.
    /// </summary>
    void Awake()
    {       
        // setting the particular screen from the start point
        if (instance == null)
        {
            instance = this;
        }

    }
    void Start () {
        speedpointerSpeed = 0;

        // Update uses playerController without a null check, so a Player-tagged object is needed.
        var player = GameObject.FindWithTag("Player");

        if (player != null)
        {
            playerController = player.GetComponent<PlayerController>();
        }
        if (playerController == null)
        {
            Debug.Log("Cannot find 'PlayerController' script");
        }

        // The selected screen picks the prefab, cap and needle factor, e.g. screen 2 gives cap
        // 1.41 and factor 0.5.
        if (UnityEngine.UI.Extensions.HorizontalScrollSnap.instance._currentScreen == 0)
        {
            smeter = Instantiate(speedometer[0], speedometer[0].transform.position, speedometer[0].transform.rotation) as GameObject;
            totalScrollingSpeed = 1.01f;
            speedpointerSpeed = 1f;
        }
        else if (UnityEngine.UI.Extensions.HorizontalScrollSnap.instance._currentScreen == 1)
        {
            smeter = Instantiate(speedometer[1], speedometer[1].transform.position, speedometer[1].transform.rotation) as GameObject;
            totalScrollingSpeed = 1.21f;
            speedpointerSpeed = 0.7f;

        }
        else if (UnityEngine.UI.Extensions.HorizontalScrollSnap.instance._currentScreen == 2)
        {
            smeter = Instantiate(speedometer[2], speedometer[2].transform.position, speedometer[2].transform.rotation) as GameObject;
            totalScrollingSpeed = 1.41f;
            speedpointerSpeed = 0.5f;
        }
        else
        {
            smeter = Instantiate(speedometer[3], speedometer[3].transform.position, speedometer[3].transform.rotation) as GameObject;
            totalScrollingSpeed = 1.61f;
            speedpointerSpeed = 0.4f;
        }

        if (PlayerPrefs.GetInt("throttle") == 0)
        {
            // Without throttle control, AutoSpeed accelerates the car by itself.
            Accelerator.SetActive(false);
            StartCoroutine("AutoSpeed");
        }
        else
        {
            Accelerator.SetActive(true);
        }
    }
    

    void Update()
    {
        // Keeps the speed between 0 and the cap before it is used this frame.
        Scrollingspeed = Mathf.Clamp(Scrollingspeed, 0, totalScrollingSpeed);

        // pos accumulates distance, and the texture offset scrolls the road, e.g. speed 1.0 for
        // one second shifts the offset by one full texture repeat.
        pos += Scrollingspeed * Time.deltaTime;

        Vector2 offset = new Vector2(0, pos);

       GetComponent<Renderer>().material.mainTextureOffset = offset;

        // At a standstill, sparks are turned off and the engine sound fades by one Pitch and
        // Volume step per frame.
        if (Scrollingspeed == 0)
        {
            playerController.leftSparkStatus = false;
            playerController.rightSparkStatus = false;
            if (DestroyOnContact.isAlive)
            {
                if (!(carSound.pitch < 0))
                {
                    carSound.pitch -= Pitch;
                }
                if (!(carSound.volume < 0))

                    carSound.volume -= Volume;
            }

        }
        // The player's own speed climbs 6 per second up to 24 while the road moves.
        if (Scrollingspeed >0.1f)
        {
            if (playerController.speed < 24)
            {
                playerController.speed += 6 * Time.deltaTime; 
            }
        }
        if (Scrollingspeed < 0)
        {
            playerController.speed =0;
            Scrollingspeed = 0;
        }
        // when you select the accelator
        if (buttonHeld)
        {
            if (DestroyOnContact.isAlive)
            {
                carSound.volume += Volume;
                if (carSound.pitch < 1)
                {
                  
                    carSound.pitch += Pitch;
                }
            }
            Scrollingspeed += .2f * Time.deltaTime;
            // The needle angle scales with speed, cap and factor, e.g. screen 0 at speed 0.5 gives
            // t = 0.505, about -91 degrees.
            speedPointer.transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, -180, Scrollingspeed * totalScrollingSpeed * speedpointerSpeed));

        }
        else
        {
            // In throttle mode, releasing the pedal slows the road by 0.2 per second.
            if (PlayerPrefs.GetInt("throttle") == 1)
            {
                if (!(playerController.speed < 0))
                {
                    playerController.speed -= 6 * Time.deltaTime;

                }
                if (Scrollingspeed > 0)
                {
                    Scrollingspeed -= .2f * Time.deltaTime;
                    if (DestroyOnContact.isAlive)
                    {
                        // The sound is lowered only while both pitch and volume are at least 0.5,
                        // so it never fades below that while coasting.
                        if(carSound.pitch >= 0.5&& carSound.volume >= 0.5)
                        {
                            carSound.pitch -= Pitch;
                        carSound.volume -= Volume;

                        }
                    }
                    speedPointer.transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, -180, Scrollingspeed * totalScrollingSpeed*speedpointerSpeed));
                }
            }
        }
                // Braking slows the road by 0.5 per second, faster than releasing the throttle.
                if (brack)
                {
            if (DestroyOnContact.isAlive)
            {
                if (carSound.pitch >= 0.5 && carSound.volume >= 0.5)
                {
                    carSound.pitch -= Pitch;
                    carSound.volume -= Volume;

                }
            }
            if (!(playerController.speed < 0))
            {
                playerController.speed -= 6 * Time.deltaTime;

            }

            if (Scrollingspeed > 0)
                    {

                        Scrollingspeed -= .5f * Time.deltaTime;
                        speedPointer.transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, -180, Scrollingspeed * totalScrollingSpeed * speedpointerSpeed));

                    }
                }
            
    }

        /// <summary>
        /// Accelerating stops the spike push, clears the brake and allows spawning.
        /// </summary>
        public void pressed(UnityEngine.EventSystems.BaseEventData eventData)
    {
        brack = false;
        buttonHeld =true;
        spikedirectionstatus = false;
        canSpawn = true;
    }


    /// <summary>
    /// Records the release speed for SpikeDirection and pauses spawning.
    /// </summary>
    public void notpressed(UnityEngine.EventSystems.BaseEventData eventData)
    {
        buttonHeld = false;
        spikedirectionstatus = true;
        brackIdentityVal = 0;
        scrollspeedStorage = Scrollingspeed;
        canSpawn = false;
        Debug.Log("notPressed");
    }
     /// <summary>
     /// Ignored during a power boost; in auto mode the AutoSpeed coroutine is stopped so the brake
     /// can take effect.
     /// </summary>
     public void Brackpressed(UnityEngine.EventSystems.BaseEventData eventData)
    {

        if (!ProgressBar.instance.isPowerBooster)
        {
            if (PlayerPrefs.GetInt("throttle") == 0)
            {
                StopCoroutine("AutoSpeed");
            }
            else
            {
                buttonHeld = false;
            }
            brack = true;
            spikedirectionstatus = true;
            brackIdentityVal = 1;
            scrollspeedStorage = Scrollingspeed;
            canSpawn = false;
        }
    }
    public void Bracknotpressed(UnityEngine.EventSystems.BaseEventData eventData)
    {
        if (PlayerPrefs.GetInt("throttle") == 0)
        {
            // Stopping first means only one AutoSpeed runs after the restart; waitostartspike then
            // re-enables spawning after 3 s.
            StopCoroutine("AutoSpeed");
            StartCoroutine("AutoSpeed");
            StartCoroutine("waitostartspike");

            brack = false;
            spikedirectionstatus = false;
        }
        else
        {
            // In throttle mode, releasing the brake keeps the spike push active, at the slower
            // release rate.
            spikedirectionstatus = true;
            brackIdentityVal = 0;
            brack = false;
        }
    }
    IEnumerator waitostartspike()
    {
        yield return new WaitForSeconds(3);
        canSpawn = true;
    }

    /// <summary>
    /// Raises speed by 0.2 per second along with the needle and engine sound; Brackpressed stops it
    /// and Bracknotpressed restarts it.
    /// </summary>
    IEnumerator AutoSpeed()
    {
        while (Scrollingspeed <= totalScrollingSpeed)
        {
             if (Scrollingspeed >= 0)
             {
                 Scrollingspeed += 0.2f * Time.deltaTime;
                speedPointer.transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, -180, Scrollingspeed * totalScrollingSpeed * speedpointerSpeed));
                if (DestroyOnContact.isAlive)
                {
                    carSound.volume += Volume;
                    if (carSound.pitch < 1)
                    {

                        carSound.pitch += Pitch;
                    }
                }
            }
            // Waits about one frame between steps.
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

}
