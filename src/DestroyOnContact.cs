/*
 * Handles an obstacle's trigger contacts. It scores once when it crosses a scoreLine and destroys
 * other Enemy-tagged objects it touches. When it is tagged Enemy and hits the Player, it cancels
 * an active booster, shows a short-lived explosion, reports the crash to GameController and
 * destroys itself. On later levels a carSide contact makes it slide briefly toward the player's x.
 * Each frame, Update copies the saved isMuted setting onto both sound objects' AudioSources.
 */
using UnityEngine;
using System.Collections;

public class DestroyOnContact : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every instance and read by scroll; while false, the
    /// sideways chase does nothing.
    /// </summary>
    public static bool isAlive = true;
    public GameObject playerExplosion;
    public GameObject pointSound;
    bool move;
    public static DestroyOnContact instance;
    /// <summary>
    /// Both flags start at 1 and are set to 2 after first use, so scoring and the chase each happen
    /// at most once per object.
    /// </summary>
    private int scorelineVal = 1;
    private int SpikeMovingVal = 1;
    // Use this for initialization
    void Start () {
        instance = this;
    }
    void Update()
    {
        if (PlayerPrefs.GetInt("isMuted") == 1)
        {
            pointSound.GetComponent<AudioSource>().mute = true;
            playerExplosion.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            pointSound.GetComponent<AudioSource>().mute = false;
            playerExplosion.GetComponent<AudioSource>().mute = false;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Needs the loaded level above 7, score above 10, a carSide contact, no earlier chase and
        // isAlive.
        if(LevelManager.instance.LoadedLevelNumber > 7 && GameController.instance.score > 10 && other.gameObject.tag == "carSide" && SpikeMovingVal == 1 && isAlive)
        {
            move = true;
            StartCoroutine("startMoving");
            // stopMoving clears move after 0.3 s, so the slide lasts about that long while the
            // startMoving loop keeps polling.
            StartCoroutine("stopMoving");
            SpikeMovingVal = 2;
            
        }
        if (other.gameObject.tag == "scoreLine" && scorelineVal == 1)
        {

            if (ProgressBar.instance.RoundProgressbar.activeSelf)
            {
                // While the combo ring is shown, the points equal the combo counter, e.g. a
                // counter of 3 adds 3; otherwise only 1 is added.
                GameController.instance.AddScore(comboText.instance.comboCounter);//here we are showing the score based on the combo
            }
            else
            {
                GameController.instance.AddScore(1);
            }
            Instantiate(pointSound);
            scorelineVal = 2;
        }
        if (other.gameObject.tag == "Enemy")
        {
            Destroy(other.gameObject);

        }
        if (other.gameObject.tag == "Player" && this.gameObject.tag == "Enemy")
        {
            if (ProgressBar.instance.isPowerBooster)
            {
                ProgressBar.instance.boosterOff();
            }
            if (!ProgressBar.instance.powerBoosterBtn.activeSelf)
            {
                // If the booster button is not yet offered, a crash empties the booster meter.
                ProgressBar.instance.progressBarImgs[4].fillAmount = 0;
            }
            GameObject explosion = Instantiate(playerExplosion, other.gameObject.transform.position, other.transform.rotation) as GameObject;
            // The explosion object removes itself after 0.5 s.
            Destroy(explosion, 0.5f);
            GameController.instance.CarEnemyCollision();
            Destroy(this.gameObject);
        }
    }
    IEnumerator startMoving()
    {
        while (true)
        {
            if (move && isAlive)
            {
                // Moves only along x, toward the player's x at 5 units per second, keeping its own
                // y.
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, new Vector3(PlayerController.instance.transform.position.x, this.transform.position.y, 0), 5 * Time.deltaTime);
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }

    }

    IEnumerator stopMoving()
    {
        yield return new WaitForSeconds(0.3f);
        move = false;
        
    }

    IEnumerator waitToFalse()
    {
        yield return new WaitForSeconds(0.3f);
        
    }

}
