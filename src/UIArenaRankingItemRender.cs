using UnityEngine;

/// <summary>
/// List row for the arena ranking board. Ranks 1 to 3 show a medal sprite, and other ranks show the
/// number as text.
/// </summary>
public class UIArenaRankingItemRender : UIItemRenderer
{
    /// <summary>
    /// The player icon.
    /// </summary>
    public UISprite mPlayerIcon;
    /// <summary>
    /// The lbl ranking.
    /// </summary>
    private UILabel mLblRanking;
    /// <summary>
    /// The lbl lv.
    /// </summary>
    private UILabel mLblLv;
    /// <summary>
    /// The lbl name.
    /// </summary>
    private UILabel mLblName;
    /// <summary>
    /// The bg.
    /// </summary>
    private UISprite mBg;
    /// <summary>
    /// The spr ranking.
    /// </summary>
    private UISprite mSprRanking;
    /// <summary>
    /// The button.
    /// </summary>
    private UIButton mBtn;
    /// <summary>
    /// The lbl button.
    /// </summary>
    private UILabel mLblBtn;
    /// <summary>
    /// The lb lfamilyname.
    /// </summary>
    private UILabel mLblFamilyName;
    /// <summary>
    /// The spr icon1.
    /// </summary>
    private UISprite mSprIcon1;
    /// <summary>
    /// The spr icon2.
    /// </summary>
    private UISprite mSprIcon2;
    /// <summary>
    /// The spr icon3.
    /// </summary>
    private UISprite mSprIcon3;
    /// <summary>
    /// The icon.
    /// </summary>
    private GameObject Icon;
    /// <summary>
    /// The defianter value.
    /// </summary>
    private DefianterValue mValue;

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void Start()
    {
        //玩家头像
        mPlayerIcon = UnityHelper.GetSprite(this.transform, "HeroItemRender/Head/Icon");
        // 排名
        mLblRanking = UnityHelper.GetLabel(this.transform, "LblRanking");
        // 等级
        mLblLv = UnityHelper.GetLabel(this.transform, "LblLv");
        // 名字
        mLblName = UnityHelper.GetLabel(this.transform, "LblName");
        // 背景
        mBg = UnityHelper.GetSprite(this.transform, "Bg");
        // 排名图片
        mSprRanking = UnityHelper.GetSprite(this.transform, "SprRanking");
        // 查看按钮
        mBtn = UnityHelper.GetButton(this.transform, "Btn");
        // The view button passes this row's DefianterValue to the player info popup.
        EventDelegate.Add(mBtn.onClick, OnShowInfo);
        // 按钮文字
        mLblBtn = UnityHelper.GetLabel(mBtn, "Lbl");
        mLblBtn.text = XmlModel.GetLanguage("arena_ranking_view_item_text");
        // 工会名字
        mLblFamilyName = UnityHelper.GetLabel(this.transform, "LblFamilyName");
        // 工会徽章
        Icon = UnityHelper.GetObject(this.transform, "Icon");
        // 工会图标1
        mSprIcon1 = UnityHelper.GetSprite(Icon, "Icon1");
        // 工会图标2
        mSprIcon2 = UnityHelper.GetSprite(Icon, "Icon2");
        // 工会图标3
        mSprIcon3 = UnityHelper.GetSprite(Icon, "Icon3");

        // 调用父级方法
        base.Start();
    }

    /// <summary>
    /// Commits the data.
    /// </summary>
    protected override void CommitData()
    {
        if (mData != null)
        {
            mValue = mData as DefianterValue;
            // 设置排名数
            mLblRanking.text = mValue.order_num.ToString();
            // Only ranks 1, 2 and 3 set a medal sprite, named "rank1" to "rank3". For rank 4 and
            // above the sprite keeps its old name but is hidden below.
            if (mValue.order_num == 1)
            {
                mSprRanking.spriteName = "rank" + mValue.order_num.ToString();
            }
            if (mValue.order_num == 2)
            {
                mSprRanking.spriteName = "rank" + mValue.order_num.ToString();
            }
            if (mValue.order_num == 3)
            {
                mSprRanking.spriteName = "rank" + mValue.order_num.ToString();
            }

            // 如果排名大于3隐藏排名图片,显示排名数字
            if (mValue.order_num > 3)
            {
                mSprRanking.gameObject.SetActive(false);
                mLblRanking.gameObject.SetActive(true);
            }
            else
            {
                mSprRanking.gameObject.SetActive(true);
                mLblRanking.gameObject.SetActive(false);
            }

            // 设置玩家头像
			mPlayerIcon.spriteName = "h"+mValue.pic;
            // 设置玩家等级
            mLblLv.text = "Lv." + mValue.level;
            // 设置玩家名称
            mLblName.text = mValue.nickname;
            // 设置显示隐藏背景
            mBg.gameObject.SetActive((mValue.order_num % 2) == 1);
            mLblFamilyName.text = mValue.familyname;
            // The guild badge string must hold at least three comma-separated parts, or CreateIcon
            // goes out of bounds. A null or empty string hides the badge.
            if (mValue.huid != null && !mValue.huid.Equals(string.Empty))
            {
                CreateIcon(mValue.huid);
            }
            else
            {
                Icon.gameObject.SetActive(false);
            }
        }
    }

    private void OnShowInfo()
    {
        AudioManager.PlayButtonSound();
        ArenaPlayerInfoPopup.Show(mValue);
    }

    private void CreateIcon(string str)
    {
        Icon.gameObject.SetActive(true);
        string[] tmp = str.Split(new char[] { ',' });
        // Each part selects one badge layer, for example "5,2,7" gives sprites "1_5", "2_2" and
        // "3_7".
        mSprIcon1.spriteName = "1_" + tmp[0];
        mSprIcon2.spriteName = "2_" + tmp[1];
        mSprIcon3.spriteName = "3_" + tmp[2];
    }
}
