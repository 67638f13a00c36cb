/*
 * Builds the game settings panel. It has music and sound toggles that write straight into
 * SettingConfig, localized labels, and a language button showing the current language. It also has
 * two buttons that open localized web addresses and one button whose label and action depend on
 * Config.IsDebug. All wiring happens once in Start, and the only state kept is two flags that mute
 * the click sound on each toggle's first change callback.
 */
using UnityEngine;

/// <summary>
/// 游戏系统设置View控制逻辑
/// </summary>
public class GameViewController : Script
{
    /// <summary>
    /// Cleared by the first music onChange callback. That first change is saved but plays no button
    /// sound, so the sound starts from the second callback onward.
    /// </summary>
    private bool mIsFirstMusic = true;  //默认第一次是进入系统后第一次点击按钮
    private bool mIsFirstSound = true;  //默认第一次是进入系统后第一次点击按钮

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        base.Start();

        //初始化音乐开关和音效开关
        UIToggle togMusic = UnityHelper.Get<UIToggle>(transform, "togMusic");
        togMusic.value = SettingConfig.isOpenMusic;
        EventDelegate.Add(togMusic.onChange, delegate()
        {
            SettingConfig.isOpenMusic = togMusic.value;
            if (!mIsFirstMusic)
            {
                AudioManager.PlayButtonSound();
            }
            mIsFirstMusic = false;
        });

        UIToggle togSound = UnityHelper.Get<UIToggle>(transform, "togSound");
        togSound.value = SettingConfig.isOpenSound;
        EventDelegate.Add(togSound.onChange, delegate()
        {
            SettingConfig.isOpenSound = togSound.value;
            if (!mIsFirstSound)
            {
                AudioManager.PlayButtonSound();
            }
            mIsFirstSound = false;
        });

        UILabel label = UnityHelper.Get<UILabel>(togMusic, "Label");
        label.text = XmlModel.GetLanguage("set_music");

        UILabel label2 = UnityHelper.Get<UILabel>(togSound, "Label");
        label2.text = XmlModel.GetLanguage("set_sound");

        UILabel buleLabel = UnityHelper.Get<UILabel>(transform, "btnBBS/Label");
        buleLabel.text = XmlModel.GetLanguage("set_bbs");
        UILabel redLabel = UnityHelper.Get<UILabel>(transform, "btnKefu/Label");
        redLabel.text = XmlModel.GetLanguage("set_kefu");

        UIButton btnLanguage = UnityHelper.GetButton(transform, "btnLanguage");
        EventDelegate.Add(btnLanguage.onClick, delegate()
        {
            AudioManager.PlayButtonSound();
            LanguagePopup.Show();
        });


        // Looks up the row for the active language; if none is found, the language button keeps
        // the title, name and flag the prefab already has.
        XmlLangue curLangueData = XmlModel.Get<XmlLangue>(Config.Language);
        if (curLangueData != null)
        {
            UILabel language = UnityHelper.GetLabel(btnLanguage, "lbTitle");
            language.text = curLangueData.tip;
            UILabel tip = UnityHelper.GetLabel(btnLanguage, "lbLanguageName");
            tip.text = curLangueData.name;
            UISprite sprFlag = UnityHelper.GetSprite(btnLanguage, "flag");
            sprFlag.spriteName = curLangueData.img;
        }

        EventDelegate.Add(UnityHelper.GetButton(transform, "btnBBS").onClick, delegate()
        {
            AudioManager.PlayButtonSound();
            Application.OpenURL(XmlModel.GetLanguage("set_bbsweb"));
        });

        EventDelegate.Add(UnityHelper.GetButton(transform, "btnKefu").onClick, delegate()
        {
            AudioManager.PlayButtonSound();
            Application.OpenURL(XmlModel.GetLanguage("set_kefuweb"));
        });

        UIButton btnReport = UnityHelper.GetButton(transform, "btnReport");
        // Outside debug builds, the report button is relabelled and reused as a return-to-login
        // button; in debug it keeps its prefab label and asks for a report key instead.
        if (!Config.IsDebug)
        {
            UILabel btn = UnityHelper.GetLabel(transform, "btnReport/Label");
            btn.text = XmlModel.GetLanguage("set_changeserver");
        }
        EventDelegate.Add(btnReport.onClick, delegate()
        {
            AudioManager.PlayButtonSound();
            if (Config.IsDebug)
            {
                // The entered value is passed on through ToString, so whatever the input alert
                // returns is used as the report key.
                InputAlert.Show("查看战报", "请输入战报", delegate(object key)
                {
                    BattleController.ShowReport(key.ToString());
                });
            }
            else
            {
                GameManager.GetInstance().RetrunLogin();
            }
        });

    }
}
