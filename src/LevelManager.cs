/*
 * Builds the level-select screen from the inspector list of levels and hands the chosen level's
 * settings to later scenes. On Start it becomes the single persistent instance. FillList then
 * copies each level's settings onto the button whose index matches its number. It unlocks buttons
 * whose "Level<n>" pref is 1 and scrolls to the highest unlocked one. A click runs LoadLevel,
 * which checks the car requirements and copies the settings into the temp fields. It then loads
 * the mission scene, where missionInstruction reads those fields back from the instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// One entry per level; levelText must be the level number as a string, because FillList parses
    /// it to pick the button at index number minus one.
    /// </summary>
    [Serializable]
    public class Level
    {
        public string levelText;
        public int UnLocked;
        public bool IsInterectable;
        public bool isOverTakeLevel;
        public bool isKmLevel;
        public bool isComboMax;
        public bool IsTwoWay;
        public int beforeSecond;


        public int dolar;
        public int gold;
        public int newDollar;

        public int totalOvertakes;
        public int totalKm;
        public int totalmaxCombo;

        public float time;
        public float redPointSpeed;
        public float kmCountSpeed;
        public GameObject[] checkpoints;
        public float checkPointTime;
    }

    public static LevelManager instance;

    [SerializeField]
    private GameObject carRequirePanel;
    [HideInInspector]
    public int LastUnlockedLevel;
    public Sprite currentLevel_Img;   

    public RectTransform contentPanel;
    public ScrollRect MainPanel;
    
    public GameObject missionMainPanel;
    public GameObject missionInstructionPanel;


    /// <summary>
    /// Copies of the clicked level's settings, kept on this object so that scenes loaded afterwards
    /// can read them through the instance.
    /// </summary>
    public int tempDolar;
    public int tempGold;
    public int tempNewDollar;
    public bool tempIsInterectable;
    public bool tempisOverTakeLevel;
    public bool tempisKmLevel;
    public bool tempisComboMax;
    public bool tempIsTwoWay;
    public int tempbeforeSecond;

    public int temptotalOvertakes;
    public int temptotalKm;
    public int temptotalmaxCombo;

    public float temptime;
    public float tempredPointSpeed;
    public float tempkmCountSpeed;
    public float tempCheckPointTime;
    public GameObject[] Tempcheckpoints;

    public List<Level> levelList;
    public Transform spacer;
    public GameObject[] levelButton;

    public int LoadedLevelNumber;

    void Start()
    {
        MakeSingleton();
        FillList();
    }

    /// <summary>
    /// The newest manager replaces any previous one, destroying the older object. Because this runs
    /// in Start, code that reads instance earlier in the same frame may still reach the old
    /// manager.
    /// </summary>
    void MakeSingleton()
    {
        if (instance != null) Destroy(instance.gameObject);
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void FillList()
    {

        foreach (Level level in levelList)
        {
            // Level "3" maps to levelButton[2], so levelButton must have an entry for every listed
            // level number.
            LevelButton tempButton = levelButton[int.Parse(level.levelText) - 1].GetComponent<LevelButton>();


            #region checkpoint
            tempButton.LevelText.text = level.levelText;
            tempButton._Dolar = level.dolar;
            tempButton._Gold = level.gold;
            tempButton._newDollar = level.newDollar;

            tempButton._isOverTakeLevel = level.isOverTakeLevel;
            tempButton._isKmLevel = level.isKmLevel;
            tempButton._isComboMax = level.isComboMax;
            tempButton._time = level.time;
            tempButton._beforeSecond = level.beforeSecond;

            tempButton._totalOvertakes = level.totalOvertakes;
            tempButton._totalKm = level.totalKm;
            tempButton._totalmaxCombo = level.totalmaxCombo;

            tempButton._redPointSpeed = level.redPointSpeed;
            tempButton._kmCountSpeed = level.kmCountSpeed;
            tempButton._checkpoints = level.checkpoints;
            tempButton._checkPointTime = level.checkPointTime;
            tempButton._isTwoWay = level.IsTwoWay;
           
            // A missing key reads as 0, so levels never saved stay locked unless UnLocked and
            // IsInterectable are already set in the inspector. Locked buttons get their label
            // cleared, which hides the number.
            if (PlayerPrefs.GetInt("Level" + tempButton.LevelText.text) == 1)
            {
                level.UnLocked = 1;
                level.IsInterectable = true;
                // Keeps the last unlocked level in list order, so with an ascending list this is
                // the highest unlocked number.
                LastUnlockedLevel = int.Parse(tempButton.LevelText.text);
            }
            else
            {
                tempButton.LevelText.text = string.Empty;
            }

            tempButton.unlocked = level.UnLocked;
            tempButton.GetComponent<UnityEngine.UI.Button>().interactable = level.IsInterectable;
            

            #endregion

            // tempButton is declared inside the loop, so each listener captures its own button.
            // The level number is parsed from the label at click time, so it relies on the label
            // still holding the number.
            tempButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
                LoadLevel(int.Parse(tempButton.LevelText.text), tempButton._Dolar, tempButton._Gold, tempButton._newDollar, tempButton._isOverTakeLevel, tempButton._isKmLevel, tempButton._isComboMax, tempButton._time, tempButton._beforeSecond, tempButton._totalOvertakes,
                    tempButton._totalKm, tempButton._totalmaxCombo, tempButton._redPointSpeed, tempButton._kmCountSpeed, tempButton._checkpoints, tempButton._checkPointTime, tempButton._isTwoWay); });

        }

        // Indexes with LastUnlockedLevel - 1, so at least one level must be unlocked for this to
        // find a button.
        levelButton[LastUnlockedLevel - 1].GetComponent<Image>().sprite = currentLevel_Img;            
        AutoScroll(levelButton[LastUnlockedLevel - 1].GetComponent<RectTransform>());

        SaveAll();
    }

    /// <summary>
    /// Writes each tagged button's unlocked value under "Level" plus its label. This makes levels
    /// marked unlocked only in the inspector stay unlocked on later runs.
    /// </summary>
    void SaveAll()
    {
        GameObject[] levelButtons = GameObject.FindGameObjectsWithTag("LevelButton");

        foreach (GameObject obj in levelButtons)
        {
            LevelButton button = obj.GetComponent<LevelButton>();
            PlayerPrefs.SetInt("Level" + button.LevelText.text, button.unlocked);
        }
    }

    void LoadLevel(int PlayingLevelNumber, int dollar, int gold, int newDollar, bool isOverTakeLevel, bool isKmLevel, bool isComboMax, float time, int beforeSecond, int totalOvertakes,
        int totalKm, int totalmaxCombo, float redPointSpeed, float kmCountSpeed, GameObject[] checkpoints, float checkpointTime, bool isTwoWay)
    {
        // && binds tighter than ||, so levels 17 and up need "car1", levels 28 and up also need
        // "car2", and levels 38 and up also need "car3". For example, level 30 with car1 owned but
        // not car2 shows the panel and loads nothing.
        if (PlayingLevelNumber >= 17 && PlayerPrefs.GetInt("car1")!=1 || PlayingLevelNumber >=28 && PlayerPrefs.GetInt("car2") !=1|| PlayingLevelNumber >= 38 && PlayerPrefs.GetInt("car3") != 1)
        {
            carRequirePanel.SetActive(true);
        }
        else
        {
            #region tempfield
            tempDolar = dollar;
            tempGold = gold;
            tempNewDollar = newDollar;

            tempisOverTakeLevel = isOverTakeLevel;
            tempisKmLevel = isKmLevel;
            tempisComboMax = isComboMax;
            temptime = time;
            tempbeforeSecond = beforeSecond;

            temptotalOvertakes = totalOvertakes;
            temptotalKm = totalKm;
            temptotalmaxCombo = totalmaxCombo;

            tempredPointSpeed = redPointSpeed;
            tempkmCountSpeed = kmCountSpeed;
            Tempcheckpoints = checkpoints;
            tempCheckPointTime = checkpointTime;
            tempIsTwoWay = isTwoWay;

            LoadedLevelNumber = PlayingLevelNumber;
            // Also stores the chosen number under "lev" before the mission scene loads.
            PlayerPrefs.SetInt("lev", PlayingLevelNumber);
            ButtonSound.Instance.GetComponent<AudioSource>().Play();
            InterstualAdForLevel.instance.ShowInterstitial(0);
            LoadMissionPanel();
            #endregion
        }
    }

    public void LoadMissionPanel()
    {
        Application.LoadLevel("missionPanel");
    }   

    void AutoScroll(RectTransform obj)
    {
        // Forces a layout pass first so the positions read below reflect the current layout.
        Canvas.ForceUpdateCanvases();
        Vector2 v2 = contentPanel.anchoredPosition;

        // Sets the content's y to the vertical gap between the content and the target button, both
        // measured in the scroll view's local space, which scrolls the target into view.
        v2.y = MainPanel.transform.InverseTransformPoint(contentPanel.position).y - MainPanel.transform.InverseTransformPoint(obj.position).y ;
        contentPanel.anchoredPosition = v2;
    }

    public void carRequirePanelOff()
    {
        carRequirePanel.SetActive(false);
    }

    public void car_Require_Panel_Off()
    {
        carRequirePanel.SetActive(false);
    }
}
