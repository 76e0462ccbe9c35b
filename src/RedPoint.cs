using System.Collections;
using UnityEngine;

/// <summary>
/// Progress marker that climbs at a rate tied to road speed; reaching the finish completes the
/// level and each checkpoint adds time.
/// </summary>
public class RedPoint : MonoBehaviour
{
    // Use this for initialization
    void Start()//Starting point 
    {
      StartCoroutine("redPointMove");// calling this coroutine to move the redpoint continuesley
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Finish")//here we are checking redpoint is reached finish point or not if yes the level is complete
        {
            // The warning tick is stopped before the freeze so it does not keep playing on the
            // completion screen.
            Timer.instance.TimerSound.Stop();
            Time.timeScale = 0;// setting the timeScale to zero ,so that every thing manipulates will be freezed
            StopCoroutine("redPointMove");// after reaching the finishpont you dont want to call coroutine you have to stop it bcz it will call coroutin everytimer , you have if the level is complete
            GameController.instance.levelComplete();
            // for calling the levelcomplete function make gamover = false and set the timeScale to 0.
            GameController.instance.gameOver = false;
           
        }


        if (target.tag == "TimeImg")//if the red point reached the time Gameobject it will give us the requried time to complete the level
        {
            // Both flags are reset so Timer recolours and animates again, whether the new total is
            // under or over ten seconds.
            Timer.instance.time += LevelManager.instance.tempCheckPointTime;//plus the player current time with the time we got through the red point
            Timer.instance.lessTenStatus = true;
            Timer.instance.greaterTenStatus = true;
            PlayerController.instance.popupText("+"+ LevelManager.instance.tempCheckPointTime.ToString() + "s");//To show the player he obtained the extra times
            target.GetComponent<Animator>().Play("checkPointScaleAnim");//Aniimation for adding the time
        }
   }

    /// <summary>
    /// Moves faster when the road scrolls faster; tempredPointSpeed divides it, so a larger value
    /// makes a longer track. It waits a fifth of a frame, so it steps every frame.
    /// </summary>
    IEnumerator redPointMove()// this coroutine moves the redpoint up according to the scrolling speed
    {
        while (true)
        {
            transform.Translate(Vector3.up * Time.deltaTime * scroll.instance.Scrollingspeed / LevelManager.instance.tempredPointSpeed);
            yield return new WaitForSeconds(Time.deltaTime * 0.2f);

        }

    }
}
