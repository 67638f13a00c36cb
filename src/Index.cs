/*
 * Sets up the app on Awake: frame rate, screen sleep, Config scale values and audio switches.
 * Start opens the Load module unless isObb is set. Every frame drives the socket and update
 * managers, and focus and pause changes are passed to GlobalModel observers.
 */
using System;
using UnityEngine; 

public class Index : MonoBehaviour
{
    public bool isObb = false;
    private bool isEsc = false;

    private void Awake()
    {
        if (Config.IsLogined)
        {
            return;
        }

        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        float aspect = (float)Screen.width / (float)Screen.height;
        float target = 1.7777778f;
        Config.Aspect = aspect;
        // GameScale is the screen aspect over the target: for example, 2340x1080 gives about 2.167
        // / 1.778 = 1.22, while an exact match gives 1.
        Config.GameScale = aspect / target; 

        // This is the width for a 720-unit-tall layout: for example, 2340x1080 gives round(720 *
        // 2.1667) = 1560.
        Config.RealWidth = (float)Math.Round(720f * Screen.width / Screen.height);
        AssetManager.CoroutineBehaviour = this;
        
        AudioManager.GetInstance().IsMusic = SettingConfig.isOpenMusic;
        AudioManager.GetInstance().IsSound = SettingConfig.isOpenSound;

        Logger.Log("Real Width: " + Config.RealWidth + " Scale: " + Config.GameScale);
    }

	private void Start () 
    { 
        if (!isObb)
        {
            ModuleManager.Show("Load", false);                
        }
	}

    private void OnApplicationFocus(bool isFocus)
    {
        ModelManager.GetModel<GlobalModel>().NotifyAnObserver("Focus", isFocus);
    }

    private void OnApplicationPause(bool isPause)
    {
        ModelManager.GetModel<GlobalModel>().NotifyAnObserver("Pause", isPause);
    }

    private void Update()
    {
        SocketManager.GetInstance().Update(Time.deltaTime);
        UpdateManager.GetInstance().Update(Time.deltaTime);
    }
}
