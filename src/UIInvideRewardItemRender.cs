/*
 * Renders one invite reward row: a description with progress, a claim button and a nested list of
 * reward items. CommitData builds the row from an InvideRewardValue. A claim click stores the
 * row's need_gold in the static NEED_GOLD_NUM and raises "RewardEquip" with it. The owning
 * controller uses that value both to send the request and to find the row to mark Got.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// 邀请奖励的itemRender
/// </summary>
public class UIInvideRewardItemRender : UIItemRenderer
{
    private UILabel mLabel;
    private UIListContent mRewardList;
    private UIButton mGetRewardBtn;
    private UILabel mGetRewardLb;
    private ButtonType mBtnType;

    /// <summary>
    /// The integer state from the data is cast straight to this enum, so 0, 1 and 2 map to NotGet,
    /// Get and Got.
    /// </summary>
    public enum ButtonType
    {
        NotGet,//未达成
        Get,   //领取
        Got    //完成
    }

    public static int NEED_GOLD_NUM;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mLabel = UnityHelper.GetLabel(transform, "lbTitle");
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
        InvideRewardValue value = (mData as InvideRewardValue);
        StringBuilder sb = new StringBuilder(value.xml.description);
        // Progress is InvideRewardValue.cur against this row's need_gold, formatted with the
        // shared "sevenday_process" text.
        sb.Append(string.Format(XmlModel.GetLanguage("sevenday_process"), InvideRewardValue.cur, value.xml.need_gold));
        mLabel.text = sb.ToString();
        SetGetRewardBtn(value.state);
        SetReward(value.xml.reward);
    }

    /// <summary>
    /// 领取按钮设置
    /// </summary>
    private void SetGetRewardBtn(int state)
    {
        mBtnType = (ButtonType)state;
        mGetRewardLb.text = XmlModel.GetLanguage(
            mBtnType == ButtonType.Got ? "sevenday_getbtn2" : "sevenday_getbtn1"
            );
        // Only the Get state leaves the button clickable. NotGet and Got both show a disabled
        // button, and only Got uses the Got label text.
        mGetRewardBtn.isEnabled = mBtnType == ButtonType.Get;
    }

    /// <summary>
    /// 设置奖励物品
    /// </summary>
    /// <param name="reward"></param>
    private void SetReward(string reward)
    {
        ListCollection data = new ListCollection();
        // Items are separated by '|', so "a|b" gives two entries; an empty string still gives one
        // empty entry.
        string[] strs = reward.Split('|');
        foreach (string str in strs)
        {
            data.Add(str);
        }
        mRewardList.DataProvider = data;
        mRewardList.InvalidAnimateNow(1);
    }

    /// <summary>
    /// 点击领取奖励
    /// </summary>
    /// <param name="gameObj"></param>
    private void OnClickGetReward(GameObject gameObj)
    {
        AudioManager.PlayButtonSound();
        InvideRewardValue value = (mData as InvideRewardValue);
        NEED_GOLD_NUM = value.xml.need_gold;
        if (eventHandler != null)
        {
            eventHandler("RewardEquip", NEED_GOLD_NUM);
        }
    }

    /// <summary>
    /// 显示item描述
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    private void ShowItemDesc(string type, object data)
    {
        string[] equips = (data as string).Split(',');
        // Each item string needs at least three comma-separated integers: "1,1001,5" gives bid 1,
        // id 1001, ctype "1" and num 5. int.Parse throws on any non-numeric part.
        ItemDescPopup.Show(new CommonRewardValue()
        {
            bid = int.Parse(equips[0]),
            id = int.Parse(equips[1]),
            ctype = equips[0],
            num = int.Parse(equips[2]),
        });
    }
}
