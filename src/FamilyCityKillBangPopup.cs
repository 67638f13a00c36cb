/*
 * Shows a city-war ranking list in a popup. It is a kill ranking by default, or a build ranking
 * with different title and column text when Show passes isKillBang false. Show keeps one instance
 * in a static field, stores the ranking data and the mode, and calls InvalidNow. CommitData then
 * rebuilds the rows from List_vo with 1-based ranks. The close button plays a sound, clears the
 * static field and removes the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilyCityKillBangPopup : UIAutoCommitBehaviour
{
    private static FamilyCityKillBangPopup mInstance = null;
    private FamilyBattleCityRankingInfoValue mData;
    private UIButton mBtnClose;
    private UILabel mLblTitle;
    private UILabel mLblName;
    private UILabel mLblNum;
    private UIListContent mList;
    /// <summary>
    /// Chooses the label texts in CommitData; Show overwrites it on every call.
    /// </summary>
    private bool isKillBang = false;

    protected override void Start()
    {
        mBtnClose = UnityHelper.GetButton(transform, "Btn_close");
        EventDelegate.Add(mBtnClose.onClick, new EventDelegate.Callback(Close));

        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblName = UnityHelper.GetLabel(transform, "ListTitle/Name");
        mLblNum = UnityHelper.GetLabel(transform, "ListTitle/Num");
        // These are the kill-ranking texts; CommitData swaps in the build-ranking ones when
        // isKillBang is false.
        mLblTitle.text = XmlModel.GetLanguage("family_cityWarHeroBangTitle");
        mLblName.text = XmlModel.GetLanguage("family_post3");
        mLblNum.text = XmlModel.GetLanguage("family_cityWarHeroBangKillTitle");

        mList = UnityHelper.Get<UIListContent>(transform, "ListKill/List");
        mList.ItemRenderer = AssetManager.LoadAtModule("FamilyCityKillBangItemRenderer", "Family");
        mList.DataProvider = new ListCollection();

        base.Start();
    }

    protected override void CommitData()
    {
        // Only the build case writes labels here; the kill-ranking texts are the ones Start set.
        if (!isKillBang)
        {
            mLblTitle.text = XmlModel.GetLanguage("family_cityWarBuildBangTitle");
            mLblNum.text = XmlModel.GetLanguage("family_cityWarBuildBangCostTitle");
        }
        mList.DataProvider = new ListCollection();
        if (mData != null && mData.List_vo != null && mData.List_vo.Length > 0)
        {
            for (int i = 0; i < mData.List_vo.Length; i++)
            {
                BattleCityRankingInfoListData data = new BattleCityRankingInfoListData();
                // Ranks start at 1, so List_vo[0] is shown as rank 1.
                data.index = i + 1;
                data.value = mData.List_vo[i];
                // Rows are appended to a fresh collection, so refreshing an open popup replaces the
                // ranking.
                mList.DataProvider.Add(data);
            }
            // The animated refresh runs only when rows were added; null or empty data leaves an
            // empty list with no animation call.
            mList.InvalidAnimateNow(2);
        }
    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }

    private void Close()
    {
        AudioManager.PlayCloseSound();
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }

    public static void Show(FamilyBattleCityRankingInfoValue val,bool isKillBang = true, TypeEventHandler handler = null, Transform parent = null)
    {
        if(mInstance == null)
        {
            var item = AssetManager.LoadAtModule("FamilyCityKillBangPopup", "Family");
            var go = Instantiate(item) as GameObject;
            mInstance = go.GetComponent<FamilyCityKillBangPopup>();
            mInstance.Open(parent);
        }
        mInstance.mData = val;
        mInstance.isKillBang = isKillBang;
        mInstance.InvalidNow();
    }

    public static void Hide()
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
