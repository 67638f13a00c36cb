/*
 * Lists the family store's goods with the player's contribution and opens the buy popup for the
 * good clicked. Start sets the renderer, click handler and labels. CommitData fills the list from
 * the view's mData and treats a null goods array as empty.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The family store: goods (XmlFamilyStorePrice) paid with the player's family contribution; a
    /// good opens FamilyStoreBuyPopup.
    /// </summary>
    public class FamilyStorePopup
    {
        private global::FamilyStorePopup mView;
        private UIListContent mList;

        public FamilyStorePopup(global::FamilyStorePopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyStoreItemRenderer", "Family");
            // The click's data is passed on as a StoreValue, and the type string is ignored.
            mList.eventHandler = delegate (string type, object data) { global::FamilyStoreBuyPopup.Show(data as StoreValue); };
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_storeTitle");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            if (mView.mData == null) return;
            ListCollection list = new ListCollection();
            foreach (StoreValue store in mView.mData.listVO ?? new StoreValue[0])
            {
                list.Add(store);
            }
            mList.DataProvider = list;
            // The contribution shown here comes from the store data, while the buy popup reads the
            // model's own value.
            UnityHelper.GetLabel(mView.transform, "LblContribute").text = string.Format(XmlModel.GetLanguage("family_contribute"), mView.mData.crontribute);
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyStorePopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // Clears the static reference only while it still points at this view.
            if (global::FamilyStorePopup.mInstance == mView) global::FamilyStorePopup.mInstance = null;
        }
    }
}
