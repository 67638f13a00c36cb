/*
 * Shows the family history list, padded to at least six rows. Show stores the value and calls
 * InvalidNow. CommitData then clears the list and adds one row per listVO entry with a zero-based
 * index. It then adds placeholder rows until six rows exist, and finally redraws the list with its
 * animate call.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilyHistoryPopup : UIAutoCommitBehaviour
{
    private static FamilyHistoryPopup mInstance = null;
    #region Data
    /// <summary>
    /// History payload from the last Show; a null value leaves the list untouched.
    /// </summary>
    private FamilyHistoryValue mData;
    #endregion
    #region UI variable
    private UIListContent mList;
    private UILabel mLblTitle;
    private UIButton mBtnClose;
    #endregion
    protected override void Start()
    {
        mList = UnityHelper.Get<UIListContent>(transform, "ListHistory/List");
        mList.DataProvider = new ListCollection();
        mList.ItemRenderer = AssetManager.LoadAtModule("FamilyHistoryItemRenderer", "Family");

        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblTitle.text = XmlModel.GetLanguage("family_history");
        mBtnClose = UnityHelper.GetButton(transform, "Btn_close");
        EventDelegate.Add(mBtnClose.onClick, Close);
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mList.DataProvider.Clear();
            if (mData.listVO != null && mData.listVO.Length > 0)
            {
                for (int i = 0; i < mData.listVO.Length; i++)
                {
                    FamilyHistoryData data = new FamilyHistoryData();
                    data.value = mData.listVO[i];
                    // Indexes are zero-based and continue into any padding rows.
                    data.index = i;
                    mList.DataProvider.Add(data);
                }
                // Pads short histories: 2 entries add placeholder rows with indexes 2 to 5.
                // Histories of six or more entries are not padded.
                if (mData.listVO.Length < 6)
                {
                    for (int i = mData.listVO.Length; i < 6; i++)
                    {
                        FamilyHistoryData data = new FamilyHistoryData();
                        data.value = new HistoryValue();
                        // mtime -1 marks a row as a placeholder rather than a real entry.
                        data.value.mtime = -1;
                        data.index = i;
                        mList.DataProvider.Add(data);
                    }
                }
            }
            else
            {
                // A null or empty history yields six placeholder rows with indexes 0 to 5.
                for (int i = 0; i < 6; i++)
                {
                    FamilyHistoryData data = new FamilyHistoryData();
                    data.value = new HistoryValue();
                    data.value.mtime = -1;
                    data.index = i;
                    mList.DataProvider.Add(data);
                }
            }            
            mList.InvalidAnimateNow(2);
        }
        
    }
    #region PopupFunc
    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }
    private void Close()
    {

        AudioManager.PlayCloseSound();
        // Clearing the instance lets the next Show build a new popup.
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }
    /// <summary>
    /// The first call instantiates and opens the popup. Later calls reuse it, and each call
    /// replaces the data and triggers CommitData through InvalidNow.
    /// </summary>
    public static void Show(FamilyHistoryValue val, TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyHistoryPopup", "Family");
            GameObject go = (GameObject)GameObject.Instantiate(prefab);
            mInstance = go.GetComponent<FamilyHistoryPopup>();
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
    #endregion
}
