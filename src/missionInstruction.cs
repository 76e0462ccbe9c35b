/*
 * Runs the mission briefing scene. Start builds the mission text from the temp fields that
 * LevelManager filled when the level was chosen. The buttons then load the play scene or return to
 * the level screen, and Escape returns to the menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class missionInstruction : MonoBehaviour
{

    public static missionInstruction instance;
    [SerializeField]
    GameObject missionMainPanelenable;
    [SerializeField]
    Text missionDescText;
    [SerializeField]
    Text level_Txt;

    public string textForDolar;
    public string textForGold;

     void Start()
    {
        instance = this;
        level_Txt.text = LevelManager.instance.LoadedLevelNumber.ToString();
        // A "levelFinished<n>" value of 1 or 2 shows the newDollar reward, and any other value,
        // including an unset key, shows the dolar reward.
        if (PlayerPrefs.GetInt("levelFinished" + LevelManager.instance.LoadedLevelNumber) == 1)
        {
            textForDolar = LevelManager.instance.tempNewDollar.ToString();
        }
        else
            if (PlayerPrefs.GetInt("levelFinished" + LevelManager.instance.LoadedLevelNumber) == 2)
        {
            textForDolar = LevelManager.instance.tempNewDollar.ToString();
        }
        else
        {
            textForDolar = LevelManager.instance.tempDolar.ToString();
        }


        // The gold line is added to every mission type and wraps the gold amount in rich-text
        // color and bold tags.
        textForGold = "Complete The Mission " + LevelManager.instance.tempbeforeSecond + " Second Eearlier\n<Color=orange><b>" + LevelManager.instance.tempGold + "Gold Coin</b></Color>";

        // Only the first true flag in the order overtake, km, combo picks the text. If none is
        // set, the mission is simply to reach the finish in time.
        if (LevelManager.instance.tempisOverTakeLevel)
        {
            missionDescText.text = " MISSION  \n  Overtacke " + LevelManager.instance.temptotalOvertakes + " Car In "
                             + LevelManager.instance.temptime + " Second = <b><color=lime> $ " + textForDolar + " </color></b> \n " + textForGold;

        }
        else
        if (LevelManager.instance.tempisKmLevel)
        {
            missionDescText.text = " MISSION    \n  Ride " + LevelManager.instance.temptotalKm + " Km In "
                             + LevelManager.instance.temptime + " second = <b><color=lime>  $ " + textForDolar + "  </color></b> \n" + textForGold;

        }
        else
        if (LevelManager.instance.tempisComboMax)
        {
            missionDescText.text = " MISSION   \n  Reach " + LevelManager.instance.temptotalmaxCombo + " Max Combo In "
                             + LevelManager.instance.temptime + " Second = <b><color=lime>  $ " + textForDolar + " </color></b> \n" + textForGold;
        }


        else
        {
            missionDescText.text = " MISSION   \n  Reach Finish In Time = <b><color=lime> $" + textForDolar + " </color></b> \n  " + textForGold;
        }
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so the menu load is requested repeatedly
        // until the scene changes.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("menu");
        }
    }

    public void missionBtnOk()
    {

        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        // Resets the time scale to 1 if it is 0, so the play scene does not start paused.
        if (Time.timeScale == 0)
            Time.timeScale = 1;
        missionMainPanelenable.GetComponent<Animator>().enabled = true;
        // Starts the half-second animation timer and then immediately requests the play scene.
        StartCoroutine("missionPanelVisible");
        Application.LoadLevel("play");
    }
    public void cancelBtn()
    {
        
        Application.LoadLevel("levelScreen");
    }



    /// <summary>
    /// Appends the combining long stroke U+0336 after each character, so "ab" becomes a̶b̶ and an
    /// empty string stays empty.
    /// </summary>
    public string StrikeThrough(string s)
    {
        string strikethrough = string.Empty;
        foreach (char c in s)
        {
            strikethrough = strikethrough + c + '\u0336';
        }
        return strikethrough;
    }
    IEnumerator missionPanelVisible()
    {

        // Waits half a second so the enabled animator can play before the animator is turned off
        // again and the panel hidden.
        yield return new WaitForSeconds(0.5f);
        missionMainPanelenable.GetComponent<Animator>().enabled = false;
        missionMainPanelenable.SetActive(false);
        
    }
	
}
