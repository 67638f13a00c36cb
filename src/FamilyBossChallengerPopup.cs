/*
 * Shows one challenger's boss-fight record: avatar, level, name, rank, damage and battle power,
 * plus a list of their heroes. Show creates the single instance on first use and registers it
 * through Open, then stores the BossTopListValue and calls InvalidNow. CommitData later copies
 * that value into the widgets that Start cached. Close clears mInstance before removing the popup,
 * and both Hide and the close button end there, so the next Show builds a fresh popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilyBossChallengerPopup : UIAutoCommitBehaviour
{
    private static FamilyBossChallengerPopup mInstance = null;

    private BossTopListValue mData;

    private UISprite mSprHead;
    private UILabel mLblLevel;
    private UILabel mLblName;
    private UILabel mLblRankTitle;
    private UILabel mLblHurtTitle;
    private UILabel mLblPowerTitle;
    private UILabel mLblRankNum;
    private UILabel mLblHurtNum;
    private UILabel mLblPowerNum;

    private UIButton mBtnClose;

    private UIListContent mList;

    /// <summary>
    /// Looks up each widget by its child path under this transform and fills the three column
    /// titles from language keys; base.Start runs last, after every field is set.
    /// </summary>
    protected override void Start()
    {
        mSprHead = UnityHelper.GetSprite(transform, "Head");
        mLblLevel = UnityHelper.GetLabel(transform, "Level/Label");
        mLblName = UnityHelper.GetLabel(transform, "Name");
        mLblRankTitle = UnityHelper.GetLabel(transform, "RankTitle");
        mLblHurtTitle = UnityHelper.GetLabel(transform, "HurtTitle");
        mLblPowerTitle = UnityHelper.GetLabel(transform, "PowerTitle");
        mLblRankNum = UnityHelper.GetLabel(transform, "RankNum");
        mLblHurtNum = UnityHelper.GetLabel(transform, "HurtNum");
        mLblPowerNum = UnityHelper.GetLabel(transform, "PowerNum");

        mLblRankTitle.text = XmlModel.GetLanguage("family_bossChallengerRank");
        mLblHurtTitle.text = XmlModel.GetLanguage("family_bossChallengerHurt");
        mLblPowerTitle.text = XmlModel.GetLanguage("family_bossRankPower");

        mBtnClose = UnityHelper.GetButton(transform, "Btn_close");
        EventDelegate.Add(mBtnClose.onClick, OnClickClose);

        // The list draws each entry with the HeroItemRender control and starts with an empty
        // ListCollection, which CommitData fills.
        mList = UnityHelper.Get<UIListContent>(transform, "ListHero/List");
        mList.ItemRenderer = AssetManager.LoadAtControls("HeroItemRender");
        mList.DataProvider = new ListCollection();
        base.Start();
    }

    private void OnClickClose()
    {
        AudioManager.PlayCloseSound();

        Hide();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mSprHead.spriteName = mData.AvatarID.ToString();
            mLblHurtNum.text = mData.Hurt_hp.ToString();
            mLblLevel.text = mData.Level.ToString();
            mLblName.text = mData.Nickname;
            mLblRankNum.text = mData.Order_num.ToString();
            mLblPowerNum.text = mData.Battle_num.ToString();

            // The list is cleared and rebuilt only when Hero_list has entries; a null or empty
            // array leaves the list as it was.
            if (mData.Hero_list != null && mData.Hero_list.Length > 0)
            {
                mList.DataProvider.Clear();
                for (int i = 0; i < mData.Hero_list.Length; i++)
                {
                    // Each hero is converted to a MapHeroValue, with hero_id copied across and
                    // hero_lv stored as cur_level.
                    MapHeroValue mapHeroValue = new MapHeroValue();

                    mapHeroValue.hero_id = mData.Hero_list[i].hero_id;
                    mapHeroValue.cur_level = mData.Hero_list[i].hero_lv;

                    mList.DataProvider.Add(mapHeroValue);
                }
            }
        }

    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, false, parent);
    }

    private void Close()
    {
        // mInstance is cleared first, so a Show after closing creates a new popup instead of
        // reusing this one.
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }

    static public void Show(BossTopListValue data, TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyBossChallengerPopup", "Family");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            mInstance = go.GetComponent<FamilyBossChallengerPopup>();

            mInstance.Open(parent);
        }

        mInstance.mData = data;
        mInstance.InvalidNow();

    }
    static public void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Close();
        }
    }

    protected void OnDestroy()
    {
    }
}
