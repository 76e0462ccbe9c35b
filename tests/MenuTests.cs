/*
 * Drives the main menu, the car panel and their popups through Host clicks, key presses, page
 * swipes and simulated waits. Each test checks what the scene shows and what is written to
 * PlayerPrefs. Launch starts from a first run and Returning from a later one with the given
 * preference pairs; values passed to Launch do not outlast the first-run reset, as M1 shows.
 * Host.Wait steps past panel animations and the four-second scene change, so the wait lengths here
 * bracket those durations.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class MenuTests
{
    [Fact]
    public void M1_FirstLaunchResetsPreferencesOnceAndShowsScoresAndOwnedCars()
    {
        // The first-run reset leaves Level1 at 1, creates Level50 at 0 and shows 0 dollars, even
        // though totalDollar 500 and car1 were passed in.
        Launch("totalDollar", 500, "car1", 1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level50"));
        Assert.True(PlayerPrefs.HasKey("Level50"));
        Assert.Equal("0", Text("dollars"));

        Returning("highScore", 50, "lastScore", 20, "totalDollar", 12000, "totalGold", 3, "car2", 1);
        Assert.Equal(new[] { "50", "20", "12000", "3" }, new[] { Text("highScore"), Text("lastScore"), Text("dollars"), Text("gold") });
        Host.Click("play");
        Assert.Equal(new[] { "12000", "3" }, new[] { Text("carDollars"), Text("carGold") });
        // Owned car 2 (green) loses its lock and price and is drawn fully opaque. Unowned car 1
        // (red) keeps both and is drawn at half alpha.
        Assert.False(Shown("lock2") || Shown("price2"));
        Assert.Equal(1f, Get<Image>("carGreen").color.a);
        Assert.True(Shown("lock1") && Shown("price1"));
        Assert.Equal(0.5f, Get<Image>("carRed").color.a);
    }

    [Fact]
    public void M2_SoundAndMusicTogglesMuteTheOneClickSoundAndMusicKeptAcrossScenes()
    {
        Launch();
        GameObject music = Host.Find("music"), click = Host.Find("buttonSound");
        Host.Click("soundToggle");
        Host.Click("musicToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("isMuted"));
        Assert.Equal(1, PlayerPrefs.GetInt("isMusicMuted"));
        // One click on each toggle sets both mute flags and mutes the music and button-sound
        // sources.
        Assert.True(music.GetComponent<AudioSource>().mute && click.GetComponent<AudioSource>().mute);

        Host.Click("play");
        Host.Click("selectCar");
        Host.Click("back");
        Assert.Equal("Menu", Scene());
        // After a round trip to the level screen there is still exactly one music and one
        // buttonSound object, and the music is the same instance. Returning to the menu must not
        // create duplicates, and the toggles must reflect the stored mute flags.
        Assert.Single(Engine.Objects, g => g.name == "music");
        Assert.Single(Engine.Objects, g => g.name == "buttonSound");
        Assert.Same(music, Host.Find("music"));
        Assert.True(Get<Toggle>("soundToggle").isOn && Get<Toggle>("musicToggle").isOn);

        Host.Click("soundToggle");
        Host.Click("musicToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("isMusicMuted"));
        Assert.False(music.GetComponent<AudioSource>().mute || click.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void M3_SettingsAchievementsMoreGamesAndLinks()
    {
        Launch();
        Host.Click("settings");
        Assert.Equal("playSetting", Get<Animator>("settingPanel").state);
        Host.Click("settings");
        Assert.Equal("playSettingReturn", Get<Animator>("settingPanel").state);

        Host.Click("achievements");
        Assert.True(Shown("achievementPanel"));
        Assert.False(Shown("moreGames"));
        // A second click plays the return animation. The panel is still visible at 0.25 s and
        // hidden by 0.35 s, when the more-games button and the main panel come back.
        Host.Click("achievements");
        Assert.Equal("achivementPanelReturn", Get<Animator>("achievementPanel").state);
        Host.Wait(0.25f);
        Assert.True(Shown("achievementPanel"));
        Host.Wait(0.1f);
        Assert.False(Shown("achievementPanel"));
        Assert.True(Shown("moreGames") && Shown("mainPanel"));

        Host.Click("moreGames");
        Assert.True(Shown("moreGamesPanel"));
        // Output collects what the click writes, which must contain "OpenURL" followed by
        // Menu.MoreGamesLink.
        Assert.Contains("OpenURL " + Menu.MoreGamesLink, Output(() => Host.Click("moreGameLink")));
    }

    [Fact]
    public void M4_ControlChoiceStoresThrottleAndBringsTheMenuBack()
    {
        Launch();
        Host.Click("carControl");
        Assert.True(Shown("controlsPanel"));
        Assert.False(Shown("mainPanel") || Shown("settingPanel") || Shown("moreGames"));
        // Page 1 selects the second control scheme, stored as throttle 1; page 0 stores 0.
        Host.Page(1);
        Host.Click("selectControl");
        Assert.Equal(1, PlayerPrefs.GetInt("throttle"));
        Assert.Equal("throttleReturn", Get<Animator>("controlsPanel").state);
        // The controls panel hides only after its 0.3 s return animation, and the main and
        // settings panels then come back.
        Host.Wait(0.3f);
        Assert.False(Shown("controlsPanel"));
        Assert.True(Shown("mainPanel") && Shown("settingPanel"));

        Host.Click("carControl");
        Host.Page(0);
        Host.Click("selectControl");
        Assert.Equal(0, PlayerPrefs.GetInt("throttle"));
    }

    [Fact]
    public void M5_CarPanelShowsEachCarAndTheFreeCarOpensTheLevelScreen()
    {
        Launch();
        Host.Click("play");
        Assert.True(Shown("carPanel"));
        // Title and speed for each page, checked from the last page back to the first.
        string[] cars = { "White 80", "Red 100", "Green 120", "Blue 140" };
        for (int page = 3; page >= 0; page--)
        {
            Host.Page(page);
            Assert.Equal(cars[page], Text("carTitle") + " " + Text("carSpeed").Replace("Speed : ", ""));
        }
        Host.Click("rightArrow");
        // Each arrow is shown only when there is another car in its direction.
        Assert.True(Shown("leftArrow") && !Shown("rightArrow"));
        Host.Click("leftArrow");
        Assert.True(Shown("rightArrow") && !Shown("leftArrow"));
        Host.Click("selectCar");
        Assert.Equal("levelScreen", Scene());
    }

    [Fact]
    public void M5_LockedCarIsBoughtWhenAffordableElseCantBuyPanel()
    {
        Returning("totalDollar", 39999);
        Host.Click("play");
        Host.Page(1);
        Host.Click("selectCar");
        // Car 1 costs 39999 − 29999 = 10000. The purchase sets car1 and updates the lock, the
        // price, the opacity and both dollar labels.
        Assert.Equal(29999, PlayerPrefs.GetInt("totalDollar"));
        Assert.Equal(1, PlayerPrefs.GetInt("car1"));
        Assert.False(Shown("lock1") || Shown("price1"));
        Assert.Equal(1f, Get<Image>("carRed").color.a);
        Assert.Equal(new[] { "29999", "29999" }, new[] { Text("dollars"), Text("carDollars") });

        Host.Page(2);
        Host.Click("selectCar");
        // With 29999 left, car 2 is not affordable, so the can't-buy panel opens and car2 stays 0.
        Assert.True(Shown("carCantBuyPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("car2"));
        Host.Click("cantBuyOk");
        Assert.False(Shown("carCantBuyPanel"));

        Host.Page(1);
        Host.Click("selectCar");
        // Selecting a car that is already owned goes to the level screen without charging again.
        Assert.Equal("levelScreen", Scene());
        Assert.Equal(29999, PlayerPrefs.GetInt("totalDollar"));
    }

    [Fact]
    public void M6_EscapeClosesTheTopmostPanelElseOpensTheExitPrompt()
    {
        Launch();
        Host.Click("play");
        Host.Page(1);
        Host.Click("selectCar");
        // After Launch the player has no money, so car 1 cannot be bought.
        Assert.True(Shown("carCantBuyPanel"));
        // Each escape closes only the topmost open panel, in this order: can't-buy, the car panel,
        // achievements (with its toggle cleared), then more games.
        Host.Key("escape");
        Assert.False(Shown("carCantBuyPanel"));
        Assert.True(Shown("carPanel"));
        Host.Key("escape");
        Assert.False(Shown("carPanel"));
        Host.Click("achievements");
        Host.Key("escape");
        Assert.False(Shown("achievementPanel") || Get<Toggle>("achievements").isOn);
        Host.Click("moreGames");
        Host.Key("escape");
        Assert.False(Shown("moreGamesPanel"));

        Host.Click("carControl");
        Host.Key("escape");
        // The controls panel closes through its return animation rather than at once.
        Assert.Equal("throttleReturn", Get<Animator>("controlsPanel").state);
        Host.Wait(0.3f);
        Assert.False(Shown("controlsPanel"));

        // With no panel open, escape toggles the exit prompt. Its No button writes a store link
        // and closes the prompt, and Yes sets Application.quit.
        Host.Key("escape");
        Assert.True(Shown("exitPanel"));
        Host.Key("escape");
        Assert.False(Shown("exitPanel"));
        Host.Key("escape");
        Assert.Contains("OpenURL market://details?id=com.example.racinggame", Output(() => Host.Click("exitNo")));
        Assert.False(Shown("exitPanel"));
        Host.Key("escape");
        Host.Click("exitYes");
        Assert.True(Application.quit);
    }

    [Fact]
    public void M7_ChangeSceneHidesTheMenuAndLoadsPlayFourSecondsLater()
    {
        Launch();
        Brief(1);
        Host.Key("escape");
        Host.Click("quickRace");
        Assert.False(Shown("mainPanel"));
        // Quick race hides the main panel and plays the menu controller's sound. The Play scene
        // loads between 3.9 and 4.1 s later, with level 1's 40-second timer.
        Assert.True(Get<AudioSource>("menuController").isPlaying);
        Host.Wait(3.9f);
        Assert.Equal("Menu", Scene());
        Host.Wait(0.2f);
        Assert.Equal("Play", Scene());
        Host.Wait(0.1f);
        Assert.Equal("40.0", Text("timerText"));
    }
}
