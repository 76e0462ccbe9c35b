using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton trigger on the player car that counts overtakes, and owns the panel showing the
/// remaining overtakes or kilometres for the level.
/// </summary>
public class PointCollider : MonoBehaviour
{
    // global variables
    public static PointCollider instance;//singleton variable to access the public values one script to another .
   
    public Text overtakeOrKmTxt;
    public Text overtakeOrKmVal;
    
    [SerializeField]
    private GameObject overtakeOrKm_panel;

    void Start()
    {
        //setting the particular screen from the start point
        if (instance == null)
        {
            // Only the first instance registers; a later copy keeps running but is never reached
            // through instance.
            instance = this;
        }

        //here we are access the runtime values which we got from level manager script .
        if (LevelManager.instance.tempisOverTakeLevel|| LevelManager.instance.tempisKmLevel)
        {
            // The panel is shown for overtake and km levels alike; only the label and value differ
            // below.
            overtakeOrKm_panel.SetActive(true);
        } 

        if (LevelManager.instance.tempisOverTakeLevel)
        {
            //when we get the overtake level as true then we assign the required data to the text and values based on the data gathered at runtime .
            overtakeOrKmTxt.text = "Remaining Overtake";
            // Starts at the full target; overtake() counts it down as enemies are passed.
            overtakeOrKmVal.text = LevelManager.instance.temptotalOvertakes.ToString();
        }
        else
        {
            if (LevelManager.instance.tempisKmLevel)
            {
                //when we get the km level as true then we assign the required data to the text and values based on the data gathered at runtime .
                overtakeOrKmTxt.text = "Remaining Km";
                overtakeOrKmVal.text = LevelManager.instance.temptotalKm.ToString();
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        // here we are overtake the others car at that point we will call our over take function 
        if (other.gameObject.tag == "Enemy")
        {
            // Fires when an enemy leaves the trigger, so each enemy counts once, as it drops
            // behind.
            overtake();
        }
    }
    private void overtake()
    {
        
        // Overtakes only count at full speed, so passing a car while slowing or braking earns
        // nothing.
        if (scroll.instance.Scrollingspeed>= scroll.instance.totalScrollingSpeed)
        {
            if (LevelManager.instance.tempisOverTakeLevel)
            {             
                // here on every over the enemy over take count will increases and the same count will update to the overtakename text
                Timer.instance.overTakeCount ++;
                // Shows target minus done, e.g. target 10 with 3 passed shows 7.
                overtakeOrKmVal.text = (LevelManager.instance.temptotalOvertakes - Timer.instance.overTakeCount).ToString();

                // here we check the count has reached the given overtack count  if yes we will call the level complete function .
                if (Timer.instance.overTakeCount == LevelManager.instance.temptotalOvertakes)
                {
                    // Freezes the game before the completion screen, so nothing more can happen
                    // behind it.
                    Time.timeScale = 0;
                    GameController.instance.levelComplete();
                    GameController.instance.gameOver = false;
                }
            }
            // Every full-speed pass adds a tenth of a second, on any level type, not only overtake
            // levels.
            Timer.instance.time += .1f;
            PlayerController.instance.popupText("+0.1s");
        }
    }
}
