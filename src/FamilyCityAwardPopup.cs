/*
 * Shows a family city-war award list and lets the user give an award to a listed member. Show
 * keeps one live popup in a static field. It creates and opens the popup from the Family module
 * only when none exists, then stores the award data and calls InvalidNow. CommitData turns that
 * data into list rows and the package count. A give event from a list row goes to OnGiveAward,
 * which sends that row's user id to the family model, and Close clears the static field so the
 * next Show builds a fresh popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FamilyCityAwardPopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// The single live popup; Show sets it when it creates one, and Close clears it.
    /// </summary>
    private static FamilyCityAwardPopup mInstance = null;
    private FamilyBattleTeamAwardValue mData;
    private FamilyModel mModel;
    private UIButton mBtnClose;
    private UILabel mLblClose;
    private UILabel mLblTitle = null;
    private UILabel mLblName = null;
    private UILabel mLblNum = null;
    private UILabel mLblPackage = null;
    private UIListContent mList;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<FamilyModel>();

        mBtnClose = UnityHelper.GetButton(transform, "Btn_close");
        EventDelegate.Add(mBtnClose.onClick, new EventDelegate.Callback(Close));
        mLblClose = UnityHelper.GetLabel(transform, "Btn_close/Label");
        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblName = UnityHelper.GetLabel(transform, "ListTitle/Name");
        mLblNum = UnityHelper.GetLabel(transform, "ListTitle/Num");
        mLblPackage = UnityHelper.GetLabel(transform, "Lbl_packageNum");
        mLblClose.text = XmlModel.GetLanguage("family_close");
        mLblTitle.text = XmlModel.GetLanguage("family_cityWarAwardTitle");
        mLblName.text = XmlModel.GetLanguage("family_tianxiaNickName");
        mLblNum.text = XmlModel.GetLanguage("family_cityWarAwardKillTitle");

        mList = UnityHelper.Get<UIListContent>(transform, "ListAward/List");
        // Rows are drawn by the Family module's award item renderer, and their events come back
        // through OnGiveAward.
        mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTianxiaAwardItemRenderer", "Family");
        mList.DataProvider = new ListCollection();
        mList.eventHandler = new TypeEventHandler(OnGiveAward);

        base.Start();
    }

    /// <summary>
    /// The event data must be a BattleTeamAwardListValue: any other object makes the as-cast null,
    /// and reading userid then throws. The type string is not checked, so every list event requests
    /// an award.
    /// </summary>
    private void OnGiveAward(string type, System.Object data)
    {
        var id = (data as BattleTeamAwardListValue).userid;
        mModel.RequestGiveCityWarAward(id);
    }

    protected override void CommitData()
    {
        // With null data, the list and the package label keep whatever they showed last.
        if (mData != null)
        {
            mList.DataProvider = new ListCollection();
            if (mData.listVO != null && mData.listVO.Length > 0)
            {
                // Items are added to a fresh provider, so each Show on an open popup rebuilds the list.
                for (int i = 0; i < mData.listVO.Length; i++)
                {
                    // index is the 0-based position, so the first entry gets 0.
                    mList.DataProvider.Add(new BattleTeamAwardListData { value = mData.listVO[i], index = i });
                }
            }
            // The count is appended straight after the localized prefix with no separator; for
            // example, Award_num 3 makes the text end in "3".
            mLblPackage.text = XmlModel.GetLanguage("family_tianxiaPackageNum") + mData.Award_num.ToString();
        }
    }

    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, false, parent);
    }

    private void Close()
    {
        AudioManager.PlayCloseSound();
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }

    public static void Show(FamilyBattleTeamAwardValue val = null,TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            var item = AssetManager.LoadAtModule("FamilyCityAwardPopup", "Family");
            var go = Instantiate(item) as GameObject;
            mInstance = go.GetComponent<FamilyCityAwardPopup>();
            mInstance.Open(parent);
        }
        mInstance.mData = val;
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
