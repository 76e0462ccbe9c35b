using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Build;

// Scene 0, Menu: the title menu, settings, car choice, control choice and exit prompt.
public static class Menu
{
    public const string MoreGamesLink = "market://search?q=pub:ExampleGames";

    public static void Build()
    {
        Add<AudioSource>(Obj("music")).gameObject.AddComponent<MyUnitySingleton>();
        Add<AudioSource>(Obj("buttonSound")).gameObject.AddComponent<ButtonSound>();
        Add<UnlockLevels>(Obj("unlockLevels"));
        Add<InterstitialAdForPlay>(Obj("interstitialAdForPlay"));

        GameObject controller = Obj("menuController");
        Add<AudioSource>(controller);
        MenuScript menu = Add<MenuScript>(controller);
        GameObject canvas = Obj("canvas");

        GameObject carPanel = Obj("carPanel", canvas, false);
        GameObject mainPanel = Obj("mainPanel", canvas);
        GameObject settingPanel = Obj("settingPanel", canvas);
        GameObject controlsPanel = Obj("controlsPanel", canvas, false);
        GameObject gameTitle = Obj("gameTitle", canvas);
        GameObject achievementPanel = Obj("achievementPanel", canvas, false);
        GameObject moreGamesPanel = Obj("moreGamesPanel", canvas, false);
        foreach (GameObject animated in new[] { settingPanel, controlsPanel, gameTitle, achievementPanel }) Add<Animator>(animated);
        menu.panel_Button_controll_more = new[] { carPanel, mainPanel, settingPanel, controlsPanel, gameTitle, achievementPanel, moreGamesPanel };

        Txt("title", gameTitle, "Racing");
        Btn("play", mainPanel, menu.CarSelection);
        Btn("quickRace", mainPanel, menu.ChangeScene);
        menu.MoreGame = Btn("moreGames", mainPanel, menu.MoreGameList);
        menu.settingToggle = Tgl("settings", canvas, menu.setttingControll);
        menu.achievementToggle = Tgl("achievements", canvas, menu.AchievementToggle);
        Add<Animator>(menu.settingToggle.gameObject);
        Add<Animator>(menu.achievementToggle.gameObject);
        menu.btnMute = Tgl("soundToggle", settingPanel, menu.ToggleMute);
        menu.btnMusic = Tgl("musicToggle", settingPanel, menu.ToggleMuteMusic);
        menu.toggleCarControl = Tgl("carControl", settingPanel, menu.carControlls);
        Txt("achievementList", achievementPanel, "Achievements");
        Txt("moreGamesList", moreGamesPanel, "More games");
        Btn("moreGameLink", moreGamesPanel, () => menu.GotoLink(MoreGamesLink));

        Set(menu, "scores", new[] { Txt("highScore", mainPanel), Txt("lastScore", mainPanel), Txt("dollars", mainPanel),
            Txt("gold", mainPanel), Txt("carDollars", carPanel), Txt("carGold", carPanel) });

        // The car panel: a page scroller of four cars; the three to buy are faded, with a lock and a price.
        carTitleAndspeed title = Add<carTitleAndspeed>(carPanel);
        Set(title, "txtcarTitle", Txt("carTitle", carPanel, "White"));
        Set(title, "txtCarSPeed", Txt("carSpeed", carPanel, "Speed : 80"));
        HorizontalScrollSnap carScroller = Add<HorizontalScrollSnap>(Obj("carScroller", carPanel));
        carScroller.OnSelectionPageChangedEvent.AddListener(page => title.carTitleSndSpeedChange());
        GameObject[] locks = new GameObject[3], prices = new GameObject[3];
        string[] cars = { "White", "Red", "Green", "Blue" };
        for (int i = 0; i < 4; i++)
        {
            Image car = Add<Image>(Obj("car" + cars[i], carScroller.gameObject));
            if (i == 0) continue;
            car.color = new Color(1, 1, 1, 0.5f);
            locks[i - 1] = Obj("lock" + i, car.gameObject);
            prices[i - 1] = Txt("price" + i, car.gameObject, new[] { "10000", "30000", "60000" }[i - 1]).gameObject;
        }
        Set(menu, "PlayercarslockImage", locks);
        Set(menu, "txtCarsRupees", prices);
        btnOnOff arrows = Add<btnOnOff>(carPanel);
        Set(arrows, "leftBtn", Btn("leftArrow", carPanel, arrows.leftOff, false).gameObject);
        Set(arrows, "rightBtn", Btn("rightArrow", carPanel, arrows.rightOff).gameObject);
        Btn("selectCar", carPanel, menu.UnlockCar);

        // The control choice: page 0 drives by itself, page 1 has an accelerator.
        HorizontalScrollSnap controlScroller = Add<HorizontalScrollSnap>(Obj("controlScroller", controlsPanel));
        Txt("autoSpeed", controlScroller.gameObject, "Auto");
        Txt("throttle", controlScroller.gameObject, "Throttle");
        Btn("selectControl", controlsPanel, menu.ThrottleSelected);

        GameObject cantBuy = Obj("carCantBuyPanel", canvas, false);
        Txt("cantBuyText", cantBuy, "Not enough dollars");
        Btn("cantBuyOk", cantBuy, menu.car_Cant_Buy);
        Set(menu, "car_Cant_Buy_Panel", cantBuy);

        GameObject exit = Obj("exitPanel", canvas, false);
        Txt("exitText", exit, "Exit the game?");
        Btn("exitYes", exit, menu.Exit_Btn);
        Btn("exitNo", exit, menu.Exit_Btn_Cancel);
        Set(menu, "Exit_Panel", exit);
    }
}
