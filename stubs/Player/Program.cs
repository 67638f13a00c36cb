// The start of the program: the host's part that Unity and the main scene would play. It reads its
// settings, builds the main scene (the UI root and the object carrying Index), runs frames and takes
// the player's commands from standard input, printing the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    const float FrameTime = 1f / 30f;
    const int SettleFrames = 3000;
    const double SettleSeconds = 30;
    // Quiet frames that count as settled: a coroutine resumes a frame or two after its download, and
    // what it opens starts on the frame after that (and may send a request then).
    const int QuietFrames = 10;
    static readonly List<string> sLog = new List<string>();

    public static int Main(string[] args)
    {
        string root = FindRoot();
        string assets = Setting(args, "--assets", "GAME_ASSETS", Path.Combine(root, "assets"));
        string prefs = Setting(args, "--prefs", "GAME_PREFS", Path.Combine(root, "run", "prefs"));
        string host = Setting(args, "--host", "GAME_HOST", null);
        GameServer server = null;
        if (host == null)
        {
            // No server named: the game server's stand-in runs in this process on free loopback ports.
            server = new GameServer();
            server.AssetsFolder = assets;
            server.Log = line => { lock (sLog) sLog.Add("server: " + line); };
            server.Start();
            host = "127.0.0.1:" + server.HttpPort;
        }
        Directory.CreateDirectory(prefs);
        EngineHost.AssetsFolder = assets;
        EngineHost.PrefsFolder = prefs;
        EngineHost.Log = line => { lock (sLog) sLog.Add(line); };
        EngineHost.SceneBuilder = BuildMainScene;
        Config.Host = host;
        // The game's web calls to a fixed address (LoginModel.DoTestRegister) go to the server's HTTP side too.
        HttpHelper.Host = host;
        AssetURI.Root = "http://" + host + "/assets/";
        Config.IsLog = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
        // A debug build (Config.IsDebug): on the Web target the login's account window opens only in one.
        Config.IsDebug = args.Contains("--debug") || Environment.GetEnvironmentVariable("GAME_DEBUG") == "1";

        BuildMainScene();
        Settle();
        Flush();
        string line;
        while (!EngineHost.Quitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            int note = line.IndexOf(" # ");
            if (note >= 0) line = line.Substring(0, note).Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Run(line)) break;
            Flush();
        }
        if (server != null) server.Stop();
        return 0;
    }

    /// <summary>What the main scene holds: the UI root that screens open under, and Index.</summary>
    static void BuildMainScene()
    {
        GameObject uiRoot = new GameObject("UIRoot");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<UIPanel>();
        GameObject index = new GameObject("Index");
        index.AddComponent<Index>();
    }

    static bool Run(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0].ToLowerInvariant();
        switch (cmd)
        {
            case "quit":
                return false;
            case "show":
                Show(parts.Length > 1 ? line.Substring(5).Trim() : null);
                return true;
            case "wait":
                float seconds;
                if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("usage: wait SECONDS");
                    return true;
                }
                for (float t = 0; t < seconds; t += FrameTime) EngineHost.Frame(FrameTime);
                Settle();
                return true;
            case "click":
            case "type":
            case "drag":
                if (parts.Length < 2)
                {
                    Console.WriteLine("usage: click PATH | type PATH TEXT | drag PATH PATH");
                    return true;
                }
                GameObject go = Find(parts[1]);
                if (go == null) return true;
                if (cmd == "click")
                {
                    // NGUI's camera hits only enabled colliders: a turned-off one takes no click.
                    Collider box = go.GetComponent<Collider>();
                    if (box != null && !box.enabled)
                    {
                        Console.WriteLine("not clickable: " + parts[1]);
                        return true;
                    }
                    go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                else if (cmd == "type")
                {
                    UIInput input = go.GetComponent<UIInput>();
                    UIPopupList choice = go.GetComponent<UIPopupList>();
                    if (input == null && choice != null)
                    {
                        // A drop-down takes the typed text as its chosen item.
                        choice.value = parts.Length > 2 ? parts[2] : string.Empty;
                    }
                    else if (input == null)
                    {
                        Console.WriteLine("not an input: " + parts[1]);
                        return true;
                    }
                    else
                    {
                        input.value = parts.Length > 2 ? parts[2] : string.Empty;
                        input.Submit();
                    }
                }
                else
                {
                    GameObject target = parts.Length > 2 ? Find(parts[2]) : null;
                    if (target == null) return true;
                    go.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
                    go.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
                    UICamera.hoveredObject = target;
                    target.SendMessage("OnDrop", go, SendMessageOptions.DontRequireReceiver);
                    go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
                    UICamera.hoveredObject = null;
                }
                Settle();
                return true;
            default:
                Console.WriteLine("unknown command: " + cmd + " (show, click, type, drag, wait, quit)");
                return true;
        }
    }

    /// <summary>Runs frames until nothing is awaited (a download, a reply, an HTTP call), within a bound.</summary>
    static void Settle()
    {
        // While the game waits on a download or the server, game time follows real time (at most a frame's
        // worth a frame), so a slow machine does not age the screen's timed popups.
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        double last = 0;
        int quiet = 0;
        for (int i = 0; i < SettleFrames && quiet < QuietFrames && clock.Elapsed.TotalSeconds < SettleSeconds; i++)
        {
            double now = clock.Elapsed.TotalSeconds;
            EngineHost.Frame(EngineHost.Busy ? (float)Math.Min(FrameTime, Math.Max(0.001, now - last)) : FrameTime);
            last = now;
            quiet = EngineHost.Busy ? 0 : quiet + 1;
            if (quiet == 0)
            {
                System.Threading.Thread.Sleep(2);
            }
        }
    }

    static void Flush()
    {
        lock (sLog)
        {
            foreach (string l in sLog) Console.WriteLine("log: " + l.Replace("\n", "\nlog: "));
            sLog.Clear();
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static IEnumerable<Transform> Walk(Transform t)
    {
        yield return t;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (Transform c in Walk(t.GetChild(i))) yield return c;
        }
    }

    /// <summary>An active object by its full path, or by the end of its path when only one fits;
    /// "PATH#N" picks the N-th (from 1, in scene order) of several that fit.</summary>
    static GameObject Find(string path)
    {
        int hash = path.LastIndexOf('#');
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out int nth) && nth > 0)
        {
            path = path.Substring(0, hash);
            List<Transform> fits = EngineHost.Roots.Where(r => r.activeInHierarchy).SelectMany(r => Walk(r.transform))
                .Where(t => t.gameObject.activeInHierarchy && (PathOf(t) == path || PathOf(t).EndsWith("/" + path))).ToList();
            if (nth <= fits.Count) return fits[nth - 1].gameObject;
            Console.WriteLine("no such object: " + path + "#" + nth);
            return null;
        }
        List<Transform> all = EngineHost.Roots.Where(r => r.activeInHierarchy).SelectMany(r => Walk(r.transform))
            .Where(t => t.gameObject.activeInHierarchy).ToList();
        List<Transform> hits = all.Where(t => PathOf(t) == path).ToList();
        if (hits.Count == 0) hits = all.Where(t => PathOf(t).EndsWith("/" + path)).ToList();
        if (hits.Count == 1) return hits[0].gameObject;
        Console.WriteLine(hits.Count == 0 ? "no such object: " + path : "more than one object fits " + path + ": " + string.Join(", ", hits.Select(PathOf)));
        return null;
    }

    /// <summary>Prints the active objects that carry something to see or touch, under an optional path.</summary>
    static void Show(string under)
    {
        foreach (GameObject r in EngineHost.Roots.ToList())
        {
            if (!r.activeInHierarchy) continue;
            foreach (Transform t in Walk(r.transform))
            {
                if (!t.gameObject.activeInHierarchy) continue;
                string path = PathOf(t);
                if (under != null && !path.StartsWith(under)) continue;
                string what = Describe(t.gameObject);
                if (what != null) Console.WriteLine(path + what);
            }
        }
    }

    static string Describe(GameObject go)
    {
        // A blank object (a Transform only) shows nothing; asking a view's blank placeholder for a widget would add one.
        if (go.GetComponents<Component>().Length <= 1) return null;
        StringBuilder sb = new StringBuilder();
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) sb.Append(" label=\"").Append(label.text).Append('"');
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" sprite=").Append(sprite.spriteName);
        UIInput input = go.GetComponent<UIInput>();
        if (input != null) sb.Append(" input=\"").Append(input.value).Append('"');
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null) sb.Append(toggle.value ? " [on]" : " [off]");
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null) sb.Append(" value=").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        foreach (AudioSource source in go.GetComponents<AudioSource>())
        {
            if (source.isPlaying) sb.Append(" [playing ").Append(source.clip.name).Append(']');
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null) sb.Append(button.isEnabled ? " [button]" : " [button disabled]");
        else if (go.GetComponent<UIEventListener>() != null) sb.Append(" [clickable]");
        return sb.Length == 0 ? null : sb.ToString();
    }

    static string Setting(string[] args, string flag, string env, string fallback)
    {
        int i = Array.IndexOf(args, flag);
        if (i >= 0 && i + 1 < args.Length) return args[i + 1];
        string value = Environment.GetEnvironmentVariable(env);
        return string.IsNullOrEmpty(value) ? fallback : value;
    }

    /// <summary>The project's root: the nearest folder above the program that holds assets/.</summary>
    static string FindRoot()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "assets")) && Directory.Exists(Path.Combine(d.FullName, "src"))) return d.FullName;
            }
        }
        return Directory.GetCurrentDirectory();
    }
}
