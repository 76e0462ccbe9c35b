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
        Obj("music").AddComponent<AudioSource>().gameObject.AddComponent<MyUnitySingleton>();
        Obj("buttonSound").AddComponent<AudioSource>().gameObject.AddComponent<ButtonSound>();
        Obj("unlockLevels").AddComponent<UnlockLevels>();
        Obj("interstitialAdForPlay").AddComponent<InterstitialAdForPlay>();

        GameObject controller = Obj("menuController");
        controller.AddComponent<AudioSource>();
        MenuScript menu = controller.AddComponent<MenuScript>();
        GameObject canvas = Obj("canvas");

        GameObject carPanel = Obj("carPanel", canvas, false);
        GameObject mainPanel = Obj("mainPanel", canvas);
        GameObject settingPanel = Obj("settingPanel", canvas);
        GameObject controlsPanel = Obj("controlsPanel", canvas, false);
        GameObject gameTitle = Obj("gameTitle", canvas);
        GameObject achievementPanel = Obj("achievementPanel", canvas, false);
        GameObject moreGamesPanel = Obj("moreGamesPanel", canvas, false);
        foreach (GameObject animated in new[] { settingPanel, controlsPanel, gameTitle, achievementPanel }) animated.AddComponent<Animator>();
        menu.panel_Button_controll_more = new[] { carPanel, mainPanel, settingPanel, controlsPanel, gameTitle, achievementPanel, moreGamesPanel };

        Txt("title", gameTitle, "Racing");
        Btn("play", mainPanel, menu.CarSelection);
        Btn("quickRace", mainPanel, menu.ChangeScene);
        menu.MoreGame = Btn("moreGames", mainPanel, menu.MoreGameList);
        menu.settingToggle = Tgl("settings", canvas, menu.setttingControll);
        menu.achievementToggle = Tgl("achievements", canvas, menu.AchievementToggle);
        menu.settingToggle.gameObject.AddComponent<Animator>();
        menu.achievementToggle.gameObject.AddComponent<Animator>();
        menu.btnMute = Tgl("soundToggle", settingPanel, menu.ToggleMute);
        menu.btnMusic = Tgl("musicToggle", settingPanel, menu.ToggleMuteMusic);
        menu.toggleCarControl = Tgl("carControl", settingPanel, menu.carControlls);
        Txt("achievementList", achievementPanel, "Achievements");
        Txt("moreGamesList", moreGamesPanel, "More games");
        Btn("moreGameLink", moreGamesPanel, () => menu.GotoLink(MoreGamesLink));

        Set(menu, "scores", new[] { Txt("highScore", mainPanel), Txt("lastScore", mainPanel), Txt("dollars", mainPanel),
            Txt("gold", mainPanel), Txt("carDollars", carPanel), Txt("carGold", carPanel) });

        // The car panel: a page scroller of four cars; the three to buy are faded, with a lock and a price.
        carTitleAndspeed title = carPanel.AddComponent<carTitleAndspeed>();
        Set(title, "txtcarTitle", Txt("carTitle", carPanel, "White"));
        Set(title, "txtCarSPeed", Txt("carSpeed", carPanel, "Speed : 80"));
        HorizontalScrollSnap carScroller = Obj("carScroller", carPanel).AddComponent<HorizontalScrollSnap>();
        carScroller.OnSelectionPageChangedEvent.AddListener(page => title.carTitleSndSpeedChange());
        GameObject[] locks = new GameObject[3], prices = new GameObject[3];
        string[] cars = { "White", "Red", "Green", "Blue" };
        for (int i = 0; i < 4; i++)
        {
            Image car = Obj("car" + cars[i], carScroller.gameObject).AddComponent<Image>();
            if (i == 0) continue;
            car.color = new Color(1, 1, 1, 0.5f);
            locks[i - 1] = Obj("lock" + i, car.gameObject);
            prices[i - 1] = Txt("price" + i, car.gameObject, new[] { "10000", "30000", "60000" }[i - 1]).gameObject;
        }
        Set(menu, "PlayercarslockImage", locks);
        Set(menu, "txtCarsRupees", prices);
        btnOnOff arrows = carPanel.AddComponent<btnOnOff>();
        Set(arrows, "leftBtn", Btn("leftArrow", carPanel, arrows.leftOff, false).gameObject);
        Set(arrows, "rightBtn", Btn("rightArrow", carPanel, arrows.rightOff).gameObject);
        Btn("selectCar", carPanel, menu.UnlockCar);

        // The control choice: page 0 drives by itself, page 1 has an accelerator.
        HorizontalScrollSnap controlScroller = Obj("controlScroller", controlsPanel).AddComponent<HorizontalScrollSnap>();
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
