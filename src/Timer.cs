using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Singleton countdown and distance counter; time running out opens the save-me panel, and reaching
/// the km target completes a km level.
/// </summary>
public class Timer : MonoBehaviour {

    // Use this for initialization
    public static Timer instance;
    //variables
    public float time;//for managing the time at the initial point of a level.
    [SerializeField]
    private Animator TimerAnimation;//animation to attract the user
    public AudioSource carSound, TimerSound;
    [SerializeField]
    private Text Timertxt,Kmtxt;//to set the text ,which will shown to the user about the current time left at that point 
    public int overTakeCount =0;//for counting the over takes and showing in the level text so that has user get gets more information about the currrent mission.
    private float kmSpeed;//to calculate the speed of the car
    // if this sttaus is false ,Km counter coroutine wont call .
    private bool kmCounterStatus = true;//to measure the flags in each level  


    //Timer statuses
    public bool lessTenStatus = true;//to set the timer when times reached less than 10 s
    public bool greaterTenStatus = true;//to set thr timer times is greater than 10 s

    private float km = 0.01f;
    public GameObject levelCompletePanel;

    void Start () {
       //setting the particular screen from the start point
        if (instance == null)
        {
            instance = this;
        }

        time = LevelManager.instance.temptime;//here we are geting the initial time from the level manager
        // Cleared until TimeCounter writes the first value.
        Timertxt.text = null;
        //coroutines for timer and km counters
        StartCoroutine("TimeCounter");
        StartCoroutine("KmCounter");
    }
  
    /// <summary>
    /// Distance only grows while the car moves; e.g. speed 1.0 with tempkmCountSpeed 1 adds 0.1 km
    /// per second.
    /// </summary>
    IEnumerator KmCounter()//calculation and managing the km in timer bar!
    {
        while (kmCounterStatus)
        {
            if (scroll.instance.Scrollingspeed > 0.01f)
            {
                kmSpeed = Time.deltaTime * scroll.instance.Scrollingspeed * LevelManager.instance.tempkmCountSpeed; // here we increases the time with scrollspeed ,so finally tis determine the appropriate KM.
                km += 0.1f * kmSpeed;
                //pushing the val to text ,which are shown in the KM bar timer
                Kmtxt.text = km.ToString("F");
                if (LevelManager.instance.tempisKmLevel)
                {
                    //assignthe value to kmval which is inthe remaining km session
                    PointCollider.instance.overtakeOrKmVal.text = (LevelManager.instance.temptotalKm - km).ToString("F");

                    //if the current speed of the car, reached the given km in a level , the levelcomplete call, and gameoveris false
                    if (km >= LevelManager.instance.temptotalKm)
                    {
                        // Clearing the flag ends this loop, so completion fires only once.
                        kmCounterStatus = false;
                        Time.timeScale = 0;
                        GameController.instance.levelComplete();
                        GameController.instance.gameOver = false;
                    }
                }
            }
            // The wait is shorter than a frame, so this runs about once per frame.
            yield return new WaitForSeconds(Time.deltaTime*0.1f);// we need the delaytime to acccess the kmcounter status value repeatedly
        }
    }
    /// <summary>
    /// Counts down in real frame time; once time drops below zero, stop() runs on every pass while
    /// the scale is zero.
    /// </summary>
    IEnumerator TimeCounter()//It ll decreases the values of TimerTxt strat times ,it ll calls the function greater or less than 10 s.
    {
        while (true)// here we tryto get current timer values repeatedly  
        {
            if (time >= 0)//until the play times overs ,we will manipulate the Time
            {
                time -= Time.deltaTime;
                    //pushing the val to text ,which are shown in the timer txt
                    Timertxt.text = time.ToString("F1");
                // Switches the look when time crosses about ten seconds; the flags make each
                // switch happen only once.
                checkTenSeconds();
                
            }
            else//if the time overs , the this function is called .
            { stop(); }
            
            yield return new WaitForSeconds(Time.deltaTime * 0.1f);
        }
    }

    public void checkTenSeconds()
    {
        // 9.9 and not 10, because the text shows one decimal place.
        if (time <= 9.9f)// when the timer reaches less than Ten Seconds this conditiond will be true .
        {
            if (lessTenStatus)// It wont repeatedly call wright effectnsand othe cscripts , only one it s called.
            {
                lessTen();
            }
        }
        else
        {
            if (greaterTenStatus)
            {
                GreaterTen();// when the timer reaches greater Ten Seconds this conditiond will be true .
            }
        }
    }
    /// <summary>
    /// Freezes the game and shows the save-me panel; ProgressBar ends the level if its countdown
    /// runs out.
    /// </summary>
    public void stop()//this function i for crossing the users save me panel,if you sucsess the save me panel you can continue the levels
    {
        TimerSound.Stop();
        Time.timeScale = 0;
        GameController.instance.saveMePanel.SetActive(true);
        GameController.instance.saveInstruction.gameObject.SetActive(true);
        ProgressBar.instance.progressBarImgs[3].gameObject.SetActive(true);
        GameController.instance.saveInstruction.Play("save_InstructionReturn");
        // The volume cut is skipped when the game is muted.
        if (PlayerPrefs.GetInt("isMuted") != 1)
        {
            scroll.instance.carSound.enabled = false;
            MyUnitySingleton.Instance.GetComponent<AudioSource>().volume = 0.5f;
        }

    }
    /// <summary>
    /// Warning state: green text, a pulse animation and the tick sound. It runs once until the flag
    /// is reset.
    /// </summary>
    public void lessTen()//In the current time screen the font size , text , are assined accrordigly as per condition.
    {
        lessTenStatus = false;
        TimerAnimation.Play("timerTextAnim");
        Timertxt.color = Color.green;
        TimerSound.Play();

    }
    /// <summary>
    /// Normal state once the time is back above ten seconds, for example after a checkpoint bonus.
    /// </summary>
    public void GreaterTen()//In the current time screen the font size , text , are assined accrordigly as per condition.
    {
        greaterTenStatus = false;
        Timertxt.color = Color.white;
        TimerAnimation.Play("idleTimerTextANim");
        TimerSound.Stop();

    }
}
