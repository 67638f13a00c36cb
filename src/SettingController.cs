/*
 * Settings window that loads its five subviews in InitView and saves every setting through
 * SettingConfig.SaveAll when it is destroyed.
 */
using UnityEngine;

/// <summary>
/// 系统设置控制器
/// </summary>
public class SettingController : Window
{
    public GameObject GameView;
    public GameObject UserView;
    public GameObject PushView;
    public GameObject GoldView;
    public GameObject InvideView;

    //初始化界面
    protected override void InitView()
    {
        GameView = Load("GameView");
        UserView = Load("UserView");
        PushView = Load("PushView");
        GoldView = Load("GoldView");
        InvideView = Load("InvideView");
    }

    protected override void OnDestroy()
    {
        // Runs before base teardown, so changes made in any tab are written out.
        SettingConfig.SaveAll();
        base.OnDestroy();
    }
}
