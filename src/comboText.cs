using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton combo counter; each full-speed overtake refills the combo ring and raises the
/// multiplier, and reaching the level's combo target completes it.
/// </summary>
public class comboText : MonoBehaviour {
    public int comboCounter;
    public Text comboTxt;
    public static comboText instance;
    // Use this for initialization
    void Start () {
        // setting the particular screen from the start point
        if (instance == null)
        {
            instance = this;
        }

        // 1 means no combo; the first overtake shows 2x.
        comboCounter = 1;
	}

    void OnTriggerExit2D(Collider2D other)
    {
        // here we are overtake the others car at that point we will call our over take function 
        if (other.gameObject.tag == "Enemy")
        {
            combo();
        }
    }
    private void combo()
    {
        if (scroll.instance.Scrollingspeed >= scroll.instance.totalScrollingSpeed)
        {
            ProgressBar.instance.RoundProgressbar.SetActive(true);
            // The fill was just set to 1, so the check below always passes; ProgressBar drains it
            // and resets the counter when it empties.
            ProgressBar.instance.progressBarImgs[2].fillAmount = 1;//when we trigger the other car , the combo round progress bar will get on , for little time

            if (ProgressBar.instance.progressBarImgs[2].fillAmount != 0)
            {
                comboCounter += 1;
                comboTxt.text = "<b>" + comboCounter.ToString() + "x</b>";

                if (LevelManager.instance.tempisComboMax)
                {
                    // Equality works because the counter only grows by one at a time.
                    if (comboCounter == LevelManager.instance.temptotalmaxCombo)
                    {
                        Time.timeScale = 0;
                        GameController.instance.levelComplete();
                        GameController.instance.gameOver = false;
                    }
                }
            }
        }
    }
    }
