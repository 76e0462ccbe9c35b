using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Singleton that drives the fill images and the rechargeable speed booster. The slots used here
/// are 0 the streak bar, 1 reset with it, 2 the combo ring, 3 the save-me countdown, 4 the booster
/// charge.
/// </summary>
public class ProgressBar : MonoBehaviour {

    public Image[] progressBarImgs;
    public static ProgressBar instance;
    public GameObject RoundProgressbar;
    public GameObject boosterProgressbar;
    public GameObject powerBoosterBtn;
    public bool isPowerBooster;
    public static float speedStorage;
    // Use this for initialization
    void Start () {
        // setting the particular screen from the start point
        if (instance == null)
        {
            instance = this;
        }


        progressBarImgs[0].fillAmount = 1;
        // Reaching this level unlocks the booster once, and the choice is stored in PlayerPrefs,
        // so it stays on for later levels.
        if (LevelManager.instance.LoadedLevelNumber == 36 && PlayerPrefs.GetInt("booster")== 0)//if user selected this level ,booster will activate
        {
            PlayerPrefs.SetInt("booster", 1);
        }

        if (PlayerPrefs.GetInt("booster") == 1)
        {
            boosterProgressbar.SetActive(true);
            // Started by its string name so StopCoroutine("fillBooster") can stop it later.
            StartCoroutine("fillBooster");
        }
    }
	
	// Update is called once per frame
	void Update () {

        //if user failed to crossed the level and if his save me panel is on ,thenallow him to double his coins and spin wheel
        if (GameController.instance.saveMePanel.activeSelf && !(progressBarImgs[3].fillAmount > 0))
        {
            // When the save-me countdown runs out while its panel is still open, the run ends as a
            // failure (gameOver true).
            GameController.instance.saveMePanel.SetActive(false);
            GameController.instance.gameOver = true;
            GameController.instance.levelComplete();
            // Refilled so the next save-me offer starts from full.
            progressBarImgs[3].fillAmount = 1;
        }
        
        //on increasing the combo count this methode is called
        if (progressBarImgs[2].fillAmount > 0)
        {
            // for making the progressbar to zero
            progressBarImgs[2].fillAmount -= 0.125f * Time.deltaTime;
            // Subtracted twice, so the ring drains at 0.25 per second and a full ring lasts about
            // 4 seconds after the last combo overtake.
            progressBarImgs[2].fillAmount -= 0.125f * Time.deltaTime;
        }
        else
        {
            RoundProgressbar.SetActive(false);// roundProgressbar will get offfrom the players gameobject
            // An empty ring ends the combo; the counter goes back to 1 so the next pass starts
            // again at 2x.
            comboText.instance.comboCounter = 1;//setting the combocounter val to 1 ,thus  comobo functionality will be turn off.
        }

        //here it controls the strame bar i.e., it will play the progressbar on fixed interval continuly .
        if (progressBarImgs[0].gameObject.activeSelf && progressBarImgs[0].fillAmount >= 0)
        {
            // IsActive also needs the parents to be active, so the bar pauses while the level
            // canvas is hidden.
            if (progressBarImgs[0].IsActive())//checking if the level canvas is active ,only then we conitnue to play the strame bar
            {
                // Drains at 0.125 per second, so a full bar empties in about 8 seconds.
                progressBarImgs[0].fillAmount -= 0.125f * Time.deltaTime;
            }
        }

    }

    /// <summary>
    /// Raises the top speed to 1.81 while the charge drains and saves the normal top speed so
    /// boosterOff can restore it.
    /// </summary>
    public void boosterPress()//Managing the functionality of booster when its is activated!
    {
        // Must be saved before the overwrite below, or the normal top speed is lost.
        scroll.instance.tempTotalscrollingSpeed = scroll.instance.totalScrollingSpeed;
        scroll.instance.totalScrollingSpeed = 1.81f;
        powerBoosterBtn.SetActive(false);
        StartCoroutine("emptyTheBooster");
        StopCoroutine("fillBooster");
        isPowerBooster = true;
        PlayerController.instance.progressBarRight.SetActive(true);
        PlayerController.instance.progressBarFrameRight.SetActive(true);
        PlayerController.instance.progressBarFrameLeft.SetActive(true);
        PlayerController.instance.progressBarLeft.SetActive(true);
        PlayerController.instance.RingEffect.SetActive(true);
        PlayerController.instance.boosterEffect.SetActive(true);
        // In throttle mode the accelerator is held for the player so the car really climbs to the
        // boosted speed.
        if (PlayerPrefs.GetInt("throttle")==1)
        {
            scroll.instance.brack = false;
            scroll.instance.buttonHeld = true;
        }
    }

    /// <summary>
    /// Runs when the charge empties and on an enemy hit; it restarts the charge coroutine and
    /// undoes boosterPress.
    /// </summary>
    public void boosterOff()
    {
        StartCoroutine("fillBooster");
        StopCoroutine("emptyTheBooster");
        isPowerBooster = false;
        // The current speed is set to the boosted limit first; the following line lowers the limit
        // and scroll.Update clamps the speed down next frame.
        scroll.instance.Scrollingspeed = scroll.instance.totalScrollingSpeed;
        scroll.instance.totalScrollingSpeed = scroll.instance.tempTotalscrollingSpeed;
        progressBarImgs[0].fillAmount = 1;
        progressBarImgs[1].fillAmount = 1;
        PlayerController.instance.progressBarRight.SetActive(false);
        PlayerController.instance.progressBarFrameRight.SetActive(false);
        PlayerController.instance.progressBarFrameLeft.SetActive(false);
        PlayerController.instance.progressBarLeft.SetActive(false);
        PlayerController.instance.RingEffect.SetActive(false);
        PlayerController.instance.boosterEffect.SetActive(false);
        if (PlayerPrefs.GetInt("throttle") == 1)
        {
            scroll.instance.buttonHeld = false;
        }
    }

    /// <summary>
    /// Charges in proportion to speed, but only above 0.4; e.g. at 1.0 it gains 0.1 per second,
    /// about 10 s to fill. A full bar shows the button and charging pauses until it is used.
    /// </summary>
    IEnumerator fillBooster()
    {
        while (true)
        {
            if (!powerBoosterBtn.activeSelf)
            {
                if (progressBarImgs[4].fillAmount < 1)
                {
                    if (scroll.instance.Scrollingspeed > 0.4f)
                    {
                        progressBarImgs[4].fillAmount += scroll.instance.Scrollingspeed * Time.deltaTime * 0.1f;
                    }
                }
                else
                {
                    powerBoosterBtn.SetActive(true);
                }
            }
            // Waits one frame per step, which keeps the rate per second right.
            yield return null;
        }
    }
    /// <summary>
    /// Drains at 0.2 per second, so a full charge gives about 5 s of boost.
    /// </summary>
    IEnumerator emptyTheBooster()
    {
        while (true)
        {
            if (progressBarImgs[4].fillAmount > 0)
            {
                progressBarImgs[4].fillAmount -= .2f * Time.deltaTime;
            }
            else
            {
                // boosterOff stops this coroutine by name, so the loop ends here.
                boosterOff();
            }
            yield return null;
        }

    }
}
