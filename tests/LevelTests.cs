/*
 * Exercises the level-select screen and the mission briefing from start to finish. Each test
 * passes preference keys to Returning, moves through the menu with Host clicks and key presses,
 * then checks the shown text, button state, sprites, and the values in LevelManager and
 * PlayerPrefs. A level opens when its "LevelN" key is set. Choosing a level copies its targets
 * into LevelManager's temp fields before the mission panel opens. Brief(n) takes a test to level
 * n's briefing, as the levelNumber check shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class LevelTests
{
    [Fact]
    public void L1_UnlockedLevelsShowTheirNumberAndTheLastIsMarkedAndScrolledTo()
    {
        // Unlocking levels 2 to 7 makes 7 the highest open level. Level 8 therefore shows an empty
        // number and a disabled button, and only level 7 carries the currentLevel sprite. The list
        // is scrolled so its content sits at y = 200.
        Returning("Level2", 1, "Level3", 1, "Level4", 1, "Level5", 1, "Level6", 1, "Level7", 1);
        Host.Click("play");
        Host.Click("selectCar");
        Assert.Equal("7", Text("level7Number"));
        Assert.True(Get<Button>("level7").interactable);
        Assert.Equal("", Text("level8Number"));
        Assert.False(Get<Button>("level8").interactable);
        Assert.Equal("currentLevel", Get<Image>("level7").sprite.name);
        Assert.Null(Get<Image>("level6").sprite);
        Assert.Equal(200, LevelManager.instance.contentPanel.anchoredPosition.y);
        Assert.Equal(1, PlayerPrefs.GetInt("Level7"));
    }

    [Fact]
    public void L2_ChoosingALevelStoresItsSettingsAndOpensTheBriefing()
    {
        Returning("Level2", 1, "Level3", 1);
        Host.Click("play");
        Host.Click("selectCar");
        // Level 8 is locked here, so the click leaves the level screen in place; the level 3 click
        // then opens the briefing.
        Host.Click("level8");
        Assert.Equal("levelScreen", Scene());
        Host.Click("level3");
        Assert.Equal("missionPanel", Scene());
        Assert.Equal(3, PlayerPrefs.GetInt("lev"));
        LevelManager levels = LevelManager.instance;
        Assert.Equal(3, levels.LoadedLevelNumber);
        Assert.True(levels.tempisKmLevel);
        // Level 3's targets in field order: 3 km, 40 s, 5 s early, $700, $175, 1 gold,
        // tempredPointSpeed 2.5 and tempkmCountSpeed 2.
        Assert.Equal(new[] { 3f, 40, 5, 700, 175, 1, 2.5f, 2 }, new[] { levels.temptotalKm, levels.temptime, levels.tempbeforeSecond,
            levels.tempDolar, levels.tempNewDollar, levels.tempGold, levels.tempredPointSpeed, levels.tempkmCountSpeed });
    }

    [Fact]
    public void L2_LevelsNeedingACarOpenTheCarRequiredPanel()
    {
        Returning("Level17", 1, "Level28", 1, "car1", 1);
        Host.Click("play");
        Host.Click("selectCar");
        // Level 28 opens the car-required panel even though car1 is owned, and LoadedLevelNumber
        // stays 0. Level 17, under the same unlocks, goes straight to the briefing.
        Host.Click("level28");
        Assert.True(Shown("carRequirePanel"));
        Assert.Equal(0, LevelManager.instance.LoadedLevelNumber);
        Host.Click("carRequireClose");
        Assert.False(Shown("carRequirePanel"));
        Host.Click("level17");
        Assert.Equal("missionPanel", Scene());
    }

    [Fact]
    public void L3_BriefingShowsTheMissionAndItsButtonsAndEscapeLeave()
    {
        Returning("Level2", 1, "levelFinished2", 1);
        Brief(1);
        Assert.Equal("1", Text("levelNumber"));
        // The briefing text is matched exactly, spacing and spelling included, so any edit to that
        // string must also change this line.
        Assert.Equal(" MISSION   \n  Reach Finish In Time = <b><color=lime> $700 </color></b> \n  Complete The Mission 5 Second Eearlier\n<Color=orange><b>1Gold Coin</b></Color>",
            Text("missionText"));
        Host.Click("cancel");
        Assert.Equal("levelScreen", Scene());
        Host.Click("level2");
        Assert.StartsWith(" MISSION  \n  Overtacke 7 Car In 60 Second = <b><color=lime> $ 175 </color></b>", Text("missionText"));
        // Escape on the briefing returns to the Menu, and so do escape and the back button on the
        // level screen.
        Host.Key("escape");
        Assert.Equal("Menu", Scene());
        Host.Click("play");
        Host.Click("selectCar");
        Host.Key("escape");
        Assert.Equal("Menu", Scene());
        Host.Click("play");
        Host.Click("selectCar");
        Host.Click("back");
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void L3_BriefingTextForKmAndComboLevels()
    {
        Returning("Level3", 1, "Level4", 1);
        Brief(3);
        Assert.StartsWith(" MISSION    \n  Ride 3 Km In 40 second", Text("missionText"));
        Host.Click("cancel");
        Host.Click("level4");
        Assert.StartsWith(" MISSION   \n  Reach 3 Max Combo In 60 Second", Text("missionText"));
    }

    [Fact]
    public void L4_StrikeThroughMarksEachCharacter()
    {
        Returning();
        Brief(1);
        // StrikeThrough puts U+0336 after every character, so "ab" becomes four characters.
        Assert.Equal("a\u0336b\u0336", missionInstruction.instance.StrikeThrough("ab"));
    }
}
