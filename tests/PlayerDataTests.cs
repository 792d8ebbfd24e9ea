/*
 * Tests PlayerData against the local server: new-player defaults, changes that survive a restart,
 * and the login flow. Other tests check the server's stored players, HttpHandler failure paths,
 * the group rules for items and the daily chest counter. State is changed through PlayerData
 * methods or view clicks, then Start reloads the scene and the values are compared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerDataTests : Play
{
    [Fact]
    public void NewPlayerStartsFreshAndChangesSurviveARestart()
    {
        Start();
        Assert.Equal(1, Data.level);
        Assert.Equal(0, Data.coins + Data.money);
        // The three crystal kinds 10001 to 10003 all start at zero.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { 10001, 10002, 10003 }.Select(id => Data.crystals[id]));
        Assert.Equal(new[] { "alie" }, Data.characters);
        Assert.Equal(new[] { "xiaoji" }, Data.assistants);
        Assert.Equal(2, Data.missions.Count);
        // Each starting mission's max matches missionid2maxProcess in the config.
        Assert.All(Data.missions, m => Assert.True(Config.instance.missionid2maxProcess[m.GetMissionid()] == m.max));
        Assert.Equal(new[] { 1, 1 }, new[] { Data.isMusicOn, Data.isSFXOn });
        Assert.Equal(LocalizationManager.LANG.CHINESE_SIMPLE, Data.language);
        // Kept to show the wawid survives a restart while each login issues a new token.
        string wawid = Data.wawid, token = Data.token;
        Assert.NotEqual("", wawid);

        Data.CoinUP(3000);
        Data.AddEquipment(50011);
        Data.Equip(50011);
        Data.AddTreasure(10004);
        Data.UseTreasure(10004);
        Data.CrystalUp(10002, 4);
        Data.AddBiscuit(Biscuit.BiscuitType.COIN, 2);
        Data.missions[0].progress = 3;
        Data.musicStagePlayTimes[2] = 1;
        Data.RecordBuyChest(7);
        // Sound and language are changed through the settings view, so they are saved the way a
        // player would save them.
        Click("LoadoutView.OpenSetting");
        Click("SettingView.TurnTheSFX");
        Click("SettingView.SetLanguageJapanese");

        Start();
        Assert.Equal(3000, Data.coins);
        Assert.Equal(50011, Data.usedEquipment);
        Assert.Equal(10004, Data.usedTreasure);
        Assert.Equal(4, Data.crystals[10002]);
        Assert.Equal(2, Data.biscuits[Biscuit.BiscuitType.COIN]);
        Assert.Equal(3, Data.missions[0].progress);
        Assert.Equal(1, Data.musicStagePlayTimes[2]);
        Assert.Equal(7, Data.buyChestCountToday);
        Assert.Equal(0, Data.isSFXOn);
        Assert.Equal(LocalizationManager.LANG.JAPANESE, Data.language);
        Assert.Equal(wawid, Data.wawid);
        Assert.NotEqual(token, Data.token);
        NoErrors();
    }

    [Fact]
    public void LoginAsksForHostagesAndScoreDistribution()
    {
        Start();
        // The login fetches nine score-distribution entries, each a percentage string.
        Assert.Equal(9, Data.titleGroupid2Distribution.Count);
        Assert.EndsWith("%", Data.titleGroupid2Distribution[1]);
        // The token is never written into the save file.
        Assert.DoesNotContain(Data.token, File.ReadAllText(Path.Combine(save, "PlayerData.dat")));
        // Stepping 200 frames short of 60 × checkLoginRange leaves no request pending. The next
        // 400 frames cross that mark, and a periodic request goes out.
        Host.Step(60 * Config.checkLoginRange - 200);
        Assert.False(Host.waitingForNetwork);
        Until(() => Host.waitingForNetwork, 400);
    }

    [Fact]
    public void TheServerKeepsItsPlayersAcrossARestartAndOutlivesAClientThatLeft()
    {
        Start();
        // This client connects, sends a ping and closes with a zero linger, which resets the
        // connection. The server must go on serving other clients afterwards.
        using (Socket gone = new Socket(SocketType.Stream, ProtocolType.Tcp))
        {
            gone.Connect(new System.Uri(Config.URL).Host, new System.Uri(Config.URL).Port);
            gone.Send(System.Text.Encoding.ASCII.GetBytes("GET /game/ping HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n"));
            gone.LingerState = new LingerOption(true, 0);
        }
        string url = Config.URL;
        // A second server on a new port reads the same player file as the first.
        GameServer restarted = new GameServer(FreePort(), serverFile);
        restarted.Start();
        Config.URL = "http://127.0.0.1:" + restarted.port;
        try
        {
            Start();    // 重启的服务器认得先前注册的 wawid：登录拿到 token
        }
        finally { Config.URL = url; restarted.Stop(); }
        // The first server still serves, even after the reset connection.
        Start();
        NoErrors();
    }

    [Fact]
    public void ItemsOfAnOwnedGroupAreRefusedAndEnhancedOnesStayEquipped()
    {
        Start();
        // Adding returns false for an equipment already owned.
        Assert.True(Data.AddEquipment(50011));
        Assert.False(Data.AddEquipment(50011));
        Assert.True(Data.AddEquipment(50021));
        Data.Equip(50011);
        Data.EnhanceEquipment(50011, 50012);
        // Enhancing replaces 50011 with 50012 in the list and moves the equipped slot along with
        // it.
        Assert.Equal(new List<int> { 50012, 50021 }, Data.equipment);
        Assert.Equal(50012, Data.usedEquipment);
        // 50011 is refused even though only 50012 remains, because its group is owned.
        Assert.False(Data.AddEquipment(50011));

        Assert.True(Data.AddTreasure(10036));
        Assert.False(Data.AddTreasure(10036));
        Data.UseTreasure(10036);
        Data.EnhanceTreasure(10036, 10037);
        Assert.Equal(10037, Data.usedTreasure);
        // The expected sum starts from 30, the new player's base shown as +30% on the loadout.
        Assert.Equal(30 + 5 + 5 + 40, Data.scoreAddition100);
    }

    [Fact]
    public void ChestCountStartsAgainOnANewDay()
    {
        Start();
        // Counts add up within a day: 0 + 10 + 0 = 10.
        Data.RecordBuyChest(0);
        Data.RecordBuyChest(10);
        Data.RecordBuyChest(0);
        Assert.Equal(10, Data.buyChestCountToday);
        // Once the stored day no longer matches today, the next record starts the count again from
        // 0.
        Data.buyChestDay = "2000-01-01";
        Data.RecordBuyChest(0);
        Assert.Equal(0, Data.buyChestCountToday);
    }

    [Fact]
    public void HttpHandlerReportsFailuresAndCallsNothingBack()
    {
        Start();
        string token = Data.token;
        HttpHandler login = new HttpHandler(HttpHandler.RequestType.LOGIN);
        // Logging in as an unknown wawid fails and leaves the current token untouched.
        Find<GameKeeper>().StartCoroutine(login.ConroutineSend(new List<string> { "nobody" }));
        Until(() => login.isDone && !Host.waitingForNetwork);
        Assert.True(login.isError);
        Assert.Equal(token, Data.token);

        // A ping with a forged token comes back as an error.
        Data.token = "forged";
        HttpHandler ping = new HttpHandler(HttpHandler.RequestType.PING);
        Find<GameKeeper>().StartCoroutine(ping.ConroutineSend());
        Until(() => ping.isDone && !Host.waitingForNetwork);
        Assert.True(ping.isError);

        Data.token = string.Empty;
        // With an empty token this request never starts, so nothing is pending afterwards.
        new HttpHandler(HttpHandler.RequestType.SCORE_DISTRIBUTION).Send(null);
        Assert.False(Host.waitingForNetwork);

        string url = Config.URL;
        // Nothing listens on loopback port 1, so the register request fails with an error message
        // and the token stays empty.
        Config.URL = "http://127.0.0.1:1";
        HttpHandler register = new HttpHandler(HttpHandler.RequestType.REGISTER_BETA);
        Find<GameKeeper>().StartCoroutine(register.ConroutineSend());
        Until(() => register.isDone && !Host.waitingForNetwork);
        Config.URL = url;
        Assert.True(register.isError);
        Assert.NotNull(register.errorMessage);
        Assert.Equal(string.Empty, Data.token);
    }

    [Fact]
    public void TestDataSavesPlayerInfoAndReadsItBack()
    {
        Start();
        // Start has written PlayerInfo.dat. Console output is captured so the "1" that LoadData
        // prints can be checked, and standard output is restored afterwards.
        Assert.True(File.Exists(Path.Combine(save, "PlayerInfo.dat")));
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Click("TestData.LoadData");
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal("1", log.ToString().Trim());
    }

    [Fact]
    public void WithNoServerNoRequestGoesOutWithAnOldToken()
    {
        Start();
        string url = Config.URL;
        Config.URL = "http://127.0.0.1:1";
        try
        {
            Host.Reset();
            SceneManager.LoadScene("Loadout");
            Host.Step(2);
            Assert.Equal(string.Empty, Data.token);
            Until(() => !Host.waitingForNetwork);
            Press("chestShopButton");
            // Opening the shop and stepping past the login check period still sends nothing with
            // the old empty token.
            Host.Step(60 * Config.checkLoginRange + 5);
            Assert.False(Host.waitingForNetwork);
        }
        finally { Config.URL = url; }
    }
}
