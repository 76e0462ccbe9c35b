/*
 * Covers the driving scene: the frozen start countdown, hints, speed and steering, traffic,
 * scoring and combos, crashes, the timer and checkpoints, save-me with gold, level rewards, pause
 * and settings, the booster and the flashing car. Drive(level) or Drive(level, car) takes a test
 * into play. Collisions and trigger exits are simulated with Host.Hit and Host.Leave. WaitFor
 * polls a condition for up to the given seconds, so tests do not depend on exact spawn times.
 * Several tests set Timer or GameController fields directly to reach a state quickly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class PlayTests
{
    [Fact]
    public void P1_FrozenCountdownThenPlayHintsAndTheFirstGameTiltHint()
    {
        Returning();
        Brief(1);
        // Play starts with Time.timeScale 0 and a 3-2-1 countdown that is gone by 2.5 s, after
        // which time runs. The tilt hint blinks: empty at 3.1 s and back at 3.7 s. By 6.2 s the
        // overtaking popup has paused the game until its OK is clicked.
        Host.Click("ok");
        Assert.Equal("Play", Scene());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("3", Text("countdown"));
        Assert.Equal("<- Tilt ->", Text("tiltHint"));
        Host.Wait(0.7f);
        Assert.Equal("2", Text("countdown"));
        Host.Wait(1.8f);
        Assert.False(Shown("countdown"));
        Assert.Equal(1, Time.timeScale);
        Host.Wait(0.6f);
        Assert.Equal("", Text("tiltHint"));
        Host.Wait(0.6f);
        Assert.Equal("<- Tilt ->", Text("tiltHint"));
        Host.Wait(2.5f);
        Assert.Contains("Overtaking", Text("firstTimeText"));
        Assert.Equal(0, Time.timeScale);
        Host.Click("firstTimeOk");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("firstTimePanel"));
    }

    [Fact]
    public void P1_ThrottleModeHintAndNoTiltHintAfterTheFirstGame()
    {
        Returning("throttle", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        // With firstGame set, no tilt hint is shown; in throttle mode the accelerate hint appears
        // by 1.6 s and stays hidden after its OK.
        Assert.Equal("", Text("tiltHint") ?? "");
        Host.Wait(1.6f);
        Assert.Equal("Touch SCREEN To Accelerate", Text("firstTimeText"));
        Host.Click("firstTimeOk");
        Host.Wait(3);
        Assert.False(Shown("firstTimePanel"));
    }

    [Fact]
    public void L3_OkStartsPlayWithTheChosenLevel()
    {
        Returning("Level2", 1);
        Drive(2);
        Assert.Equal("Play", Scene());
        // Level 2 is an overtaking level, so the HUD counts the 7 cars still to pass.
        Assert.Equal("Remaining Overtake", Text("remainingText"));
        Assert.Equal("7", Text("remaining"));
    }

    [Fact]
    public void P2_ChosenCarDrivesAutoSpeedBrakesAndSteersWithinTheRoad()
    {
        Returning("car2", 1, "firstGame", 1, "overtake_Instruction", 1);
        // The second argument picks car 2, the green one, which also shows the third speedometer;
        // with throttle not set, the accelerator is hidden.
        Drive(1, 2);
        Assert.Equal("carGreen", Get<SpriteRenderer>("player").sprite.name);
        Assert.True(Shown("speedometer3(Clone)"));
        Assert.False(Shown("accelerator"));
        Host.Wait(8);
        // After 8 s the speed has reached this car's top value of 1.41, the needle has turned and
        // the engine pitch sits at 1.
        Assert.Equal(1.41f, scroll.instance.totalScrollingSpeed);
        Assert.True(scroll.instance.Scrollingspeed >= 1.41f);
        Assert.NotEqual(Quaternion.identity, Get<Transform>("needle").rotation);
        Assert.Equal(1f, scroll.instance.carSound.pitch, 2);

        // Holding brake for 1 s drops the speed from at least 1.41 into 0.85–0.95. Releasing it
        // lets the speed climb to 1.05–1.15 within another second.
        Host.Down("brake");
        Host.Wait(1);
        Assert.InRange(scroll.instance.Scrollingspeed, 0.85f, 0.95f);
        Host.Up("brake");
        Host.Wait(1);
        Assert.InRange(scroll.instance.Scrollingspeed, 1.05f, 1.15f);

        // Full tilt for 2 s holds the car at x 5.1–5.3, where the right spark shows. Steering left
        // with Input.horizontal then moves it back inside and hides the spark.
        Host.Tilt(1);
        Host.Wait(2);
        Assert.InRange(Host.Find("player").transform.position.x, 5.1f, 5.3f);
        Assert.True(Shown("sparkRight"));
        Host.Tilt(0);
        Input.horizontal = -1;
        Host.Wait(1);
        Assert.InRange(Host.Find("player").transform.position.x, -4.6f, 4f);
        Assert.False(Shown("sparkRight"));
    }

    [Fact]
    public void P2_ThrottleModeSpeedsUpOnlyWhileTheAcceleratorIsHeld()
    {
        Returning("throttle", 1, "firstGame", 1, "Accelerate_Instruction", 1, "overtake_Instruction", 1);
        Drive(1);
        // With throttle set, the car stands still until the accelerator is held. Holding it for 2
        // s gives 0.35–0.45, and 1 s after release the speed has fallen to 0.15–0.25.
        Host.Wait(1);
        Assert.Equal(0, scroll.instance.Scrollingspeed);
        Host.Down("accelerator");
        Host.Wait(2);
        Assert.InRange(scroll.instance.Scrollingspeed, 0.35f, 0.45f);
        Host.Up("accelerator");
        Host.Wait(1);
        Assert.InRange(scroll.instance.Scrollingspeed, 0.15f, 0.25f);
    }

    [Fact]
    public void P3_TrafficSpawnsInLanesMovesDownAndIsRemovedAtTheBottom()
    {
        Returning("firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        // No enemy exists in the first 4.9 s. One then appears within 2 s at x = ±1 or ±2, with
        // spawnWait 1.5, and moves down more than 5 units in 0.5 s.
        Host.Wait(4.9f);
        Assert.DoesNotContain(Engine.Objects, g => g.tag == "Enemy");
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 2));
        GameObject enemy = GameObject.FindWithTag("Enemy");
        Assert.Contains(System.Math.Abs(enemy.transform.position.x), new[] { 1f, 2f });
        Assert.Equal(1.5f, GameController.instance.spawnWait);
        float y = enemy.transform.position.y;
        Host.Wait(0.5f);
        Assert.True(enemy.transform.position.y < y - 5);
        // Touching bottomRemover destroys the enemy, which Unity's overloaded == then reports as
        // null.
        Host.Hit(enemy.name, "bottomRemover");
        Assert.True(enemy == null);
    }

    [Fact]
    public void P3_EnemiesLungeAtThePlayerAfterLevelSeven()
    {
        Returning("Level8", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(8);
        // With the score forced to 11 on level 8, an enemy that touches carSideLeft moves toward x
        // = 0 within 0.1 s.
        GameController.instance.score = 11;
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 10));
        GameObject enemy = GameObject.FindWithTag("Enemy");
        float x = enemy.transform.position.x;
        Host.Hit(enemy.name, "carSideLeft");
        Host.Wait(0.1f);
        Assert.True(System.Math.Abs(enemy.transform.position.x) < System.Math.Abs(x));
    }

    [Fact]
    public void P4_ScoreLinesOvertakesAndTheCombo()
    {
        Returning("firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 10));
        string enemy = GameObject.FindWithTag("Enemy").name;
        Host.Wait(0.2f);
        // Two scoreLine hits from the same enemy leave the score at 1.
        Host.Hit(enemy, "scoreLine");
        Host.Hit(enemy, "scoreLine");
        Assert.Equal("1", Text("score"));
        float time = Timer.instance.time;
        // Leaving the overtake trigger adds 0.1 s to the timer, and the expected value also
        // subtracts 1/60 s. For example, 38.5 becomes 38.5 + 0.1 − 0.0167 ≈ 38.583. The combo
        // rises to 2x, with its ring and a +0.1s popup.
        Host.Leave("overtakeTrigger", enemy);
        Assert.Equal(time + 0.1f - 1 / 60f, Timer.instance.time, 3);
        Assert.Equal("<b>2x</b>", Text("combo"));
        Assert.True(Shown("comboRing"));
        Assert.Equal("+0.1s", Text("popUp"));
        Host.Hit(enemy, "bottomRemover");
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 3));
        Host.Hit(GameObject.FindWithTag("Enemy").name, "scoreLine");
        // While the combo is at 2x, the next scoreLine hit takes the score from 1 to 3.
        Assert.Equal("3", Text("score"));
        // Four seconds without an overtake end the combo, hiding the ring and setting comboCounter
        // back to 1.
        Host.Wait(4);
        Assert.False(Shown("comboRing"));
        Assert.Equal(1, comboText.instance.comboCounter);
    }

    // Passes the next enemy at full speed and lets the bottom remover take it.
    static void Overtake()
    {
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 5));
        string enemy = GameObject.FindWithTag("Enemy").name;
        Host.Leave("overtakeTrigger", enemy);
        Host.Hit(enemy, "bottomRemover");
    }

    [Fact]
    public void P4_OvertakeKmAndComboTargetsCompleteTheirLevels()
    {
        Returning("Level2", 1, "Level3", 1, "Level4", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(2);
        // Level 2 needs 7 overtakes. After 6 the HUD shows 1 left and the level is not complete;
        // the seventh completes it.
        Host.Wait(6);
        for (int i = 0; i < 6; i++) Overtake();
        Assert.Equal("1", Text("remaining"));
        Assert.False(Shown("levelCompletePanel"));
        Overtake();
        Assert.True(Shown("missionComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));

        Host.Click("levels");
        Host.Click("level3");
        // Level 3 is the km level and completes by itself once the distance is ridden, within 25
        // s.
        Host.Click("ok");
        Assert.True(WaitFor(() => Shown("levelCompletePanel"), 25));
        Assert.True(Shown("missionComplete"));

        Host.Click("levels");
        Host.Click("level4");
        Host.Click("ok");
        // Level 4 is the combo level with target 3. The first overtake after 8.5 s is not enough,
        // and the second brings the combo to 3x and completes it.
        Host.Wait(8.5f);
        Overtake();
        Assert.False(Shown("levelCompletePanel"));
        Overtake();
        Assert.Equal("<b>3x</b>", Text("combo"));
        Assert.True(Shown("missionComplete"));
    }

    [Fact]
    public void P5_CrashShakesTheCameraStopsTheRoadAndBringsTheCarBackBlinking()
    {
        Returning("firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 10));
        GameObject enemy = GameObject.FindWithTag("Enemy");
        Vector3 camera = Host.Find("camera").transform.position;
        // A hit from an enemy shakes the camera, removes the enemy, shows an explosion, stops the
        // road, and hides and disables the player. By 0.6 s the camera is back and the explosion
        // gone. By 2.1 s the car returns blinking with speed rising, and by 4.1 s it is idle.
        Host.Hit(enemy.name, "player");
        Assert.NotEqual(camera, Host.Find("camera").transform.position);
        Assert.True(enemy == null);
        Assert.True(Shown("explosion(Clone)"));
        Assert.Equal(0, scroll.instance.Scrollingspeed);
        Assert.False(Get<SpriteRenderer>("player").enabled || Get<EdgeCollider2D>("player").enabled);
        Host.Wait(0.6f);
        Assert.Equal(camera, Host.Find("camera").transform.position);
        Assert.False(Shown("explosion(Clone)"));
        Assert.Equal(0, scroll.instance.Scrollingspeed);
        Host.Wait(1.5f);
        Assert.True(Get<SpriteRenderer>("player").enabled && Get<EdgeCollider2D>("player").enabled);
        Assert.Equal("blinkingPlayer", Get<Animator>("player").state);
        Assert.True(scroll.instance.Scrollingspeed > 0);
        Host.Wait(2);
        Assert.Equal("IdlePlayer", Get<Animator>("player").state);
    }

    [Fact]
    public void P6_TimerWarningCheckpointsKmAndTheFinish()
    {
        Returning("Level5", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(5);
        // Level 5's 40 s timer reads about 37 after 3 s, while the km counter and red point have
        // started moving.
        Host.Wait(3);
        Assert.InRange(Timer.instance.time, 36.9f, 37.1f);
        Assert.NotEqual("0.00", Text("km"));
        Assert.True(Host.Find("redPoint").transform.position.y > -5);
        // With the timer run down to about 9.6 s, the warning shows: green text, its animation and
        // the timer sound.
        Timer.instance.time = 10.1f;
        Host.Wait(0.5f);
        Assert.Equal(Color.green, Get<Text>("timerText").color);
        Assert.Equal("timerTextAnim", Get<Animator>("timerText").state);
        Assert.True(Timer.instance.TimerSound.isPlaying);
        // The red point reaching a checkpoint adds 5 s, and the warning clears: white text and no
        // timer sound.
        Host.Hit("redPoint", "checkpoint1(Clone)");
        Assert.Equal("+5s", Text("popUp"));
        Assert.Equal("checkPointScaleAnim", Get<Animator>("checkpoint1(Clone)").state);
        Assert.Equal(Color.white, Get<Text>("timerText").color);
        Assert.False(Timer.instance.TimerSound.isPlaying);
        // Reaching the finish completes the level and freezes time.
        Host.Hit("redPoint", "finish");
        Assert.True(Shown("levelCompletePanel") && Shown("missionComplete"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void P7_TimeUpOffersSaveMeAndGoldBuysTenSecondsACoin()
    {
        Returning("totalGold", 3, "firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        // Running out of time pauses the game and offers save-me. With 3 gold, plus, plus, minus,
        // plus leaves 2 coins for 20 s, so each coin buys 10 s. Paying leaves 3 − 2 = 1 gold and
        // the timer near 20, and time runs again after the resume countdown.
        Timer.instance.time = 0.05f;
        Host.Wait(0.2f);
        Assert.True(Shown("saveMePanel") && Shown("saveInstruction") && Shown("saveMeCountdown"));
        Assert.Equal(0, Time.timeScale);
        Host.Click("saveMe");
        Assert.True(Shown("goldSlider"));
        Host.Click("plus");
        Host.Click("plus");
        Host.Click("minus");
        Host.Click("plus");
        Assert.Equal(new[] { "2", "20" }, new[] { Text("goldCoins"), Text("goldSeconds") });
        Host.Click("saveMe");
        Assert.False(Shown("saveMePanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("totalGold"));
        Assert.InRange(Timer.instance.time, 19.8f, 20f);
        Host.Wait(2.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("levelCompletePanel"));
    }

    [Fact]
    public void P7_NoGoldOrASpentCountdownEndsTheGame()
    {
        Returning("firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        Timer.instance.time = 0.05f;
        Host.Wait(0.2f);
        // With no gold, the first save-me press only shows the noGold notice. The second ends the
        // game as time up, with no reward and no unlock.
        Host.Click("saveMe");
        Assert.True(Shown("noGold"));
        Assert.False(Shown("goldSlider"));
        Host.Click("saveMe");
        Assert.True(Shown("levelCompletePanel") && Shown("timeUp"));
        Assert.False(Shown("missionComplete"));
        Assert.Equal("-", Text("missionDollars"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));

        Host.Click("restart");
        Host.Wait(2.5f);
        Timer.instance.time = 0.05f;
        Host.Wait(0.2f);
        // After a restart, emptying the save-me countdown's fill also ends the game.
        Get<Image>("saveMeCountdown").fillAmount = 0;
        Host.Wait(0.1f);
        Assert.True(Shown("levelCompletePanel") && Shown("timeUp"));
    }

    [Fact]
    public void P8_LevelCompleteUnlocksPaysSavesScoresAndItsButtonsLeave()
    {
        Returning("highScore", 5, "totalScore", 10, "firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        // Adding 7 points and finishing level 1 unlocks Level2 and pays $700 and 1 gold. It
        // records last score 7, total 10 + 7 = 17 and, since 7 beats 5, high score 7.
        GameController.instance.AddScore(7);
        Host.Hit("redPoint", "finish");
        Assert.Equal(new[] { 1, 700, 1, 7, 17, 7 }, new[] { "Level2", "totalDollar", "totalGold", "lastScore", "totalScore", "highScore" }
            .Select(PlayerPrefs.GetInt).ToArray());
        Assert.Equal(new[] { "700", "1", "700", "1" }, new[] { Text("missionDollars"), Text("missionGold"), Text("totalDollars"), Text("totalGold") });

        int loads = Engine.loads;
        // Restart reloads the scene once, as counted by Engine.loads.
        Host.Click("restart");
        Assert.Equal(loads + 1, Engine.loads);
        Host.Wait(2.5f);
        // Finishing again with 4 s left adds 875 − 700 = 175 dollars and no gold.
        Timer.instance.time = 4;
        Host.Hit("redPoint", "finish");
        Assert.Equal(875, PlayerPrefs.GetInt("totalDollar"));
        Assert.Equal(1, PlayerPrefs.GetInt("totalGold"));
        Host.Click("levels");
        Assert.Equal("levelScreen", Scene());
        // Going to the levels screen from the complete panel restores timeScale 1.
        Assert.Equal(1, Time.timeScale);
        Host.Click("level1");
        Host.Click("ok");
        Host.Wait(2.5f);
        Host.Hit("redPoint", "finish");
        Host.Click("menu");
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void P8_CarSaleAndBoosterPanelsOnTheirLevels()
    {
        Returning("Level12", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(12);
        Host.Hit("redPoint", "finish");
        // Level 12's finish offers the red car for sale, and its OK goes to the Menu with time
        // running again.
        Assert.True(Shown("carSalePanel"));
        Assert.Equal("saleRed", Get<Image>("carSaleImage").sprite.name);
        Host.Click("carSaleOk");
        Assert.Equal("Menu", Scene());
        Assert.Equal(1, Time.timeScale);

        // With car1 and car2 owned, level 35 shows the booster panel instead of a sale, and level
        // 12 no longer shows the sale panel.
        PlayerPrefs.SetInt("Level35", 1);
        PlayerPrefs.SetInt("car1", 1);
        PlayerPrefs.SetInt("car2", 1);
        Drive(35);
        Host.Hit("redPoint", "finish");
        Assert.False(Shown("carSalePanel"));
        Assert.True(Shown("boosterPanel"));
        Host.Click("boosterOk");
        Assert.False(Shown("boosterPanel"));
        Drive(12);
        Host.Hit("redPoint", "finish");
        Assert.False(Shown("carSalePanel"));
        Host.Click("menu");
    }

    [Fact]
    public void P9_PauseResumeAndInGameSettings()
    {
        Returning("firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        // Pause freezes time, slides the panel down and halves the music volume. Resume slides it
        // up and restarts the countdown, and time runs again after it. Escape then pauses, and
        // escape again hides resume.
        Host.Click("pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("resume"));
        Assert.Equal("DownPausePanelAnim", Get<Animator>("pausePanel").state);
        Assert.Equal(0.5f, Get<AudioSource>("music").volume);
        Host.Click("resume");
        Assert.Equal("UpPausePanelAnim", Get<Animator>("pausePanel").state);
        Assert.True(Shown("countdown"));
        Host.Key("escape");
        Host.Wait(2.5f);
        Assert.Equal(1, Time.timeScale);
        Host.Key("escape");
        Assert.Equal(0, Time.timeScale);
        Host.Key("escape");
        Assert.False(Shown("resume"));

        Host.Click("settings");
        Assert.True(Shown("soundToggle") && Shown("musicToggle"));
        Assert.Equal("setting_Btn", Get<Animator>("settings").state);
        // The in-game toggles set both mute flags and mute the timer sound, the car sound and the
        // music.
        Host.Click("soundToggle");
        Host.Click("musicToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("isMuted"));
        Assert.Equal(1, PlayerPrefs.GetInt("isMusicMuted"));
        Assert.True(Timer.instance.TimerSound.mute && Timer.instance.carSound.mute && Get<AudioSource>("music").mute);
        Host.Click("settings");
        Assert.Equal("Mute_Btn_Return", Get<Animator>("soundToggle").state);
    }

    [Fact]
    public void P10_BoosterChargesWithSpeedAndRaisesTheTopSpeedUntilSpentOrACrash()
    {
        Returning("Level36", 1, "car1", 1, "car2", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(36);
        // Level 36 shows the booster bar. Once the booster button appears, using it raises the top
        // speed from 1.01 to 1.81 for between 4.8 and 5.1 s.
        Assert.True(Shown("boosterBar"));
        Assert.True(WaitFor(() => Shown("booster"), 20));
        Host.Click("booster");
        Assert.Equal(1.81f, scroll.instance.totalScrollingSpeed);
        Assert.True(Shown("ringEffect") && Shown("boosterEffect") && ProgressBar.instance.isPowerBooster);
        Host.Wait(4.8f);
        Assert.True(ProgressBar.instance.isPowerBooster);
        Host.Wait(0.3f);
        Assert.False(ProgressBar.instance.isPowerBooster || Shown("ringEffect"));
        Assert.Equal(1.01f, scroll.instance.totalScrollingSpeed);

        Assert.True(WaitFor(() => Shown("booster"), 20));
        Host.Click("booster");
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 5));
        // A crash during a boost ends it at once, restores 1.01 and empties the charge.
        Host.Hit(GameObject.FindWithTag("Enemy").name, "player");
        Assert.False(ProgressBar.instance.isPowerBooster);
        Assert.Equal(1.01f, scroll.instance.totalScrollingSpeed);
        Assert.Equal(0, Get<Image>("boosterCharge").fillAmount);
    }

    [Fact]
    public void P11_TheFlashingCarAlternatesPinkAndYellowTwiceASecond()
    {
        Returning("firstGame", 1, "overtake_Instruction", 1);
        Drive(1);
        // The enemy2 car switches between yellow and pink every 0.5 s, so its colour repeats after
        // a full second.
        Assert.True(WaitFor(() => Shown("enemy2(Clone)"), 30));
        Material paint = Get<Renderer>("enemy2(Clone)").material;
        Color pink = new Color32(240, 20, 200, 255);
        Host.Wait(0.5f);
        Color first = paint.color;
        Host.Wait(0.5f);
        Assert.NotEqual(first, paint.color);
        Assert.Contains(Color.yellow, new[] { first, paint.color });
        Assert.Contains(pink, new[] { first, paint.color });
        Host.Wait(0.5f);
        Assert.Equal(first, paint.color);
    }
}
