/*
 * Runs the main menu. On start it restores saved progress and settings from PlayerPrefs into the
 * UI. After that it responds to button and toggle callbacks and to the Escape key. PlayerPrefs is
 * the shared state that it reads and writes: car ownership flags car1 to car3, currency totals,
 * scores, mute flags, the throttle choice and level unlock keys. Panels are addressed by index in
 * panel_Button_controll_more, and car buying and control choice depend on the current screen of
 * the HorizontalScrollSnap instance. Scenes change through LevelScreen, which shows an
 * interstitial and then loads the level screen, or through ChangeScene, which loads Play after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu controller whose running object is exposed through the static instance field, which is
/// assigned in Start.
/// </summary>
public class MenuScript : MonoBehaviour
{
    public Toggle settingToggle, btnMute, btnMusic, achievementToggle,toggleCarControl;
    /// <summary>
    /// Panels by index as used below: 0 is opened by CarSelection, 2 is animated by the settings
    /// toggle, 3 is opened by carControlls, 4 plays the title animations, 5 is opened by
    /// AchievementToggle and 6 by MoreGameList. Index 1 is hidden while controls are shown. The
    /// array needs at least seven elements.
    /// </summary>
    public GameObject[] panel_Button_controll_more;
    public Button MoreGame;
    public static MenuScript instance;
    public AnimationClip animclip;
    bool carSelectionPanelStatus = true;
    [SerializeField]
    GameObject[] PlayercarslockImage, txtCarsRupees;
    [SerializeField]
    Text[] scores;
    [SerializeField]
    GameObject car_Cant_Buy_Panel,Exit_Panel;
    int highScore, lastScore;
    /// <summary>
    /// Cleared while an Escape press is being handled and set back to true before Update returns.
    /// </summary>
    bool escBool;

    /// <summary>
    /// isMusicMuted is kept equal to the saved isMusicMuted flag by ToggleMuteMusic.
    /// </summary>
    public int isMuted, isMusicMuted;
    // Use this for initialization
    void Start()
    {

        escBool = true;
        instance = this;


        // Must run before any prefs are read, because on first launch it erases all PlayerPrefs;
        // the reads below then see the fresh defaults.
        ResetLevels();

        // Restores each car already bought, using the same visual steps that UnlockCar applies at
        // purchase time.
        if (PlayerPrefs.GetInt("car1") == 1)
        {
            PlayercarslockImage[0].SetActive(false);
            txtCarsRupees[0].SetActive(false);
            Color color = PlayercarslockImage[0].transform.parent.gameObject.GetComponent<Image>().color;
            color.a = 1f;
            PlayercarslockImage[0].transform.parent.gameObject.GetComponent<Image>().color = color;
        }
        if (PlayerPrefs.GetInt("car2") == 1)
        {
            PlayercarslockImage[1].SetActive(false);
            txtCarsRupees[1].SetActive(false);
            Color color = PlayercarslockImage[1].transform.parent.gameObject.GetComponent<Image>().color;
            color.a = 1f;
            PlayercarslockImage[1].transform.parent.gameObject.GetComponent<Image>().color = color;
        }
        if (PlayerPrefs.GetInt("car3") == 1)
        {
            PlayercarslockImage[2].SetActive(false);
            txtCarsRupees[2].SetActive(false);
            Color color = PlayercarslockImage[2].transform.parent.gameObject.GetComponent<Image>().color;
            color.a = 1f;
            PlayercarslockImage[2].transform.parent.gameObject.GetComponent<Image>().color = color;
        }
        // Missing keys read as 0, so a first launch shows zero scores and balances.
        highScore = PlayerPrefs.GetInt("highScore");
        lastScore = PlayerPrefs.GetInt("lastScore");

        scores[0].text = highScore.ToString();
        scores[1].text = lastScore.ToString();
        // Each currency is shown in two places; UnlockCar updates both dollar labels, 2 and 4,
        // together.
        scores[2].text = PlayerPrefs.GetInt("totalDollar").ToString(); 
        scores[3].text = PlayerPrefs.GetInt("totalGold").ToString();
        scores[4].text = PlayerPrefs.GetInt("totalDollar").ToString();
        scores[5].text = PlayerPrefs.GetInt("totalGold").ToString();
        Debug.Log("menuScript Start" + scores[2].text);
        ////////////////////----------Mute Sound and Music setting----------////////////
        if (PlayerPrefs.GetInt("isMuted") == 1)
            btnMute.isOn = true;
        else
            btnMute.isOn = false;

        // A saved flag of 1 sets the toggle on; any other value, including a missing key, sets it
        // off.
        if (PlayerPrefs.GetInt("isMusicMuted") == 1)
            btnMusic.isOn = true;
        else
            btnMusic.isOn = false;
    }

    void Update()
    {
        // Escape closes one layer per press, checked in a fixed order: the cannot-buy panel,
        // achievements (5), more games (6), controls (3), car selection (0), then the exit panel.
        // If none of these is open, it opens the exit panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Re-enabled first because opening several of these panels hides the MoreGame button.
            MoreGame.gameObject.SetActive(true); ///Enable the automatically disable Toggle button
            if (escBool == true)
            {
                escBool = false;
                if (car_Cant_Buy_Panel.activeSelf)
                {
                    escBool = true;
                    car_Cant_Buy_Panel.SetActive(false);
                }
                else if (panel_Button_controll_more[5].activeSelf)
                {
                    panel_Button_controll_more[5].SetActive(false);
                    // Turning the toggle off keeps it in step with the achievement panel that was
                    // just closed.
                    achievementToggle.isOn = false;
                    escBool = true;
                }
                else if (panel_Button_controll_more[6].activeSelf)
                {
                    panel_Button_controll_more[6].SetActive(false);
                    escBool = true;
                }
                else if (panel_Button_controll_more[3].activeSelf)
                {
                    // Closes the controls panel with the same return animations as
                    // ThrottleSelected. The panel itself is deactivated later by the coroutine.
                    escBool = true;
                    ButtonSound.Instance.GetComponent<AudioSource>().Play();
                    panel_Button_controll_more[2].SetActive(true);
                    settingToggle.gameObject.GetComponent<Animator>().Play("settingMainReturn");
                    achievementToggle.gameObject.GetComponent<Animator>().Play("achievementReturn");
                    panel_Button_controll_more[4].gameObject.GetComponent<Animator>().Play("gameTitleReturn");
                    panel_Button_controll_more[3].gameObject.GetComponent<Animator>().Play("throttleReturn");
                    StartCoroutine("WaitForFalseOfControlls");
                }

                else if (panel_Button_controll_more[0].activeSelf)
                {
                    panel_Button_controll_more[0].SetActive(false);
                    escBool = true;
                }
                else if (Exit_Panel.activeSelf)
                {
                    Exit_Panel.SetActive(false);
                    escBool = true;
                }
                else
                {

                    Exit_Panel.SetActive(true);
                }
                escBool = true;
            }
        }
    }
    /// <summary>
    /// Opens the given URL with Application.OpenURL.
    /// </summary>
    public void GotoLink(string link)
    {
        Application.OpenURL(link);
    }
    /// <summary>
    /// Runs once per install, guarded by the LevelSettings21 marker key. It wipes every pref,
    /// including cars, money and scores. It then unlocks Level1 and sets Level2 to Level50 to 0: i
    /// runs from 1 to 49 and writes Level(i+1). Last, it writes the marker.
    /// </summary>
    void ResetLevels()
    {
        int i = 1;
        if (!PlayerPrefs.HasKey("LevelSettings21"))
        {
            DeleteAll();
            PlayerPrefs.SetInt("Level1", 1);
            for (; i < 50; i++)
                PlayerPrefs.SetInt("Level" + (i + 1), 0);

            PlayerPrefs.SetInt("LevelSettings21", 1);
        }
    }
    void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
    public void Exit_Btn()
    {
        Application.Quit();
    }
    /// <summary>
    /// Closes the exit panel and opens a store page instead of quitting.
    /// </summary>
    public void Exit_Btn_Cancel()
    {
      Exit_Panel.SetActive(false);
      Application.OpenURL("market://details?id=com.example.racinggame");
    }
    /// <summary>
    /// Opens the controls panel (3), hides panels 1 and 2, turns off the settings and car-control
    /// toggles and plays the outgoing animations. ThrottleSelected and Escape undo this with the
    /// matching Return animations.
    /// </summary>
    public void carControlls()
    {
        MoreGame.gameObject.SetActive(false);
        panel_Button_controll_more[3].SetActive(true);
        panel_Button_controll_more[1].SetActive(false);
        settingToggle.isOn = false;
        toggleCarControl.isOn = false;
        settingToggle.gameObject.GetComponent<Animator>().Play("settingMain");
        panel_Button_controll_more[2].SetActive(false);
        achievementToggle.gameObject.GetComponent<Animator>().Play("achievement");
        panel_Button_controll_more[4].gameObject.GetComponent<Animator>().Play("gameTitle");

    }
    public void CarSelection()
    {
        // Any exception from the ad or UI calls is swallowed. Steps after the failing call are
        // skipped; for example, if ShowInterstitial throws, panel 0 is not opened.
        try
        {
            InterstitialAdForPlay.instance.ShowInterstitial(0);
            MoreGame.gameObject.SetActive(false);
            ButtonSound.Instance.GetComponent<AudioSource>().Play();
            settingToggle.isOn = false;
            panel_Button_controll_more[0].SetActive(true);

            carSelectionPanelStatus = true;
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Screen 0 is treated as an owned car and goes straight to the level screen. Screens 1 to 3
    /// map to car1 to car3 with prices 10000, 30000 and 60000. An owned car goes to the level
    /// screen. Otherwise the price is paid if totalDollar covers it, or the cannot-buy panel is
    /// shown. Other screen indices only log.
    /// </summary>
    public void UnlockCar()
    {

        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        if (HorizontalScrollSnap.instance._currentScreen == 0)
        {
            LevelScreen();
        }
        else if (HorizontalScrollSnap.instance._currentScreen == 1)
        {
            if (PlayerPrefs.GetInt("car1") == 0)
            {
                if (PlayerPrefs.GetInt("totalDollar") >= 10000)
                {
                    // Example: with 35000 dollars on screen 2, 35000 >= 30000, so the balance
                    // becomes 5000, car2 is set to 1 and both dollar labels show 5000.
                    PlayerPrefs.SetInt("totalDollar", PlayerPrefs.GetInt("totalDollar") - 10000);
                    PlayerPrefs.SetInt("car1", 1);
                    txtCarsRupees[0].SetActive(false);
                    PlayercarslockImage[0].SetActive(false);
                    Color color = PlayercarslockImage[0].transform.parent.gameObject.GetComponent<Image>().color;
                    color.a = 1f;
                    PlayercarslockImage[0].transform.parent.gameObject.GetComponent<Image>().color = color;
                    // A chained assignment refreshes both dollar labels from the stored balance.
                    scores[2].text = scores[4].text = PlayerPrefs.GetInt("totalDollar").ToString();
                }
                else
                {
                    Debug.Log("You Do Not Have Sufficient mony to Buy Car1.");
                    car_Cant_Buy_Panel.SetActive(true);
                }
            }
            else
            {
                LevelScreen();
            }

        }
        else if (HorizontalScrollSnap.instance._currentScreen == 2)
        {
            if (PlayerPrefs.GetInt("car2") == 0)
            {
                if (PlayerPrefs.GetInt("totalDollar") >= 30000)
                {
                    PlayerPrefs.SetInt("totalDollar", PlayerPrefs.GetInt("totalDollar") - 30000);
                    PlayerPrefs.SetInt("car2", 1);
                    txtCarsRupees[1].SetActive(false);
                    PlayercarslockImage[1].SetActive(false);
                    Color color = PlayercarslockImage[1].transform.parent.gameObject.GetComponent<Image>().color;
                    color.a = 1f;
                    PlayercarslockImage[1].transform.parent.gameObject.GetComponent<Image>().color = color;
                    scores[2].text = scores[4].text = PlayerPrefs.GetInt("totalDollar").ToString();
                }
                else
                {
                    Debug.Log("You Do Not Have Sufficient mony to Buy Car2.");
                    car_Cant_Buy_Panel.SetActive(true);
                }
            }
            else
                LevelScreen();
        }
        else if (HorizontalScrollSnap.instance._currentScreen == 3)
        {
            if (PlayerPrefs.GetInt("car3") == 0)
            {
                if (PlayerPrefs.GetInt("totalDollar") >= 60000)
                {
                    PlayerPrefs.SetInt("totalDollar", PlayerPrefs.GetInt("totalDollar") - 60000);
                    PlayerPrefs.SetInt("car3", 1);
                    txtCarsRupees[2].SetActive(false);
                    PlayercarslockImage[2].SetActive(false);
                    Color color = PlayercarslockImage[2].transform.parent.gameObject.GetComponent<Image>().color;
                    color.a = 1f;
                    PlayercarslockImage[2].transform.parent.gameObject.GetComponent<Image>().color = color;
                    scores[2].text = scores[4].text = PlayerPrefs.GetInt("totalDollar").ToString();
                }
                else
                {
                    Debug.Log("You Do Not Have Sufficient mony to Buy Car3.");
                    car_Cant_Buy_Panel.SetActive(true);
                }
            }
            else
                LevelScreen();
        }
        else
        {
            Debug.Log("no car");
        }
    }
    /// <summary>
    /// Plays the settings panel's open or close animation to match the toggle's new state.
    /// </summary>
    public void setttingControll()
    {
        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        if (settingToggle.isOn == true)
        {
            panel_Button_controll_more[2].GetComponent<Animator>().Play("playSetting");
        }
        else
        {
            panel_Button_controll_more[2].GetComponent<Animator>().Play("playSettingReturn");
        }
    }
    public void car_Cant_Buy()
    {
        car_Cant_Buy_Panel.SetActive(false);
    }
    /// <summary>
    /// Shows interstitial 1, then loads the scene named levelScreen.
    /// </summary>
    public void LevelScreen()
    {
        InterstitialAdForPlay.instance.ShowInterstitial(1);
        Application.LoadLevel("levelScreen");

    }

    /// <summary>
    /// Hides panels 0 and 1, plays this object's own AudioSource and starts the delayed load of
    /// Play.
    /// </summary>
    public void ChangeScene()
    {
        panel_Button_controll_more[1].SetActive(false);
        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        panel_Button_controll_more[0].SetActive(false);
        GetComponent<AudioSource>().Play();
        StartCoroutine(waitForStartGame());

    }
    /// <summary>
    /// Waits four seconds, then loads the Play scene.
    /// </summary>
    IEnumerator waitForStartGame()
    {
        yield return new WaitForSeconds(4);
        SceneManager.LoadScene("Play");
    }

    /// <summary>
    /// Saves throttle as 1 when the scroll snap is on screen 1 and 0 on any other screen. It then
    /// plays the same return sequence as Escape on the controls panel.
    /// </summary>
    public void ThrottleSelected()
    {
        if (HorizontalScrollSnap.instance._currentScreen == 1)
        {
            PlayerPrefs.SetInt("throttle", 1);
        }
        else
        {
            PlayerPrefs.SetInt("throttle", 0);
        }
        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        panel_Button_controll_more[2].SetActive(true);
        settingToggle.gameObject.GetComponent<Animator>().Play("settingMainReturn");
        achievementToggle.gameObject.GetComponent<Animator>().Play("achievementReturn");
        panel_Button_controll_more[4].gameObject.GetComponent<Animator>().Play("gameTitleReturn");
        panel_Button_controll_more[3].gameObject.GetComponent<Animator>().Play("throttleReturn");
        StartCoroutine("WaitForFalseOfControlls");
    }

    /// <summary>
    /// Writes isMuted only when the toggle differs from the saved value. Saved 0 with the toggle on
    /// gives 1, and saved 1 with the toggle off gives 0; otherwise nothing is written.
    /// </summary>
    public void ToggleMute()
    {
        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("isMuted") == 0)
        {
            if (btnMute.isOn == true)
            {
                PlayerPrefs.SetInt("isMuted", 1);
            }
        }
        else
        {
            if (btnMute.isOn == false)
            {
                PlayerPrefs.SetInt("isMuted", 0);
            }
        }
    }
    /// <summary>
    /// On opens achievement panel 5 and hides MoreGame. Off plays the panel's return animation and
    /// leaves deactivation to the coroutine.
    /// </summary>
    public  void AchievementToggle()
    {
        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        if (achievementToggle.isOn == true)
        {
            MoreGame.gameObject.SetActive(false);
            panel_Button_controll_more[5].SetActive(true);
        }
        else
        {
            MoreGame.gameObject.SetActive(true);
            panel_Button_controll_more[5].GetComponent<Animator>().Play("achivementPanelReturn");
            StartCoroutine("WaitForFalseOfControlls");

        }
    }
    /// <summary>
    /// The saved music flag and the isMusicMuted field are set to 1 when the toggle is on and 0
    /// when it is off.
    /// </summary>
    public void ToggleMuteMusic()
    {
        ButtonSound.Instance.GetComponent<AudioSource>().Play();
        if (btnMusic.isOn == true)
        {
            isMusicMuted = 1;
            PlayerPrefs.SetInt("isMusicMuted", isMusicMuted);
        }
        else if (btnMusic.isOn == false)
        {
            isMusicMuted = 0;
            PlayerPrefs.SetInt("isMusicMuted", isMusicMuted);
        }
    }
    /// <summary>
    /// Shared closer for Escape, ThrottleSelected and AchievementToggle. It shows MoreGame at once,
    /// then waits 0.3 seconds so the return animations can start. After the wait it hides panel 5
    /// if that panel is active; otherwise it hides controls panel 3 and shows panel 1.
    /// </summary>
    IEnumerator WaitForFalseOfControlls()
    {
        MoreGame.gameObject.SetActive(true);
        yield return new WaitForSeconds(.3f);
        if(panel_Button_controll_more[5].activeSelf)
        {
            panel_Button_controll_more[5].SetActive(false);
        }
        else
        {
            panel_Button_controll_more[3].SetActive(false);
            panel_Button_controll_more[1].SetActive(true);
        }
    }

    /// <summary>
    /// Opens the more-games panel, which Escape closes.
    /// </summary>
    public void MoreGameList()
    {
        panel_Button_controll_more[6].SetActive(true);
    }

}
