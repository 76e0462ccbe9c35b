using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Scene 1, levelScreen: the list of 50 levels; scene 2, missionPanel: the chosen level's briefing.
static class LevelScreen
{
    public static void Build()
    {
        LevelManager manager = Obj("levelManager").AddComponent<LevelManager>();
        Obj("interstualAdForLevel").AddComponent<InterstualAdForLevel>();
        levelSceenController controller = Obj("levelSceenController").AddComponent<levelSceenController>();
        GameObject canvas = Obj("canvas");
        Btn("back", canvas, controller.menu);

        manager.currentLevel_Img = new Sprite { name = "currentLevel" };
        manager.levelList = Levels();
        manager.MainPanel = Obj("scrollView", canvas).AddComponent<ScrollRect>();
        GameObject content = Obj("content", manager.MainPanel.gameObject);
        manager.contentPanel = content.AddComponent<RectTransform>();
        manager.levelButton = new GameObject[50];
        for (int i = 0; i < 50; i++)
        {
            GameObject button = Obj("level" + (i + 1), content, true, "LevelButton");
            button.AddComponent<RectTransform>().position = new Vector3(200 * (i % 5), -200 * (i / 5), 0);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            button.AddComponent<LevelButton>().LevelText = Txt("level" + (i + 1) + "Number", button);
            manager.levelButton[i] = button;
        }

        GameObject carRequire = Obj("carRequirePanel", canvas, false);
        Txt("carRequireText", carRequire, "Buy the car that this level needs first");
        Btn("carRequireClose", carRequire, manager.carRequirePanelOff);
        Btn("carRequireOk", carRequire, manager.car_Require_Panel_Off);
        Set(manager, "carRequirePanel", carRequire);
    }

    // The level list from levels.csv, one row a level; each level's time checkpoints are prefab
    // assets spread along the track between the red marker (y -5) and the finish (y 5).
    static List<LevelManager.Level> Levels()
    {
        List<LevelManager.Level> levels = new List<LevelManager.Level>();
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "levels.csv"));
        for (int row = 1; row < lines.Length; row++)
        {
            string[] v = lines[row].Split(',');
            Func<int, float> number = i => float.Parse(v[i], CultureInfo.InvariantCulture);
            int target = (int)number(2), count = (int)number(11);
            GameObject[] checkpoints = new GameObject[count];
            for (int k = 0; k < count; k++)
            {
                checkpoints[k] = Prefab("checkpoint" + (k + 1), "TimeImg");
                checkpoints[k].transform.position = new Vector3(0, -5 + 10f * (k + 1) / (count + 1), 0);
                checkpoints[k].AddComponent<SpriteRenderer>();
                checkpoints[k].AddComponent<Animator>();
                checkpoints[k].AddComponent<Collider2D>();
            }
            levels.Add(new LevelManager.Level
            {
                levelText = v[0],
                isOverTakeLevel = v[1] == "overtake",
                isKmLevel = v[1] == "km",
                isComboMax = v[1] == "combo",
                totalOvertakes = v[1] == "overtake" ? target : 0,
                totalKm = v[1] == "km" ? target : 0,
                totalmaxCombo = v[1] == "combo" ? target : 0,
                time = number(3),
                beforeSecond = (int)number(4),
                dolar = (int)number(5),
                newDollar = (int)number(6),
                gold = (int)number(7),
                redPointSpeed = number(8),
                kmCountSpeed = number(9),
                checkPointTime = number(10),
                checkpoints = checkpoints,
                IsTwoWay = v[12] == "1",
            });
        }
        return levels;
    }

    public static void BuildMission()
    {
        missionInstruction mission = Obj("missionInstruction").AddComponent<missionInstruction>();
        GameObject panel = Obj("missionPanel", Obj("canvas"));
        panel.AddComponent<Animator>().enabled = false;
        Set(mission, "missionMainPanelenable", panel);
        Set(mission, "level_Txt", Txt("levelNumber", panel));
        Set(mission, "missionDescText", Txt("missionText", panel));
        Btn("ok", panel, mission.missionBtnOk);
        Btn("cancel", panel, mission.cancelBtn);
    }
}
