/*
 * Renders one seven-day task row: text with optional progress, an action button whose meaning
 * depends on the task state, and a nested list of reward items. CommitData reads a RewardValue.
 * For Jump, the button raises "Click" with the jump target. For Get, it stores xml.ratio in the
 * static TASK_ID and raises "RewardEquip" with it as a string, and for Got it does nothing.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// 七天任务奖励的itemRender
/// </summary>
public class UISevenDayRewardItemRender : UIItemRenderer
{
    private UILabel mLabel;
    /// <summary>
    /// Format text cached at Start and reused by every CommitData.
    /// </summary>
    private string mRewardProcess;
    private UIListContent mRewardList;
    private UIButton mGetRewardBtn;
    private UILabel mGetRewardLb;
    private ButtonType mBtnType;

    public enum ButtonType
    {
        Jump,   //跳主线
        Get,    //领取
        Got     //完成
    }

    public static int TASK_ID;
    private bool mIsFirst = true;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mLabel = UnityHelper.GetLabel(transform, "lbTitle");
        mRewardProcess = XmlModel.GetLanguage("sevenday_process");
        mRewardList = UnityHelper.Get<UIListContent>(transform, "scollView/listContent");
        mRewardList.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
        mRewardList.eventHandler = ShowItemDesc;

        mGetRewardBtn = UnityHelper.GetButton(transform, "button");
        UIEventListener.Get(mGetRewardBtn.gameObject).onClick =
            OnClickGetReward;
        mGetRewardLb = UnityHelper.GetLabel(transform, "button/label");
        base.Start();
    }

    /// <summary>
    /// 数据提交
    /// </summary>
    protected override void CommitData()
    {
        RewardValue value = (mData as RewardValue);
        StringBuilder sb = new StringBuilder(value.xml.content);
        // Progress is shown only for rows with a nonzero jump, as the current ratio against the
        // configured ratio.
        if (value.xml.jump != 0)
            sb.Append(string.Format(mRewardProcess, value.ratio, value.xml.ratio));
        mLabel.text = sb.ToString();
        SetGetRewardBtn(value.finish, value.xml.jump, value.isEnable);
        SetReward(value.xml.reward);
    }

    /// <summary>
    /// 领取按钮设置
    /// </summary>
    private void SetGetRewardBtn(int type, int jump, bool btnEnable)
    {
        mBtnType = (ButtonType)type;
        // The label key uses the enum's number: Jump 0, Get 1 and Got 2 give "sevenday_getbtn0"
        // through "sevenday_getbtn2".
        mGetRewardLb.text = XmlModel.GetLanguage(string.Format("sevenday_getbtn{0}", (int)mBtnType));
        // Disabled when the row is already Got, or when it is a Jump and the row is not enabled; a
        // Get button stays clickable even on a row that is not enabled.
        if (mBtnType == ButtonType.Got || (!btnEnable && (int)mBtnType == (int)ButtonType.Jump))
        {
            mGetRewardBtn.isEnabled = false;
        }
        else
        {
            mGetRewardBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// 设置奖励物品
    /// </summary>
    /// <param name="reward"></param>
    private void SetReward(string reward)
    {
        ListCollection data = new ListCollection();
        string[] strs = reward.Split('|');
        foreach (string str in strs)
        {
            data.Add(str);
        }
        mRewardList.DataProvider = data;
        // Only the first list fill of this renderer animates; later commits replace the data
        // without animation.
        if (mIsFirst)
        {
            mRewardList.InvalidAnimateNow(1);
            mIsFirst = false;
        }
    }

    /// <summary>
    /// 点击领取奖励
    /// </summary>
    /// <param name="gameObj"></param>
    private void OnClickGetReward(GameObject gameObj)
    {
        AudioManager.PlayButtonSound();
        XmlSevenTasks xml = (mData as RewardValue).xml;
        switch (mBtnType)
        {
            case ButtonType.Jump:
                if (eventHandler != null)
                {
                    eventHandler("Click", xml.jump);
                }
                break;
            case ButtonType.Get:
                TASK_ID = xml.ratio;
                if (eventHandler != null)
                {
                    eventHandler("RewardEquip", TASK_ID.ToString());
                }
                break;
        }
    }

    /// <summary>
    /// 显示item描述
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    private void ShowItemDesc(string type, object data)
    {
        // Each reward string must hold at least three comma-separated integers: "1,1001,5" yields
        // bid 1, id 1001, ctype "1" and num 5. int.Parse throws on anything non-numeric.
        string[] equips = (data as string).Split(',');
        ItemDescPopup.Show(new CommonRewardValue()
        {
            bid = int.Parse(equips[0]),
            id = int.Parse(equips[1]),
            ctype = equips[0], 
            num = int.Parse(equips[2]),
        });
    }
}
