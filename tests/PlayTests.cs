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
        Assert.Equal("Remaining Overtake", Text("remainingText"));
        Assert.Equal("7", Text("remaining"));
    }

    [Fact]
    public void P2_ChosenCarDrivesAutoSpeedBrakesAndSteersWithinTheRoad()
    {
        Returning("car2", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(1, 2);
        Assert.Equal("carGreen", Get<SpriteRenderer>("player").sprite.name);
        Assert.True(Shown("speedometer3(Clone)"));
        Assert.False(Shown("accelerator"));
        Host.Wait(8);
        Assert.Equal(1.41f, scroll.instance.totalScrollingSpeed);
        Assert.True(scroll.instance.Scrollingspeed >= 1.41f);
        Assert.NotEqual(Quaternion.identity, Get<Transform>("needle").rotation);
        Assert.Equal(1f, scroll.instance.carSound.pitch, 2);

        Host.Down("brake");
        Host.Wait(1);
        Assert.InRange(scroll.instance.Scrollingspeed, 0.85f, 0.95f);
        Host.Up("brake");
        Host.Wait(1);
        Assert.InRange(scroll.instance.Scrollingspeed, 1.05f, 1.15f);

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
        Host.Wait(4.9f);
        Assert.DoesNotContain(Engine.Objects, g => g.tag == "Enemy");
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 2));
        GameObject enemy = GameObject.FindWithTag("Enemy");
        Assert.Contains(System.Math.Abs(enemy.transform.position.x), new[] { 1f, 2f });
        Assert.Equal(1.5f, GameController.instance.spawnWait);
        float y = enemy.transform.position.y;
        Host.Wait(0.5f);
        Assert.True(enemy.transform.position.y < y - 5);
        Host.Hit(enemy.name, "bottomRemover");
        Assert.True(enemy == null);
    }

    [Fact]
    public void P3_EnemiesLungeAtThePlayerAfterLevelSeven()
    {
        Returning("Level8", 1, "firstGame", 1, "overtake_Instruction", 1);
        Drive(8);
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
        Host.Hit(enemy, "scoreLine");
        Host.Hit(enemy, "scoreLine");
        Assert.Equal("1", Text("score"));
        float time = Timer.instance.time;
        Host.Leave("overtakeTrigger", enemy);
        Assert.Equal(time + 0.1f - 1 / 60f, Timer.instance.time, 3);
        Assert.Equal("<b>2x</b>", Text("combo"));
        Assert.True(Shown("comboRing"));
        Assert.Equal("+0.1s", Text("popUp"));
        Host.Hit(enemy, "bottomRemover");
        Assert.True(WaitFor(() => GameObject.FindWithTag("Enemy") != null, 3));
        Host.Hit(GameObject.FindWithTag("Enemy").name, "scoreLine");
        Assert.Equal("3", Text("score"));
        Host.Wait(4);
        Assert.False(Shown("comboRing"));
        Assert.Equal(1, comboText.instance.comboCounter);
    }
}
