// 替身：游戏窗口。从标准输入读命令（key、button、click、mouse、wait、show、quit），把屏幕印成文字
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ConsolePlayer
    {
        public static void Run(TextReader input, TextWriter output, bool paced = true)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                try
                {
                    if (!Execute(words, output, paced)) return;
                }
                catch (Exception e) { output.WriteLine("error: " + (e.InnerException ?? e).Message); }
            }
        }

        /// <summary>执行一条命令；quit 时返回 false</summary>
        public static bool Execute(string[] w, TextWriter output, bool paced = false)
        {
            switch (w[0])
            {
                case "quit":
                    return false;
                case "show":
                    output.Write(Show());
                    return true;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                    break;
                case "button":
                    Button b = Host.LiveObjects().SelectMany(g => g.m_components.OfType<Button>())
                        .FirstOrDefault(x => x.enabled && (x.name == w[1] || x.transform.path.EndsWith("/" + w[1])));
                    if (b == null) output.WriteLine("no button " + w[1]);
                    else if (!b.interactable) output.WriteLine(w[1] + " is not interactable");
                    else b.onClick.Invoke();
                    break;
                case "click":
                    Click(w[1], w.Skip(2).ToArray());
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Float(w[1]), Float(w[2]), 0);
                    if (w.Length > 3) Input.PressMouse(w[3] == "right" ? 1 : 0);
                    break;
                case "wait":
                    int frames = w[1].EndsWith("s") ? (int)(Float(w[1].TrimEnd('s')) / Time.fixedDeltaTime) : int.Parse(w[1]);
                    Frames(frames, paced);
                    return true;
                default:
                    output.WriteLine("unknown command " + w[0]);
                    return true;
            }
            Frames(1, paced);
            return true;
        }

        static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static void Frames(int n, bool paced)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 0; i < n; i++)
            {
                Host.Step();
                int ahead = (int)((i + 1) * Time.fixedDeltaTime * 1000 - clock.ElapsedMilliseconds);
                if (paced && ahead > 0) Thread.Sleep(ahead);
            }
        }

        /// <summary>像布局里接好的按钮那样调用某个组件的公有方法：click 类型.方法 [参数…]</summary>
        public static void Click(string target, string[] args)
        {
            string[] tm = target.Split('.');
            Component c = Host.LiveObjects().SelectMany(g => g.m_components).LastOrDefault(x => x.GetType().Name == tm[0])
                ?? throw new ArgumentException("no active " + tm[0]);
            Events.UnityEvent.Call(c, tm[1], args);
        }

        /// <summary>屏幕：每个显示中的文字及其内容，每个显示中的按钮及能否点击</summary>
        public static string Show()
        {
            StringWriter s = new StringWriter();
            s.WriteLine("== " + SceneManagement.SceneManager.GetActiveScene().name + " (frame " + Time.frameCount + ") ==");
            foreach (GameObject go in Host.LiveObjects())
                foreach (Component c in go.m_components)
                {
                    if (c is Text t && t.enabled && t.text != "") s.WriteLine(go.transform.path + ": " + t.text.Replace("\r\n", " / ").Replace("\n", " / "));
                    else if (c is TextMesh tm && tm.text != "") s.WriteLine(go.transform.path + ": " + tm.text);
                    else if (c is Button b && b.enabled) s.WriteLine("[" + go.transform.path + "] " + (b.interactable ? "interactable" : "not interactable"));
                }
            return s.ToString();
        }
    }
}
