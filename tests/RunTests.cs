/*
 * Play-through tests of the runner scenes. Run starts a run either through the loadout's StartGame
 * or by loading a scene directly. Tests then press keys with Input.PressKey, step frames and read
 * state from Runner.instance and MapKeeper.instance. RunToTheEnd lets a run end on its own and
 * confirms a picked-up chest if the shop appears. It then waits for the loadout and an idle
 * network, so the settlement can be read from Data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunTests : Play
{
    Runner runner { get { return Runner.instance; } }

    void Run(string scene = "RUNNER")
    {
        // Going through StartGame assumes the loadout is the current scene, so tests call Start
        // first.
        if (scene == "RUNNER") Click("LoadoutView.StartGame");
        else Start(scene);
        Host.Step(2);
    }

    // 跑到结束；捡到的宝箱在结算时打开
    void RunToTheEnd()
    {
        // Up to 20000 frames are allowed for the run to end. Whichever comes first decides the
        // path: the loadout or a chest to open.
        Until(() => SceneManager.GetActiveScene().name == "Loadout" || Find<ShopChestView>() != null, 20000);
        if (Find<ShopChestView>() != null)
        {
            Press("openningChestButton");
            // 70 frames cover the chest-opening animation before it is confirmed, as in the shop
            // tests.
            Host.Step(70);
            Press("AfterConfirmButton");
        }
        Until(() => SceneManager.GetActiveScene().name == "Loadout" && !Host.waitingForNetwork);
        Host.Step(5);
    }

    [Fact]
    public void ARunSettlesIntoThePlayerAndReturnsToTheLoadout()
    {
        Start();
        Mission jump = Data.missions.First(m => m.GetMissionType() == MissionType.JUMP_XIAOJI);
        // The jump mission is one short of its max, so a single K jump finishes it.
        jump.progress = jump.max - 1;
        Run();
        Assert.Equal(AlieState.Run, runner.GetAlieState());
        Input.PressKey(KeyCode.K);
        Host.Step(10);
        Assert.Equal(jump.max, jump.progress);
        Vector3 here = runner.Alie.transform.position;
        // A chest and a day's worth of hostages are summoned at Alie's position, so the run picks
        // them up.
        MapKeeper.instance.SummonChest(here);
        for (int i = 0; i < Config.hostagesEveryDay; i++) MapKeeper.instance.SummonHostage(here);
        RunToTheEnd();

        Assert.True(Data.coins > 0);
        Assert.True(Data.highestScore > 0);
        // The completed mission has been removed from the list by the settlement.
        Assert.DoesNotContain(jump, Data.missions);
        Assert.True(Data.money >= 1);
        Assert.True(Data.GetAchieveProgress(400) > 0);
        Assert.Equal(1, Data.GetAchieveProgress(500));
        Assert.Contains("coinText: " + Data.coins, Screen());
        Start();
        // After the restart the rescued hostages count as one hostage day.
        Assert.Equal(1, Data.hostageDays);
        NoErrors();
    }

    [Fact]
    public void KeysMakeTheRunnersJump()
    {
        Start();
        Run();
        Input.PressKey(KeyCode.J);
        Host.Step();
        // J makes both runners rise on the very next frame.
        Assert.True(runner.AlieVelocity > 0 && runner.XiaojiVelocity > 0);
        Assert.Equal(1, runner.alieJumpCnt);
        Host.Step();
        Assert.Equal("jump1", runner.alieTransform.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().AnimationState.tracks[0].Animation);
        // The second J is pressed while falling below -1.1. Within 40 frames the jump count
        // reaches 2 and a LandSmoke trigger fires.
        Until(() => runner.AlieVelocity < 0 && runner.Alie.transform.position.y < -1.1f);
        Input.PressKey(KeyCode.J);
        Until(() => runner.alieJumpCnt == 2, 40);
        Assert.Contains(Object.FindObjectsOfType<Animator>(), a => a.lastTrigger == "LandSmoke");

        Until(() => runner.IsAlieGrounded && runner.XiaojiVelocity == 0);
        // K jumps only the assistant; Alie's velocity stays 0 to three decimals.
        Input.PressKey(KeyCode.K);
        Host.Step(2);
        Assert.Equal(1, runner.xiaoJumpCnt);
        Assert.Equal(0, runner.AlieVelocity, 3);
        Assert.Equal("jump", runner.xiaojiSpine.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.tracks[0].Animation);
    }

    [Fact]
    public void FallingOffTheMapCostsALife()
    {
        Start();
        Run();
        Vector3 start = runner.Alie.transform.position;
        // With no input the runner falls off the map and lifePoint drops to 2. Alie is put back at
        // the start position and made invincible.
        Until(() => runner.lifePoint == 2);
        Assert.Equal(start, runner.Alie.transform.position);
        Assert.True(runner.IsInvincible);
    }

    [Fact]
    public void TreasuresCoolDownThenWork()
    {
        Start();
        Data.AddTreasure(10012);
        Data.UseTreasure(10012);
        // The cooldown is set to 1 so the wait below stays short.
        Config.instance.treasureCoolDown = 1;
        Run();
        ObstacleController.instance.FireCircleTransformType = "SHRINK";
        runner.SetShield(100);
        Assert.False(runner.treasure.isCoolDown);
        // isCoolDown starts false and turns true once the cooldown has passed. Using the treasure
        // with L sets it back to false.
        Until(() => runner.treasure.isCoolDown);
        float speed = MapKeeper.instance.speed;
        Input.PressKey(KeyCode.L);
        Host.Step(2);
        // The boost adds more than 7 to the map speed. After 11 seconds of frames it has fallen
        // back below the old speed + 1.
        Assert.True(MapKeeper.instance.speed > speed + 7);
        Assert.False(runner.treasure.isCoolDown);
        Host.Step(60 * 11);
        Assert.True(MapKeeper.instance.speed < speed + 1);

        Data.AddTreasure(10020);
        Data.UseTreasure(10020);
        Data.Save();
        Start("RUNNER");
        Host.Step(2);
        // Treasure 10020, saved before the run, starts the runner with 4 life points.
        Assert.Equal(4, runner.lifePoint);
    }

    [Fact]
    public void TreasuresFlyShieldAndDrawCoins()
    {
        Start();
        Data.AddTreasure(10004);
        Data.AddTreasure(10036);
        Data.UseTreasure(10004);
        Data.Save();
        // A cooldown of 0 lets UseTreasure fire on the first frame.
        Config.instance.treasureCoolDown = 0;
        Run();
        Host.Step();
        MapKeeper.instance.UseTreasure();
        // Treasure 10004 makes the runner invincible, freezes the assistant and sets the map speed
        // to 13. 10 seconds and 5 frames later the freeze has ended.
        Assert.True(runner.IsInvincible && runner.xiaojiSpine.freeze);
        Host.Step();
        Assert.Equal(13, MapKeeper.instance.speed);
        Host.Step(60 * 10 + 5);
        Assert.False(runner.xiaojiSpine.freeze);

        Data.UseTreasure(10036);
        Data.AddEquipment(50031);
        Data.Equip(50031);
        Data.Save();
        Start("RUNNER");
        Host.Step(2);
        // The test waits for a coin on the map so it can watch the magnet pull it in.
        Until(() => Object.FindObjectsOfType<CollectCoinV2>().Length > 0);
        CollectCoinV2 coin = Object.FindObjectsOfType<CollectCoinV2>()[0];
        MapKeeper.instance.UseTreasure();
        float used = Time.time;
        Assert.True(runner.IsShieldUp);
        Assert.Equal("Magnet", runner.magnetAnimator.lastTrigger);
        Until(() => !coin.gameObject.activeSelf, 120);
        Until(() => Time.time > used + 16);
        // 15 × 110% = 16.5 seconds, so the shield must still be up at 16 and gone before 17.
        Assert.True(runner.IsShieldUp);     // 寒冰跑裤：15秒的无敌长到110%
        Until(() => !runner.IsShieldUp);
        Assert.True(Time.time < used + 17);
    }

    [Fact]
    public void MapScriptsMeetTheirParts()
    {
        Start();
        Run();
        // A pepperInterval of 0 brings the pepper enemy on without its usual wait.
        MapKeeper.instance.pepperInterval = 0;
        runner.AddLifePoint();
        runner.AddLifePoint();
        Until(() => Object.FindObjectsOfType<CollectCoinV2>().Any());
        Until(() => Object.FindObjectsOfType<RandomStartAnimate>().Any());
        Assert.Contains(Object.FindObjectsOfType<Animator>(), a => a.floats.ContainsKey("CycleOffset"));
        Until(() => Object.FindObjectsOfType<InstantKillZone>().Any());
        // The pepper runs with its "fly" animation and later sets backStageTimeMark.
        Assert.Equal(EnemyPepper.EnemyPepperState.RUN, MapKeeper.instance.pepper.state);
        Assert.Equal("fly", MapKeeper.instance.pepper.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().AnimationState.tracks[0].Animation);
        Until(() => MapKeeper.instance.pepper.backStageTimeMark > 0);
        NoErrors();
    }

    [Fact]
    public void AMusicStageRecordsItsPlay()
    {
        Start();
        // RUNNER2 reads the stage number from the "MusicStage" PlayerPrefs key.
        PlayerPrefs.SetInt("MusicStage", 4);
        Run("RUNNER2");
        Assert.True(MapKeeper.instance.isMusicStage);
        RunToTheEnd();
        Assert.Equal(1, Data.musicStagePlayTimes[4]);
        // The run's progress is stored as a percentage between 1 and 100.
        Assert.InRange(Data.musicStageProcess[4], 1, 100);
    }
}
