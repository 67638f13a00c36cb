using UnityEngine;

/// <summary>
/// Application-level actions.
/// </summary>
public class GameManager
{
    private static GameManager mInstance;

    public static GameManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GameManager();
        }
        return mInstance;
    }

    /// <summary>
    /// Ends the session and restarts the client at the login: the connection is closed quietly,
    /// models, timers and screens are dropped, and the main scene is loaded again with the checks
    /// redone (so a new language's tables are read) before Login shows.
    /// </summary>
    public void RetrunLogin()
    {
        SocketManager.GetInstance().Stop(false);
        Config.IsLogined = false;
        Config.IsCheck = false;
        UpdateManager.GetInstance().Clear();
        ModelManager.Clear();
        ModuleManager.Clear();
        AssetManager.ClearBattleCaches();
        Application.LoadLevel("Main");
    }
}
