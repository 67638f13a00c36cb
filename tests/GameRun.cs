using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Starts the game as its users do: the server stand-in in this process on free loopback ports, the
/// player as a child process (its own static state) fed a script of commands; gives back what it printed.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly GameServer Server = new GameServer();
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid().ToString("N"));

    /// <summary>Runs the player as a debug build (--debug: the login's account window opens on Web).</summary>
    public bool Debug;

    /// <summary>The account name that PlayAtHome signs in with.</summary>
    public string Account = "zhaoyun";

    /// <summary>A new player's first start on Web (debug build): download the data, close quick start, sign in.</summary>
    public static readonly string[] SignIn = SignInAs("zhaoyun");

    /// <summary>SignIn with this account name (the stand-in's replies/accounts/&lt;name&gt;/, e.g. newcomer or veteran).</summary>
    public static string[] SignInAs(string account) => new[]
    {
        "click btnConfirm", "click btnFastStart", "click EnterButton",
        "type Login/Form/Username/Input " + account, "type Login/Form/Password/Input secret", "click Login/Login",
    };

    /// <summary>SignIn, then the commands.</summary>
    public static string[] Then(params string[] commands) => SignIn.Concat(commands).ToArray();

    /// <summary>Sign in, enter the town (Home), then the commands.</summary>
    public static string[] AtHome(params string[] commands) => AtHomeAs("zhaoyun", commands);

    /// <summary>AtHome signed in with this account name.</summary>
    public static string[] AtHomeAs(string account, params string[] commands) => SignInAs(account).Concat(new[] { "click EnterButton", "wait 3" }).Concat(commands).ToArray();

    /// <summary>The stand-in's own reply file (e.g. "1_2.json"), each text at an even index replaced by the one after it.</summary>
    public static string Reply(string name, params string[] fromTo)
    {
        string text = File.ReadAllText(Path.Combine(new GameServer().RepliesFolder, name));
        for (int i = 0; i + 1 < fromTo.Length; i += 2) text = text.Replace(fromTo[i], fromTo[i + 1]);
        return text;
    }

    /// <summary>Folder of this run's own reply files, searched before the stand-in's; deleted on Dispose.</summary>
    public string Replies => Path.Combine(Prefs, "replies");

    /// <summary>A run whose server answers first from a folder of other replies.</summary>
    public GameRun(string replies)
    {
        Server.OverrideFolders.Add(replies);
        Server.Start();
    }

    /// <summary>A run whose server answers first with these reply files (name e.g. "1_2.json" or "77_1.npc_id=16100002.json").</summary>
    public GameRun(params (string name, string json)[] replies)
    {
        Directory.CreateDirectory(Replies);
        Server.OverrideFolders.Add(Replies);
        foreach (var reply in replies) Answer(reply.name, reply.json);
        Server.Start();
    }

    /// <summary>Writes (or rewrites) one of this run's own reply files.</summary>
    public void Answer(string name, string json) => File.WriteAllText(Path.Combine(Replies, name), json);

    /// <summary>Runs the player with these commands (one a line; quit is added) and returns its output.</summary>
    public string Play(params string[] commands)
    {
        string player = Path.Combine(AppContext.BaseDirectory, "Player.dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        foreach (string a in new[] { player, "--host", "127.0.0.1:" + Server.HttpPort, "--prefs", Prefs, "--assets", Server.AssetsFolder })
            start.ArgumentList.Add(a);
        if (Debug) start.ArgumentList.Add("--debug");
        using (Process process = Process.Start(start))
        {
            process.StandardInput.WriteLine(string.Join("\n", commands));
            process.StandardInput.WriteLine("quit");
            process.StandardInput.Close();
            string error = null;
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) error += e.Data + "\n"; };
            process.BeginErrorReadLine();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit(120000);
            return output + error;
        }
    }

    /// <summary>Plays AtHome(commands): signs in (as Account), enters the town, then the commands.</summary>
    public string PlayAtHome(params string[] commands) => Play(AtHomeAs(Account, commands));

    /// <summary>The requests the server received, one line each ("module,action {args}" or "HTTP ...").</summary>
    public string Received
    {
        get { lock (Server.Received) return string.Join("\n", Server.Received); }
    }

    /// <summary>Whether a received request line starts with request.</summary>
    public bool Got(string request) => ("\n" + Received).Contains("\n" + request);

    /// <summary>Index of the first received request line that starts with prefix ("module,action {..."), -1 if none.</summary>
    public int RequestIndex(string prefix) => Array.FindIndex(Received.Split('\n'), l => l.StartsWith(prefix));

    public void Dispose()
    {
        Server.Stop();
        if (Directory.Exists(Prefs)) Directory.Delete(Prefs, true);
    }
}
