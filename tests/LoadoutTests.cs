/*
 * Drives the loadout scene end to end. Each test loads the scene through the Play base and acts by
 * pressing named buttons or calling view methods such as "LoadoutView.OpenChestShopView". It then
 * reads the text dump from Screen, fields on the live PlayerData, or components found in the
 * scene. Where a test edits Data fields directly and then restarts, it calls Data.Save first, so
 * the next Start reads the edited save. Files created under Resources.root are deleted in a
 * finally block, so later tests see the resources unchanged.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so each test gets its own save directory from the
/// Play constructor.
/// </summary>
public class LoadoutTests : Play
{
    [Fact]
    public void StartsOnTheLoadoutWithThePlayersFigures()
    {
        // The coins and best score are set on the live PlayerData after the scene has loaded. The
        // five stepped frames let the loadout texts refresh before the dump is read.
        Start();
        Data.coins = 1234;
        Data.highestScore = 777;
        Host.Step(5);
        string screen = Screen();
        Assert.Contains("VersionText: " + Config.version, screen);
        Assert.Contains("coinText: 1234", screen);
        Assert.Contains("highestScoreText: 777", screen);
        // A brand-new player shows level 1 and +30%. The grade view test checks the same +30%.
        Assert.Contains("scoreAddtionText: +30%", screen);
        Assert.Contains("LoadoutBG/levelText: 1", screen);
        Assert.True(Find<MusicPlayer>().GetComponent<AudioSource>().isPlaying);
        NoErrors();

        // 称号图标：最高分到了最后一组就是最后一个称号；和图标同名的非图片不当图标用
        string titles = Path.Combine(Resources.root, "UI/Icon/Title");
        // Creating the title folder under the resources root lets the loader see the two files
        // below. The finally block removes the folder again.
        Directory.CreateDirectory(titles);
        // This file is named after the first title icon but holds no sprite asset. With a best
        // score of 0 the title image must stay null, so this file must not be picked.
        File.WriteAllText(Path.Combine(titles, "tb_chenghao_1.png.txt"), "");
        // Declares a Sprite asset, and its sprite takes the file name without ".json". That is why
        // the check below compares against "tb_chenghao_9.png".
        File.WriteAllText(Path.Combine(titles, "tb_chenghao_9.png.json"), "{\"asset\": \"Sprite\", \"data\": {}}");
        try
        {
            // Saved before Start because Start reloads the scene, and the player data comes back
            // from the save directory.
            Data.highestScore = 0;
            Data.Save();
            Start();
            NoErrors();
            Assert.Null(Find<LoadoutBG>().titleImage.sprite);
            // 500000 is high enough to land in the last title group, so the ninth icon is
            // expected.
            Data.highestScore = 500000;
            Data.Save();
            Start();
            Assert.Equal("tb_chenghao_9.png", Find<LoadoutBG>().titleImage.sprite.name);
        }
        finally { Directory.Delete(titles, true); }
    }

    [Fact]
    public void NoAdButtonStaysHiddenAfterARestart()
    {
        Start();
        // Hides the button through the view method, then restarts. The check proves the hidden
        // state was stored, not only applied to the current view.
        Click("LoadoutView.HideNoAdButton");
        Start();
        Assert.DoesNotContain("NoAdButton", Screen());
    }

    [Fact]
    public void StartGameLoadsTheRun()
    {
        Start();
        Press("startButton");
        // The check runs straight after the Press with no extra frame, so pressing start switches
        // the active scene to RUNNER at once.
        Assert.Equal("RUNNER", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<MapKeeper>());
    }

    [Fact]
    public void TheOpeningShowsThePrologueUntilItsCloseButtonRecordsIt()
    {
        Start();
        Assert.Contains("prologue: 它,是离家出走的大灰狼阿烈先生", Screen());
        // The language is saved before the restart, so the reloaded opening shows the
        // traditional-script prologue.
        Data.language = LocalizationManager.LANG.CHINESE_TRADITIONAL;
        Data.Save();
        Start();
        Assert.Contains("prologue: 它,是離家出走的大灰狼阿烈先生", Screen());
        // Closing records OPENING as complete and removes the opening at once. The restart that
        // follows proves the record was kept.
        Press("closeOpeningButton");
        Assert.True(Data.IsGuideComplete(Config.GuideType.OPENING));
        Assert.DoesNotContain("Opening", Screen());
        Start();
        Assert.DoesNotContain("Opening", Screen());
    }

    [Fact]
    public void GuidesShowOneAtAnOpeningAndAreCompletedWhenShown()
    {
        Start();
        // A new save already has NEW_GAME complete after its first opening.
        Assert.True(Data.IsGuideComplete(Config.GuideType.NEW_GAME));
        Assert.False(Achievement.CanIClaim());
        // Progress of 10 on achievement 500 makes CanIClaim true. Even so, the restarted opening
        // shows the prologue, and ACHIEVEMENT stays incomplete: only one guide is shown per
        // opening.
        Data.AddAchieveProgress(500, 10);
        Assert.True(Achievement.CanIClaim());
        Press("settingButton");
        Press("SettingsView(Clone)/closeButton");
        Start();
        Assert.False(Data.IsGuideComplete(Config.GuideType.ACHIEVEMENT));

        Press("closeOpeningButton");
        // A new piece of equipment is added after the prologue has been closed. Its guide is shown
        // at the next opening, ahead of the still-waiting achievement guide.
        Data.equipment.Add(50011);
        Data.Save();
        Start();
        Assert.Contains("GuideText: 获得了新跑裤", Screen());
        // A guide is marked complete when it is shown, not when it is closed. ACHIEVEMENT is still
        // waiting its turn.
        Assert.True(Data.IsGuideComplete(Config.GuideType.NEW_EQUIPMENT));
        Assert.False(Data.IsGuideComplete(Config.GuideType.ACHIEVEMENT));
        Press("closeButton");
        Assert.DoesNotContain("GuideText", Screen());
        // With the equipment guide done, the next opening finally shows the achievement guide.
        Start();
        Assert.Contains("GuideText: 有成就可以领取了", Screen());
        Assert.True(Data.IsGuideComplete(Config.GuideType.ACHIEVEMENT));
    }

    [Fact]
    public void SettingsSwitchSoundAndLanguage()
    {
        Start();
        Press("settingButton");
        // The button for the current language, Simplified Chinese, cannot be pressed.
        Assert.Contains("ChineseButton is not interactable", Press("ChineseButton"));
        SettingView view = Find<SettingView>();
        Press("musicSettingImage");
        float volume;
        view.mixer.GetFloat("MusicVolume", out volume);
        // -80 is the AudioMixer's silent floor in decibels, and the toggle image switches to
        // turnOffSprite.
        Assert.Equal(-80f, volume);
        Assert.Same(view.turnOffSprite, view.musicSettingImage.sprite);
        // A second toggle restores the music player's maximum volume rather than 0 dB.
        Press("musicSettingImage");
        view.mixer.GetFloat("MusicVolume", out volume);
        Assert.Equal(MusicPlayer.instance.musicMaxVolume, volume);

        Press("EnglishButton");
        // The language switch takes one frame and also closes the settings view.
        Host.Step();
        Assert.Equal(LocalizationManager.LANG.ENGLISH, Data.language);
        Assert.Null(Find<SettingView>());
        Press("chestShopButton");
        // The shop opens after a network round trip, so the test polls until the English
        // free-price text appears.
        Until(() => Screen().Contains("bronzePriceText: Free"));

        // Changes the language without a restart. Reloading the localized text is enough for the
        // reopened shop to use traditional script and the fontMSYHBD font.
        Data.language = LocalizationManager.LANG.CHINESE_TRADITIONAL;
        LocalizationManager.instance.LoadLocalizedText();
        Click("LoadoutView.OpenChestShopView");
        Until(() => Screen().Contains("bronzePriceText: 免費"));
        Assert.Equal(Config.fontMSYHBD, Find<ShopChestView>().bronzePriceText.font.name);
        Click("Prologue.Show");
        Assert.Contains("大灰狼阿烈", Find<Prologue>().prologue.text);
    }

    [Fact]
    public void MusicStagesListAndChallenge()
    {
        Start();
        // The play count and progress for stage 3 are set before the list opens, so its cell shows
        // "2", "40%" and a slider at 40.
        Data.musicStagePlayTimes[3] = 2;
        Data.musicStageProcess[3] = 40;
        Press("musicStageButton");
        MusicStageCell[] cells = Object.FindObjectsOfType<MusicStageCell>();
        Assert.Equal(10, cells.Length);
        // The cell is found by its name prefix, not by its position in FindObjectsOfType.
        MusicStageCell third = cells.Single(c => c.stageNameText.text.StartsWith("03."));
        Assert.Equal("2", third.challengeTimesText.text);
        Assert.Equal("40%", third.processText.text);
        Assert.Equal(40, third.processSlider.value);

        // The challenge button stores the stage number 3 under the "MusicStage" PlayerPrefs key
        // and stops the music at once. After one frame the active scene is RUNNER2.
        Press("cellPrefab(Clone)[3]/challengeButton");
        Assert.Equal(3, PlayerPrefs.GetInt("MusicStage"));
        Assert.False(MusicPlayer.instance.GetComponent<AudioSource>().isPlaying);
        Host.Step();
        Assert.Equal("RUNNER2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GradeViewBribesFinishMissions()
    {
        Start();
        Press("gradeButton");
        string screen = Screen();
        Assert.Contains("currentLevelText: 1", screen);
        Assert.Contains("currentScoreAddtion: +30%", screen);
        Assert.Contains("nextScoreAddtion: +50%", screen);
        Assert.Equal(Data.missions.Count, Object.FindObjectsOfType<MissionCell>().Length);
        Assert.Contains("missionDesc: 上方角色跳跃", screen);
        // With 0 coins the coin-finish button cannot be pressed.
        Assert.Contains("not interactable", Press("buttonCoinFinished"));
        // Kept so the test can confirm below that the bribed mission was replaced by a new object.
        Mission first = Data.missions[0];

        Data.coins = 1500;
        Data.missions[0].progress = 40;
        // The grade view is reopened so its cells are rebuilt from the new coins and the progress
        // of 40.
        Click("GradeView.Open");
        Assert.StartsWith("上方", Object.FindObjectsOfType<MissionCell>()[0].missionDesc.text);
        Assert.Equal(40, Object.FindObjectsOfType<MissionCell>()[0].missionProcessSlider.value);
        // Bribing the first mission takes 1500 down to 500, so it costs 1000, and it gives 1
        // money. Afterwards the counter reads 2, and after a frame the button shows 2000 as the
        // next price.
        Press("missionCellPrefab(Clone)[1]/buttonCoinFinished");
        Assert.Equal(500, Data.coins);
        Assert.Equal(1, Data.money);
        Assert.Equal(2, Data.bribeMissionCoinTimes);
        Assert.NotSame(first, Data.missions[0]);
        // The replacement mission is again a JUMP_XIAOJI mission.
        Assert.Equal(MissionType.JUMP_XIAOJI, Data.missions[0].GetMissionType());
        Host.Step();
        Assert.Contains("buttonCoinFinishedText: 2000", Screen());
    }

    [Fact]
    public void ScoreAdditionViewShowsItsParts()
    {
        Start();
        // The total of 60% is the base 30% plus 10% from equipment 50031 and 20% from treasure
        // 10028. "1/7" is one equipment owned out of seven.
        Data.equipment.Add(50031);
        Data.treasures.Add(10028);
        Press("scoreAddButton");
        string screen = Screen();
        Assert.Contains("totalScoreAddtionText: 60%", screen);
        Assert.Contains("equipAddtionText: 10%", screen);
        Assert.Contains("treasureAddtionText: 20%", screen);
        Assert.Contains("equipProcessText: 1/7", screen);
        // The treasure bag can be opened from inside the score-addition view.
        Press("treasureBagButton");
        Assert.NotNull(Find<BagTreasureView>());
    }

    [Fact]
    public void DailyGoalsTickDaysAndPay()
    {
        Start();
        // Three hostage days light the first three of the five ticks.
        Data.hostageDays = 3;
        Press("goalButton");
        Press("GoalView(Clone)/dailyGoalButton");
        GoalDailyView view = Find<GoalDailyView>();
        Assert.Equal(new[] { true, true, true, false, false }, view.ticks.Select(t => t.activeSelf));
        // The prize pays 2000 coins to a player who had 0.
        Press("prizeButton");
        Assert.Equal(2000, Data.coins);
        // After a restart the coins are still 2000, so the prize was saved and not paid a second
        // time.
        Start();
        Assert.Equal(2000, Data.coins);
        // At five days the prize opens the chest shop instead. After 20 frames its opening button
        // can be pressed.
        Data.hostageDays = 5;
        Press("dailyGoalButton");
        Press("prizeButton");
        Host.Step(20);
        Assert.NotNull(Find<ShopChestView>());
        Assert.Contains("openningChestButton] interactable", Screen());
    }
}
