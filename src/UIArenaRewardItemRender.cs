using UnityEngine;

/// <summary>
/// Row for one weekly arena reward. The claim button forwards the row's value through eventHandler
/// with type "Select".
/// </summary>
public class UIArenaRewardItemRender : UIItemRenderer
{
    /// <summary>
    /// The item.
    /// </summary>
    private UIItemItemRenderer mItem;
    /// <summary>
    /// The lbl.
    /// </summary>
    private UILabel mLbl;
    /// <summary>
    /// The lbl number.
    /// </summary>
    private UILabel mLblNum;
    /// <summary>
    /// The button.
    /// </summary>
    private UIButton mBtn;
    /// <summary>
    /// The lbl button.
    /// </summary>
    private UILabel mLblBtn;
    /// <summary>
    /// The bg.
    /// </summary>
    private UISprite mBg;

    private AthleticsWeekRewardValue mValue;

    private ItemValue mItemValue;
    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void Start()
    {
        // 查找道具组件
        mItem = UnityHelper.GetObject(this.transform, "ItemItemRender").GetComponent<UIItemItemRenderer>();
        // 查找悬浮事件绑定方法
        mItem.eventHandler = new TypeEventHandler(OnInfo);
        // 查找游戏组件 文本
        mLbl = UnityHelper.GetLabel(this.transform, "Lbl");
        // 查找游戏组件 数量
        mLblNum = UnityHelper.GetLabel(this.transform, "LblNum");
        // 查找游戏组建 领取按钮
        mBtn = UnityHelper.GetButton(this.transform, "Btn");
        // 查找领取按钮下面的文本
        mLblBtn = UnityHelper.GetLabel(mBtn, "Lbl");
        // 查找游戏组件 背景图
        mBg = UnityHelper.GetSprite(this.transform, "Bg");
        // 设置按钮文本 领取
        mLblBtn.text = XmlModel.GetLanguage("arena_reward_item_btn_lbl");
        EventDelegate.Add(mBtn.onClick, OnBtn);
        // 调用方法
        base.Start();
    }

    /// <summary>
    /// Commits the data.
    /// </summary>
    protected override void CommitData()
    {
        if (mData != null)
        {
            // 实例化对象
            mValue = mData as AthleticsWeekRewardValue;
            // 获取数据
            XmlFighterWeekReward data = XmlModel.Get<XmlFighterWeekReward>(mValue.id);
            // 得到数据
            string[] tmpCondition = data.condition.Split(new char[] { '_' });

            // The condition is split on '_' and only the second part is shown, so every condition
            // needs at least one '_'.
            mLbl.text = string.Format(XmlModel.GetLanguage("arena_reward_condition"), tmpCondition[1]);

            // A zero get flag disables the button, and a claimed reward (open_reward == 1) also
            // disables it and changes its label. The button and its label are reset first, so a
            // recycled renderer starts from the claimable state.
            mBtn.isEnabled = true;
            mLblBtn.text = XmlModel.GetLanguage("arena_reward_item_btn_lbl");
            if (mValue.@get == 0)
            {
                // 不可领取
                mBtn.isEnabled = false;
            }

            if (mValue.open_reward == 1)
            {
                // 已领取
                mBtn.isEnabled = false;
                mLblBtn.text = XmlModel.GetLanguage("arena_rewarded");
            }

            mItemValue = new ItemValue();
            mItemValue.item_id = mValue.reward.bid;
            // The icon is given a count of 1 and the real reward amount goes in LblNum, so the
            // icon does not show its own stack count.
            mItemValue.num = 1;

            mItem.Data = mItemValue;

            mLblNum.text = mValue.reward.num.ToString();
            // The background alternates between panel6 and panel7 on the parity of mValue.num.
            if(mValue.num %2 == 1)
            {
                mBg.spriteName = "panel6";
            }
            else
            {
                mBg.spriteName = "panel7";
            }										  
        }
    }

    private void OnBtn()
    {
        AudioManager.PlayButtonSound();
        if (eventHandler!=null)
        {
            eventHandler("Select", mValue);
        }
    }

    private void OnInfo(string type, object data)
    {
        AudioManager.PlayButtonSound();
        // 悬浮显示道具说明
        ItemDescPopup.Show(mItemValue.item_id);
    }
}
