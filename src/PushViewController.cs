/*
 * Drives the push settings tab: a master toggle plus a tiled list of per-entry toggles built from
 * XmlSetConfig rows of type PUSH. The first onChange callback only clears mIsFirst and builds the
 * list. From the second callback on, each change plays a sound, saves SettingConfig.isOpenPush and
 * sends RequestSetPush with type PUSH and 1 or 0.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 推送系统设置View控制逻辑
/// </summary>
public class PushViewController : Controller
{
    private const int PUSH = 1;                   //系统设置 推送管理类型

    private UIListLayoutTiled mPushList;
    private bool mIsFirst = true;//默认第一次是进入系统后第一次点击按钮

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mPushList = UnityHelper.Get<UIListLayoutTiled>(transform, "ToggleView/listContent");
        mPushList.ItemRenderer = AssetManager.LoadAtModule("SetToggleItemRender", "Setting/Item");
        UILabel lbAllLabel = UnityHelper.Get<UILabel>(transform, "lbAllPush");
        lbAllLabel.text = XmlModel.GetLanguage("set_pushconfirm");
        UIToggle toggle = UnityHelper.Get<UIToggle>(transform, "lbAllPush/Toggle");
        toggle.value = SettingConfig.isOpenPush;

        EventDelegate.Add(toggle.onChange, delegate()
        {
            // The first callback stores nothing and sends no request, so the value loaded from
            // SettingConfig just above stays as it is.
            if (!mIsFirst)
            {
                AudioManager.PlaySound("other");
                SettingConfig.isOpenPush = toggle.value;
                CityModel model = ModelManager.GetModel<CityModel>();
                model.RequestSetPush(PUSH, toggle.value ? 1 : 0);
            }
            else
            {
                mIsFirst = false;
            }
            SetPushView();
        });

        base.Start();
    }

    /// <summary>
    /// 设置推送开关View
    /// </summary>
    private void SetPushView()
    {
        ListCollection data = new ListCollection();
        ArrayList xmlPushList = XmlModel.GetAll("XmlSetConfig");
        // Rows are numbered from 2 in config order, which gives the item renderer its background
        // choice.
        int index = 2;
        foreach (object obj in xmlPushList)
        {
            XmlSetConfig xmlPush = obj as XmlSetConfig;
            if (xmlPush.type == PUSH)
            {
                SetToggleValue value = new SetToggleValue(xmlPush, index++);
                data.Add(value);
            }
            mPushList.DataProvider = data;
            if (mIsFirst)
            {
                mPushList.InvalidAnimateNow(1);
            }
        }
    }
}
