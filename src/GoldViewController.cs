/*
 * Drives the gold settings tab: one master toggle stored in SettingConfig.isOpenGold, plus a tiled
 * list of per-entry toggles built from XmlSetConfig rows of type GOLD. Every master toggle change
 * saves the value and rebuilds the list. The list animates and the sound is muted until mIsFirst
 * is cleared after the first change.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 金币系统设置View控制逻辑
/// </summary>
public class GoldViewController : Controller
{
    private const int GOLD = 2;                   //系统设置 金币管理类型

    private UIListLayoutTiled mGoldList;
    private bool mIsFirst = true;//默认第一次是进入系统后第一次点击按钮

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mGoldList = UnityHelper.Get<UIListLayoutTiled>(transform, "ToggleView/listContent");
        mGoldList.ItemRenderer = AssetManager.LoadAtModule("SetToggleItemRender", "Setting/Item");
        UILabel lbAllLabel = UnityHelper.Get<UILabel>(transform, "lbAllGold");
        lbAllLabel.text = XmlModel.GetLanguage("set_goldconfirm");
        UIToggle toggle = UnityHelper.Get<UIToggle>(transform, "lbAllGold/Toggle");
        toggle.value = SettingConfig.isOpenGold;
        EventDelegate.Add(toggle.onChange, delegate()
        {
            SettingConfig.isOpenGold = toggle.value;
            // Runs before mIsFirst is cleared, so the list built by the first change callback is
            // the one that animates in.
            SetGoldView();
            if (!mIsFirst)
            {
                AudioManager.PlaySound("other");
            }
            mIsFirst = false;
        });

        base.Start();
    }

    /// <summary>
    /// 设置金币开关View
    /// </summary>
    private void SetGoldView()
    {
        ListCollection data = new ListCollection();
        ArrayList xmlGoldList = XmlModel.GetAll("XmlSetConfig");
        // Rows are numbered from 2 in the order XmlSetConfig returns them, and the item renderer
        // uses this number to pick its background.
        int index = 2;
        foreach (object obj in xmlGoldList)
        {
            XmlSetConfig xmlGold = obj as XmlSetConfig;
            if (xmlGold.type == GOLD)
            {
                SetToggleValue value = new SetToggleValue(xmlGold, index++);
                data.Add(value);
            }
            mGoldList.DataProvider = data;
            if (mIsFirst)
            {
                mGoldList.InvalidAnimateNow(1);
            }
        }
    }
}
