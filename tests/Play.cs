/*
 * Base class for the game's tests. The first test constructed starts one local GameServer on a
 * free loopback port for the whole run, registers the scenes and points Config.URL at that server.
 * Each test instance gets its own temporary save directory as persistentDataPath and a fixed
 * random seed. Tests run one at a time, set by the assembly attribute, because the server,
 * Config.URL, PlayerData.instance and the Host frame loop are static and shared. Start reloads a
 * scene and waits for login; Until, Click and Press drive frames and UI; Dispose resets Host and
 * deletes the save.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>测试的起点：本机上的服务器替身、一个新的存档目录，场景由 example 组出</summary>
public abstract class Play : IDisposable
{
    static GameServer s_server;
    protected static string serverFile;
    /// <summary>
    /// A GUID in the name keeps the save directories of separate tests apart.
    /// </summary>
    protected readonly string save = Path.Combine(Path.GetTempPath(), "alie-test-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        if (s_server == null)
        {
            int port = FreePort();
            // The server keeps its players in this file. PlayerDataTests starts a second server on
            // the same file to check that they survive.
            serverFile = Path.Combine(Path.GetTempPath(), "alie-test-server-" + port + ".json");
            s_server = new GameServer(port, serverFile);
            s_server.Start();
            Scenes.Register();
            Config.URL = "http://127.0.0.1:" + port;
        }
        Directory.CreateDirectory(save);
        Application.persistentDataPath = save;
        // The fixed seed makes the game's random draws repeat from run to run.
        UnityEngine.Random.InitState(7);
    }

    protected static int FreePort()
    {
        // Port 0 lets the system pick a free port. The listener is stopped so the server can bind
        // to that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(save, true);
    }

    /// <summary>从某个场景开始（先前的一切清掉，存档留着）</summary>
    protected void Start(string scene = "Loadout")
    {
        Host.Reset();
        SceneManager.LoadScene(scene);
        // Two frames let the scene start. If it creates a PlayerData, Start then waits for a
        // non-empty token and no pending request.
        Host.Step(2);
        if (PlayerData.instance != null)
            Until(() => Data.token != "" && !Host.waitingForNetwork);
    }

    /// <summary>逐帧推进直到条件成立（等网络时让出一点时间）</summary>
    protected void Until(Func<bool> done, int frames = 3000)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < frames && !done(); i++)
        {
            Host.Step();
            // Network waits stop being free after 30 seconds of wall time, so a dead server still
            // ends the loop.
            if (Host.waitingForNetwork && clock.Elapsed.TotalSeconds < 30)
            {
                Thread.Sleep(2);
                i--;    // 等网络的帧不计数（机器忙时请求会慢）
            }
        }
        // The condition is checked once more, so reaching the frame limit fails the test instead
        // of passing silently.
        Assert.True(done(), "condition not reached");
    }

    protected void Click(string target, params string[] args)
    {
        // Clicks call a view method by name, then step one frame so its effects show.
        ConsolePlayer.Click(target, args);
        Host.Step();
    }

    /// <summary>按下屏幕上的按钮，返回播放器说的话（按钮不可点击时说明）</summary>
    protected static string Press(string button)
    {
        StringWriter said = new StringWriter();
        // Whatever the console player writes, such as "is not interactable", is returned for the
        // test to check.
        ConsolePlayer.Execute(new[] { "button", button }, said);
        return said.ToString();
    }

    protected static string Screen() { return ConsolePlayer.Show(); }

    /// <summary>
    /// Returns the last object found, or null when none exists.
    /// </summary>
    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(); }

    protected static PlayerData Data { get { return PlayerData.instance; } }

    protected static void NoErrors() { Assert.Empty(Host.Exceptions); }
}
