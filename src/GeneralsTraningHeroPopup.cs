/*
 * Presents a filterable grid of generals to train and chains into the training-type popup. Two
 * drop-down lists, arms and star, both trigger SeleteHeroData, which rebuilds mChooseList from
 * GlobalModel's hero collection and feeds it to the grid. Clicking a head selects it and, unless
 * its hero id is already in GeneralsModel.mHasTraningPos, opens GeneralsTraningTypePopup with
 * SelectTypeCallBack. A non-zero training type is stored on the selected hero's type field. Close
 * then reports that hero to the caller as "chooseFriend", clears the field and removes the popup.
 */
using System;

using UnityEngine;


/// <summary>
/// 武将选择
/// </summary>
public class GeneralsTraningHeroPopup : UIAutoCommitBehaviour
{
    #region 变量声明
    /// <summary>
    /// 武将数据模块
    /// </summary>
    private GeneralsModel mModel;
    /// <summary>
    /// 武将总列表
    /// </summary>
    private UIListLayoutTiled mListContent;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private UIButton mBtnClose;

    /// <summary>
    /// 兵种筛选
    /// </summary>
    private UIPopupList mPopupList1;

    /// <summary>
    /// 星级筛选
    /// </summary>
    private UIPopupList mPopupList2;

    /// <summary>
    /// 武将列表
    /// </summary>
    private ListCollection mChooseList;
    /// <summary>
    /// 当前选择对象.
    /// </summary>
    private GeneralsItemValue mCurSelete;

    /// <summary>
    /// 回调区分不同功能模块.
    /// </summary>
    private TypeEventHandler eventHandler = null;

    /// <summary>
    /// 是否选择头武将.
    /// </summary>
    private bool isSelectHero = false;

    /// <summary>
    /// 武将训练
    /// </summary>
    private GeneralsTrainingData mTraningValue;

    /// <summary>
    /// 标题
    /// </summary>
    private UILabel mLblTitle;
    /// <summary>
    /// 空
    /// </summary>
    private UILabel mLblShow;

    private GlobalModel mGlobalModel;
    #endregion

    #region 继承方法
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        mListContent = UnityHelper.Get<UIListLayoutTiled>(transform, "ScrollView/Layout");
        mListContent.ItemRenderer = AssetManager.LoadAtModule("GeneralHeadItemRenderer", "Generals");
        mListContent.EventHandler = OnClickHeadHandler;

        mBtnClose = UnityHelper.GetButton(transform, "btnClose");
        EventDelegate.Add(mBtnClose.onClick, Close);

        // Created before the filter lists are wired, so SeleteHeroData, the onChange target of
        // both lists, has a list to clear.
        mChooseList = new ListCollection();
        SetPopupListData();

        mLblTitle = UnityHelper.GetLabel(transform, "title");
        mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_xuanzheng");
        mLblShow = UnityHelper.GetLabel(transform, "Label");
        mLblShow.text = XmlModel.GetLanguage("generalsHeroPopu_man");
        mCurSelete = null;
        base.Start();
    }

    #region 筛选列表
    /// <summary>
    /// 设置筛选列表条件
    /// </summary>
    private void SetPopupListData()
    {
        mPopupList1 = UnityHelper.Get<UIPopupList>(transform, "popupLists/popupList1");
        // The item texts double as filter keys: SeleteHeroData compares the selected value against
        // these same language strings, and an arm entry matches only heroes whose table arms text
        // equals it.
        mPopupList1.AddItem(XmlModel.GetLanguage("tavern_allBing"));
        mPopupList1.AddItem(XmlModel.GetLanguage("tavern_bu"));
        mPopupList1.AddItem(XmlModel.GetLanguage("tavern_qi"));
        mPopupList1.AddItem(XmlModel.GetLanguage("tavern_gong"));
        mPopupList1.AddItem(XmlModel.GetLanguage("tavern_fa"));
        mPopupList1.AddItem(XmlModel.GetLanguage("tavern_fu"));
        EventDelegate.Add(mPopupList1.onChange, SeleteHeroData);

        mPopupList2 = UnityHelper.Get<UIPopupList>(transform, "popupLists/popupList2");
        // Only the three, four and five entries correspond to hero stars in SeleteHeroData; the
        // all-levels entry skips the star check.
        mPopupList2.AddItem(XmlModel.GetLanguage("tavern_allLevel"));
        mPopupList2.AddItem(XmlModel.GetLanguage("tavern_three"));
        mPopupList2.AddItem(XmlModel.GetLanguage("tavern_four"));
        mPopupList2.AddItem(XmlModel.GetLanguage("tavern_five"));
        EventDelegate.Add(mPopupList2.onChange, SeleteHeroData);
    }
    /// <summary>
    /// 武将筛选
    /// </summary>
    private void SeleteHeroData()
    {
        // The first loop clears isDrag on every hero, including those the filter will leave out.
        mChooseList.Clear();
        for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
        {
            (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = false;
        }

        for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
        {
            XmlHero xmlHero = XmlModel.Get<XmlHero>((mGlobalModel.mHeroCollection[i] as GeneralsItemValue).hero.hero_id);
            // Stars 3 to 5 become their language text for the comparison below; any other star
            // leaves star as string.Empty.
            string star = string.Empty;
            switch ((mGlobalModel.mHeroCollection[i] as GeneralsItemValue).hero.star)
            {
                case 3:
                    star = XmlModel.GetLanguage("tavern_three");
                    break;
                case 4:
                    star = XmlModel.GetLanguage("tavern_four");
                    break;
                case 5:
                    star = XmlModel.GetLanguage("tavern_five");
                    break;
                default:
                    break;
            }
            // Only heroes whose level is strictly below the user's level are offered; with user
            // level 20, a level-19 hero is listed and a level-20 hero is not.
            if ((mGlobalModel.mHeroCollection[i] as GeneralsItemValue).hero.level < GlobalModel.GetUser().level)
            {
                // With all arms selected, only the star check applies; with a specific arm,
                // xmlHero.arms must equal the selected text first. For example, with the tavern_qi
                // arm and the tavern_four star selected, an eligible four-star hero is added only
                // if its table arms equals the tavern_qi text.
                if (mPopupList1.value == XmlModel.GetLanguage("tavern_allBing"))
                {
                    if (mPopupList2.value == XmlModel.GetLanguage("tavern_allLevel"))
                    {
                        mChooseList.Add(mGlobalModel.mHeroCollection[i] as GeneralsItemValue);
                    }
                    else
                    {
                        if (mPopupList2.value == star)
                        {
                            mChooseList.Add(mGlobalModel.mHeroCollection[i] as GeneralsItemValue);
                        }
                    }
                }
                else
                {
                    if (xmlHero.arms == mPopupList1.value)
                    {
                        if (mPopupList2.value == XmlModel.GetLanguage("tavern_allLevel"))
                        {
                            mChooseList.Add(mGlobalModel.mHeroCollection[i] as GeneralsItemValue);
                        }
                        else
                        {
                            if (mPopupList2.value == star)
                            {
                                mChooseList.Add(mGlobalModel.mHeroCollection[i] as GeneralsItemValue);
                            }
                        }
                    }
                }
            }
        }
        // The first result is pre-selected: UpdateSelected makes it mCurSelete and, when that
        // changes the selection, redraws it through UpdateItem.
        if (mChooseList.Count > 0)
        {
            (mChooseList[0] as GeneralsItemValue).isSelected = false;
            UpdateSelected(mChooseList[0] as GeneralsItemValue);
        }
        // The empty-state label shows only when no hero passed the filter.
        mLblShow.gameObject.SetActive(mChooseList.Count <= 0);
        mListContent.DataProvider = mChooseList;
    }

    #endregion
    #endregion

    #region 公共方法
    /// <summary>
    /// 界面显示
    /// </summary>
    /// <param name="traningValue">武将训练</param>
    /// <param name="handler">回调</param>
    public static void Show(GeneralsTrainingData traningValue, TypeEventHandler handler)
    {
        GameObject prefab = AssetManager.LoadAtModule("GeneralsTraningHeroPopup", "Generals");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        GeneralsTraningHeroPopup comp = go.GetComponent<GeneralsTraningHeroPopup>();
        // Both fields are set before Start runs on a later frame; no refresh is requested, since
        // SeleteHeroData fills the grid.
        comp.eventHandler = handler;
        comp.mTraningValue = traningValue;
        PopupManager.AddPopup(go, true);
    }
    #endregion
    #region 内部回调方法
    /// <summary>
    /// 关闭当前功能模块界面
    /// </summary>
    private void Close()
    {
        // The caller is told only when a training type was chosen, so closing with type 0 reports
        // nothing; mCurSelete is cleared in every case.
        if (mCurSelete != null && mCurSelete.type != 0)
        {
            if (eventHandler != null)
            {
                eventHandler("chooseFriend", mCurSelete);
                mCurSelete.type = 0;
            }
        }
        mCurSelete = null;
        PopupManager.RemovePopup(gameObject);
    }

    /// <summary>
    /// 点击武将头事件
    /// </summary>
    /// <param name="type">事件类型</param>
    /// <param name="data">武将数据</param>
    private void OnClickHeadHandler(string type, object data)
    {
        if (data is GeneralsItemValue)
        {
            bool ishave = false;
            // Runs first so that mCurSelete is the clicked hero for the id check below.
            UpdateSelected(data as GeneralsItemValue);
            // mHasTraningPos holds hero ids; a match shows a notice, resets the hero's type and
            // skips opening the type popup.
            if (mModel.mHasTraningPos != null)
            {
                for (int i = 0; i < mModel.mHasTraningPos.Count; i++)
                {
                    if (mCurSelete.hero.hero_id == mModel.mHasTraningPos[i])
                    {
                        LabelAlert.Show(XmlModel.GetLanguage("2_47"));
                        ishave = true;
                        if (mCurSelete != null)
                        {
                            mCurSelete.type = 0;
                        }
                        break;
                    }
                }
            }
            if (!ishave)
            {
                GeneralsTraningTypePopup.Show(mTraningValue, mCurSelete, SelectTypeCallBack);
            }
        }
    }
    /// <summary>
    /// 选择训练类型回调
    /// </summary>
    /// <param name="data"></param>
    private void SelectTypeCallBack(System.Object data)
    {
        // data is unboxed as an int. A non-zero type is written to the hero, and Close forwards it
        // and sets mCurSelete to null, so the reset below takes effect only when data is 0.
        if ((int)data != 0)
        {
            mCurSelete.type = (int)data;
            Close();
        }
        if (mCurSelete != null)
        {
            mCurSelete.type = 0;
        }
    }
    /// <summary>
    /// 更新当前选择
    /// </summary>
    /// <param name="value"></param>
    public void UpdateSelected(GeneralsItemValue value)
    {
        // Reassigns and redraws only on a change of selection; selecting the current hero again
        // changes nothing.
        if (mCurSelete != value)
        {
            mCurSelete = value;
            mCurSelete.isSelected = false;
            mChooseList.UpdateItem(mCurSelete);
        }
        if (isSelectHero)
        {
            isSelectHero = true;
        }
    }
    #endregion
}
