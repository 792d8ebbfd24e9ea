// 替身：游戏服务器。回答 HttpHandler.GenerateURL 拼出的每个路径，回复 "code:json"；
// 玩家（发出的 wawid、免费宝箱时间、每日解救人质、上传的最高分）存在一个文件里，重启不丢；token 只在内存里。
// 文件：GAME_SERVER_DATA，默认当前目录的 server-data.json。只监听 127.0.0.1。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine;

public class GameServer
{
    class Player
    {
        public string bronzeTime = "2000-01-01 00:00:00", silverTime = "2000-01-01 00:00:00";
        public string hostageDay = "";
        public int hostageToday, hostageDays, bestScore;
    }

    readonly HttpListener m_listener = new HttpListener();
    Dictionary<string, Player> m_players = new Dictionary<string, Player>();   // wawid → 玩家
    readonly Dictionary<string, string> m_tokens = new Dictionary<string, string>();    // token → wawid
    readonly object m_lock = new object();
    readonly string m_file;
    static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };
    public readonly int port;

    public GameServer(int port, string file)
    {
        this.port = port;
        m_file = file;
        m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        if (File.Exists(file)) m_players = JsonSerializer.Deserialize<Dictionary<string, Player>>(File.ReadAllText(file), s_json);
    }

    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "20000";
        GameServer server = new GameServer(int.Parse(port), Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? "server-data.json");
        server.Start();
        Console.WriteLine("game server stand-in listening on http://127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        m_listener.Start();
        new Thread(() =>
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_listener.GetContext(); }
                catch (Exception) { return; }
                string reply;
                lock (m_lock)
                {
                    reply = Answer(ctx.Request.Url.AbsolutePath, ctx.Request.QueryString);
                    File.WriteAllText(m_file + "." + port, JsonSerializer.Serialize(m_players, s_json));
                    File.Move(m_file + "." + port, m_file, true);   // 整个换上：同时读文件的不会读到写了一半的
                }
                Console.WriteLine(ctx.Request.Url.PathAndQuery + " -> " + reply);
                byte[] body = Encoding.UTF8.GetBytes(reply);
                try
                {
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
                catch (Exception e) { Console.WriteLine("client went away: " + e.Message); }   // 客户端已退出
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop() { m_listener.Close(); }

    static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
    static string Ok(string json) { return "200:" + json; }

    public string Answer(string path, System.Collections.Specialized.NameValueCollection query)
    {
        if (path == "/user/registerBeta")
        {
            string wawid = "waw" + (m_players.Count + 1) + Guid.NewGuid().ToString("N").Substring(0, 6);
            m_players[wawid] = new Player();
            return Ok("{\"wawid\":\"" + wawid + "\"}");
        }
        if (path == "/user/login")
        {
            string wawid = query["u"] ?? "";
            if (!m_players.ContainsKey(wawid)) return "401:unknown wawid";
            string token = Guid.NewGuid().ToString("N");
            m_tokens[token] = wawid;
            return Ok("{\"token\":\"" + token + "\"}");
        }
        if (!path.StartsWith("/game/")) return "404:unknown path";
        string tk = query["tk"] ?? "";
        if (!m_tokens.ContainsKey(tk)) return "403:invalid token";
        Player p = m_players[m_tokens[tk]];
        switch (path)
        {
            case "/game/ping":
                return Ok("{}");
            case "/game/getFreeChestInfo":
                return Ok("{\"nowtime\":\"" + Now() + "\",\"bronzetime\":\"" + p.bronzeTime + "\",\"silvertime\":\"" + p.silverTime + "\"}");
            case "/game/updateFreeBronzeChest":
                p.bronzeTime = Now();
                return Ok("{\"bronzetime\":\"" + p.bronzeTime + "\"}");
            case "/game/updateFreeSilverChest":
                p.silverTime = Now();
                return Ok("{\"silvertime\":\"" + p.silverTime + "\"}");
            case "/game/freeHostage":
                int freed;
                if (!int.TryParse(query["hostage"], out freed) || freed <= 0) return "400:bad hostage";
                Hostage(p, freed);
                return Ok("{\"days\":" + p.hostageDays + ",\"hostage\":" + p.hostageToday + "}");
            case "/game/getFreeHostageInfo":
                Hostage(p, 0);
                return Ok("{\"days\":" + p.hostageDays + ",\"hostage\":" + p.hostageToday + "}");
            case "/game/uploadPlayerScore":
                int score;
                if (!int.TryParse(query["score"], out score)) return "400:bad score";
                p.bestScore = Math.Max(p.bestScore, score);
                return Ok("{\"score\":" + p.bestScore + "}");
            case "/game/getPlayersScoreDistribution":
                return Ok(Distribution());
        }
        return "404:unknown path";
    }

    // 每天最多解救 Config.hostagesEveryDay 个人质；救满的天数累计（最多5天）
    static void Hostage(Player p, int freed)
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (p.hostageDay != today)
        {
            p.hostageDay = today;
            p.hostageToday = 0;
        }
        if (freed <= 0 || p.hostageToday >= Config.hostagesEveryDay) return;
        p.hostageToday = Math.Min(Config.hostagesEveryDay, p.hostageToday + freed);
        if (p.hostageToday == Config.hostagesEveryDay) p.hostageDays = Math.Min(5, p.hostageDays + 1);
    }

    // 各称号组（TitleData 的最低分）里玩家最高分所占的百分比
    string Distribution()
    {
        List<int> min = Resources.Load<TitleData>("Data/TitleData").minScore4group;
        int total = Math.Max(1, m_players.Count);
        List<string> parts = new List<string>();
        for (int i = 0; i < min.Count && i < 9; i++)
        {
            int upper = i + 1 < min.Count ? min[i + 1] : int.MaxValue;
            int n = m_players.Values.Count(p => p.bestScore >= min[i] && p.bestScore < upper);
            parts.Add("\"" + (i + 1) + "\":\"" + (n * 100 / total) + "%\"");
        }
        return "{" + string.Join(",", parts) + "}";
    }
}
