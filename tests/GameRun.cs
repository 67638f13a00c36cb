using System;
using System.Diagnostics;
using System.IO;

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

    public GameRun(string replies = null)
    {
        if (replies != null) Server.OverrideFolders.Add(replies);
        Server.Start();
    }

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

    /// <summary>The requests the server received, one line each ("module,action {args}" or "HTTP ...").</summary>
    public string Received
    {
        get { lock (Server.Received) return string.Join("\n", Server.Received); }
    }

    public void Dispose()
    {
        Server.Stop();
        if (Directory.Exists(Prefs)) Directory.Delete(Prefs, true);
    }
}
