using System;
using UnityEngine;

/// <summary>
/// UI arena item renderer.
/// </summary>
public class UIArenaItemRender : UIItemRenderer
{
    /// <summary>
    /// The head item.
    /// </summary>
    private UIHeroItemRenderer mHeroItem;                   // 头像
    /// <summary>
    /// The player icon.
    /// </summary>
    public UISprite mPlayerIcon;                            // 玩家头像
    /// <summary>
    /// The lablel name.
    /// </summary>
    private UILabel mLblName;                               // 玩家名称
    /// <summary>
    /// The lablel ranking number.
    /// </summary>
    private UILabel mLblRankingNum;                         // 排名
    /// <summary>
    /// The lablel power.
    /// </summary>
    private UILabel mLblPower;                              // 战斗力
    /// <summary>
    /// The button.
    /// </summary>
    private UIButton mBtn;                                  // 挑战按钮
    /// <summary>
    /// The lablel button.
    /// </summary>
    private UILabel mLblBtn;                                // 挑战文本
    /// <summary>
    /// The lablel lv.
    /// </summary>
    private UILabel mLblLv;                                 // 等级
    /// <summary>
    /// The type.
    /// </summary>
    private GameObject mType;                               // 排名类型
    /// <summary>
    /// The info.
    /// </summary>
    private UnityEngine.GameObject mInfo;                   // 除自己信息外
    /// <summary>
    /// The ranking background.
    /// </summary>
    private UISprite mRankingBg;                            // 排名类型背景
    /// <summary>
    /// The ranking number number.
    /// </summary>
    private UISprite mRankingNumNum;                        // 排名类型排名数
    /// <summary>
    /// The value.
    /// </summary>
    private DefianterValue mValue;                          // 数据

    /// <summary>
    /// The arena model.
    /// </summary>
    private ArenaModel mModel;

    /// <summary>
    /// Caches the arena model and child widgets, and wires the challenge button and the avatar tap.
    /// The base Start runs last so the first CommitData finds every widget already assigned.
    /// </summary>
    protected override void Start()
    {


        // 实例化
        mModel = ModelManager.GetModel<ArenaModel>();
        // 查找游戏组建
        mPlayerIcon = UnityHelper.GetSprite(this.transform, "HeroItemRender/Head/Icon");
        // 实例化(输出结果为：玩家名称)
        mLblName = UnityHelper.GetLabel(this.transform, "LblName");

        mLblRankingNum = UnityHelper.GetLabel(this.transform, "Info/LblRankingNum");

        mLblPower = UnityHelper.GetLabel(this.transform, "LblPower");

        mLblLv = UnityHelper.GetLabel(this.transform, "LblLv");
        // 实例化
        mBtn = UnityHelper.GetButton(this.transform, "Info/Btn");
        // 实例化
        mLblBtn = UnityHelper.GetLabel(mBtn, "Lbl");
        // 查找对象方法绑定或移除指定的事件。
        EventDelegate.Add(mBtn.onClick, OnBtn);
        // 实例化
        mType = UnityHelper.GetObject(this.transform, "Type");
        // 实例化
        mInfo = UnityHelper.GetObject(this.transform, "Info");
        // 实例化
        mRankingBg = UnityHelper.GetSprite(mType, "bg");
        // 实例化
        mRankingNumNum = UnityHelper.GetSprite(this.transform, "Type/SprNum");
        // 实例化
        mHeroItem = UnityHelper.Get<UIHeroItemRenderer>(transform, "HeroItemRender");
        // 点击相应对象
        UIEventListener.Get(mHeroItem.gameObject).onClick = OpenPlayerInfo;
        // 方法主体
        base.Start();
    }

    /// <summary>
    /// Commits the data.
    /// </summary>
    protected override void CommitData()
    {

        // 判断数据是否为空
        if (mData != null)
        {
            // 实例化数据对象
            mValue = mData as DefianterValue;
            // The row whose rank equals the player's own ranking shows the rank badge instead of
            // the Info group, so the player's own row has no challenge button.
            if (mValue.order_num == mModel.mMyRanking)
            {
                // 为自己排名,设置显示
                mType.SetActive(true);
                mInfo.SetActive(false);
                // 设置排名图片
                mRankingBg.spriteName = mValue.order_num.ToString();
                // Badge sprites are named from the rank, for example rank 3 uses background sprite
                // "3" and number sprite "num3", so the atlas needs one pair for each rank that can
                // be the player's own.
                mRankingNumNum.spriteName = "num" + mValue.order_num;
            }
            else
            {
                // 为别人信息,设置显示
                mType.SetActive(false);
                mInfo.SetActive(true);
            }
            // 设置玩家头像
			mPlayerIcon.spriteName = "h"+mValue.pic;
            // 设置玩家等级
            mLblLv.text = "Lv." + mValue.level.ToString();
            // 设置玩家名称
            mLblName.text = mValue.nickname;
            // 设置玩家排名
            mLblRankingNum.text = XmlModel.GetLanguage("arena_ranking") + mValue.order_num.ToString();
            // 设置玩家战斗力
            mLblPower.text = XmlModel.GetLanguage("arena_power") + mValue.power.ToString();
            // 设置玩家文本
            mLblBtn.text = XmlModel.GetLanguage("arena_dekaron");
        }
    }
    /// <summary>
    /// Raises the btn event.
    /// </summary>
    private void OnBtn()
    {
        AudioManager.PlayButtonSound();
        // Sends the opponent's rank together with the user id. It uses the mValue from the last
        // CommitData, so the button must not be pressed before data is assigned.
        mModel.RankingFight(mValue.order_num, mValue.user_id);
    }

    private void OpenPlayerInfo(GameObject go)
    {
        AudioManager.PlayButtonSound();
        // Opens the popup with a DefianterValue, which the popup renders directly as type 0
        // without a server fetch.
        ArenaPlayerInfoPopup.Show(mValue);

    }
}
