using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

// Scene 3, Play: the road, the player's car, traffic, the track and the game's panels.
static class Play
{
    public static void Build()
    {
        Obj("camera").AddComponent<CameraShake>().transform.position = new Vector3(0, 0, -10);
        Obj("interstitialAdForNextLevel").AddComponent<InterstitialAdForNextLevel>();
        GameController game = Obj("gameController").AddComponent<GameController>();
        Timer timer = Obj("timer").AddComponent<Timer>();
        ProgressBar progress = Obj("progressBar").AddComponent<ProgressBar>();
        GameObject canvas = Obj("canvas");
        GameObject hud = Obj("hud", canvas);

        // The road, its engine sound, the pedals and the speedometer.
        GameObject road = Obj("road");
        road.AddComponent<Renderer>();
        scroll roadScroll = road.AddComponent<scroll>();
        roadScroll.carSound = timer.carSound = Obj("carSound").AddComponent<AudioSource>();
        roadScroll.Accelerator = Obj("accelerator", hud);
        roadScroll.Accelerator.AddComponent<Button>();
        Host.held["accelerator"] = new System.Action<BaseEventData>[] { roadScroll.pressed, roadScroll.notpressed };
        Obj("brake", hud).AddComponent<Button>();
        Host.held["brake"] = new System.Action<BaseEventData>[] { roadScroll.Brackpressed, roadScroll.Bracknotpressed };
        roadScroll.speedPointer = Obj("needle", hud);
        Set(roadScroll, "speedometer", Enumerable.Range(1, 4).Select(i => Prefab("speedometer" + i).AddComponent<Image>().gameObject).ToArray());

        // The player's car, its effects, and the contact objects that travel with it.
        GameObject player = Obj("player", null, true, "Player");
        player.transform.position = new Vector3(0, -4, 0);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<EdgeCollider2D>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        PlayerController car = player.AddComponent<PlayerController>();
        car.Playercars = new[] { "White", "Red", "Green", "Blue" }.Select(c => new Sprite { name = "car" + c }).ToArray();
        Set(car, "sparkLeft", Obj("sparkLeft", player, false));
        Set(car, "sparkRight", Obj("sparkRight", player, false));
        Set(car, "boosterBlastEnemy", Obj("boosterBlast", player, false));
        car.progressBarLeft = Obj("progressBarLeft", player, false);
        car.progressBarFrameLeft = Obj("progressBarFrameLeft", player, false);
        car.progressBarRight = Obj("progressBarRight", player, false);
        car.progressBarFrameRight = Obj("progressBarFrameRight", player, false);
        car.RingEffect = Obj("ringEffect", player, false);
        car.boosterEffect = Obj("boosterEffect", player, false);
        car.txtPopUp = Txt("popUp", player, "", false);
        GameObject trigger = Obj("overtakeTrigger", player);
        trigger.AddComponent<Collider2D>();
        PointCollider points = trigger.AddComponent<PointCollider>();
        comboText combo = trigger.AddComponent<comboText>();
        Obj("scoreLine", player, true, "scoreLine").AddComponent<Collider2D>();
        Obj("carSideLeft", player, true, "carSide").AddComponent<Collider2D>();
        Obj("carSideRight", player, true, "carSide").AddComponent<Collider2D>();

        // Traffic: five enemy cars, the second of them the flashing bonus car, and the bottom remover.
        spikespawn spawner = Obj("spawner").AddComponent<spikespawn>();
        spawner.transform.position = new Vector3(0, 8, 0);
        GameObject pointSound = Prefab("pointSound"), explosion = Prefab("explosion");
        pointSound.AddComponent<AudioSource>();
        explosion.AddComponent<AudioSource>();
        spawner.spikeArray = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject enemy = spawner.spikeArray[i] = Prefab("enemy" + (i + 1), "Enemy");
            enemy.AddComponent<SpriteRenderer>();
            enemy.AddComponent<Collider2D>();
            enemy.AddComponent<SpikeDirection>();
            DestroyOnContact contact = enemy.AddComponent<DestroyOnContact>();
            contact.pointSound = pointSound;
            contact.playerExplosion = explosion;
            if (i == 1) enemy.AddComponent<CarColorChange>();
        }
        GameObject remover = Obj("bottomRemover");
        remover.transform.position = new Vector3(0, -10, 0);
        remover.AddComponent<Collider2D>();
        remover.AddComponent<Destory>();

        // The track: the red marker climbs towards the finish; the level's checkpoints are copied in.
        GameObject redPoint = Obj("redPoint");
        redPoint.transform.position = new Vector3(0, -5, 0);
        redPoint.AddComponent<SpriteRenderer>();
        redPoint.AddComponent<Collider2D>();
        redPoint.AddComponent<RedPoint>();
        GameObject finish = Obj("finish", null, true, "Finish");
        finish.transform.position = new Vector3(0, 5, 0);
        finish.AddComponent<SpriteRenderer>();
        finish.AddComponent<Collider2D>();

        // The heads-up display.
        game.txtScore = Txt("score", hud, "0");
        game.txtTilt = Txt("tiltHint", hud);
        Text timerText = Txt("timerText", hud);
        Set(timer, "Timertxt", timerText);
        Set(timer, "TimerAnimation", timerText.gameObject.AddComponent<Animator>());
        Set(timer, "Kmtxt", Txt("km", hud, "0.00"));
        timer.TimerSound = Obj("timerSound").AddComponent<AudioSource>();
        Text countdown = Txt("countdown", hud);
        countdown.gameObject.AddComponent<Animator>();
        Set(game, "Count_Txt", countdown);
        Btn("pause", hud, game.PausePanel);
        GameObject remaining = Obj("overtakeOrKmPanel", hud, false);
        points.overtakeOrKmTxt = Txt("remainingText", remaining);
        points.overtakeOrKmVal = Txt("remaining", remaining);
        Set(points, "overtakeOrKm_panel", remaining);
        combo.comboTxt = Txt("combo", hud);

        // The progress bars: 0 and 1 the boost bars beside the car, 2 the combo ring, 3 the save-me
        // countdown, 4 the booster charge.
        progress.RoundProgressbar = Obj("comboRing", player, false);
        progress.boosterProgressbar = Obj("boosterBar", hud, false);
        progress.powerBoosterBtn = Btn("booster", hud, progress.boosterPress, false).gameObject;
        GameObject saveMePanel = Obj("saveMePanel", canvas, false);
        progress.progressBarImgs = new[] {
            Obj("boostBarLeft", car.progressBarLeft).AddComponent<Image>(), Obj("boostBarRight", car.progressBarRight).AddComponent<Image>(),
            Obj("comboRingFill", progress.RoundProgressbar).AddComponent<Image>(), Obj("saveMeCountdown", saveMePanel).AddComponent<Image>(),
            Obj("boosterCharge", progress.boosterProgressbar).AddComponent<Image>() };
        progress.progressBarImgs[2].fillAmount = 0;
        progress.progressBarImgs[4].fillAmount = 0;

        // Pause panel, with the in-game settings.
        GameObject pausePanel = Obj("pausePanel", canvas);
        game.PausePanelAnim = pausePanel.AddComponent<Animator>();
        game.playbtn = Btn("resume", pausePanel, game.ResumeGame, false).gameObject;
        Btn("pauseMenu", pausePanel, game.menu);
        Btn("pauseRestart", pausePanel, game.RestartGame);
        Btn("pauseLevels", pausePanel, game.levelScreen);
        GameObject settings = Btn("settings", pausePanel, game.Setting_Btn_Anim).gameObject;
        settings.AddComponent<Animator>();
        Set(game, "setting_Btn", settings);
        game.btnMute = Tgl("soundToggle", pausePanel, game.ToggleMute);
        game.btnMusic = Tgl("musicToggle", pausePanel, game.ToggleMuteMusic);
        foreach (Toggle toggle in new[] { game.btnMute, game.btnMusic })
        {
            toggle.gameObject.AddComponent<Animator>();
            toggle.gameObject.SetActive(false);
        }
        Set(game, "mute_Btn", game.btnMute.gameObject);
        Set(game, "music_Btn", game.btnMusic.gameObject);

        // Save-me panel: spend gold coins for more time, or give up.
        Text saveInstruction = Txt("saveInstruction", saveMePanel, "Time up! Save me with gold coins?");
        game.saveInstruction = saveInstruction.gameObject.AddComponent<Animator>();
        game.saveMePanel = saveMePanel;
        Btn("saveMe", saveMePanel, game.saveMe);
        Btn("giveUp", saveMePanel, game.nogoldCoinGameover);
        GameObject goldSlider = Obj("goldSlider", saveMePanel, false);
        Set(game, "slider_GoldCoin", goldSlider);
        Set(game, "goldCoinSLider", goldSlider.AddComponent<Slider>());
        Btn("plus", goldSlider, game.proIncrement);
        Btn("minus", goldSlider, game.proDecrement);
        Set(game, "goldProgressVal", Txt("goldCoins", goldSlider, "0"));
        Set(game, "goldSecondTxt", Txt("goldSeconds", goldSlider, "0"));
        Set(game, "NoGoldInstruction", Txt("noGold", saveMePanel, "You have no gold coins", false).gameObject);

        // Level-complete panel, for a cleared level and for a time-up alike.
        GameObject complete = Obj("levelCompletePanel", canvas, false);
        timer.levelCompletePanel = complete;
        Set(game, "timeUp_Img", Obj("timeUp", complete).AddComponent<Image>().gameObject);
        Set(game, "missionComplete_Img", Obj("missionComplete", complete).AddComponent<Image>().gameObject);
        Set(game, "levelComplete_TxtScore", Txt("completeScore", complete));
        Set(game, "level_No", Txt("completeLevel", complete));
        Set(game, "msnDollartxt", Txt("missionDollars", complete));
        Set(game, "msnGoldtxt", Txt("missionGold", complete, "0"));
        Set(game, "TotalDollartxt", Txt("totalDollars", complete));
        Set(game, "TotalGoldtxt", Txt("totalGold", complete));
        Set(game, "HighScoretxt", Txt("highScore", complete));
        Btn("menu", complete, game.menu);
        Btn("restart", complete, game.RestartGame);
        Btn("levels", complete, game.levelScreen);

        GameObject firstTime = Obj("firstTimePanel", canvas, false);
        Set(game, "firstTime_Inst_Panel", firstTime);
        Set(game, "FirstTime_Ins_Txt", Txt("firstTimeText", firstTime));
        Btn("firstTimeOk", firstTime, game.firstTime_Inst_Off);

        GameObject carSale = Obj("carSalePanel", canvas, false);
        Set(game, "buyCarPanel", carSale);
        Set(game, "sell_Cars", Obj("carSaleImage", carSale).AddComponent<Image>());
        Set(game, "car_Sell", new[] { "Red", "Green", "Blue" }.Select(c => new Sprite { name = "sale" + c }).ToArray());
        Txt("carSaleText", carSale, "A faster car is waiting in the menu");
        Btn("carSaleOk", carSale, game.car_sell_OkBtn);
        Btn("carSaleCancel", carSale, game.car_sell_Cancel);

        GameObject boosterPanel = Obj("boosterPanel", canvas, false);
        Set(game, "boosterPanel", boosterPanel);
        Txt("boosterText", boosterPanel, "Booster unlocked from the next level");
        Btn("boosterOk", boosterPanel, game.car_sell_Cancel);
    }
}
