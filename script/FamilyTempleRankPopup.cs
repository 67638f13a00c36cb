/*
 * Shows a ranking list handed in through the view's mData. Start sets up the list and the close
 * button, and CommitData fills the rows from RankingList. It subscribes to no model events, so it
 * only changes when CommitData is called again.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>The temple's reputation ranking of the members (UIFamilyTempleRankItemRenderer).</summary>
    public class FamilyTempleRankPopup
    {
        private global::FamilyTempleRankPopup mView;
        private UIListContent mList;

        public FamilyTempleRankPopup(global::FamilyTempleRankPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTempleRankItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_templeRankTitle");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            // A null RankingList shows an empty list.
            foreach (RankingValue rank in mView.mData.RankingList ?? new RankingValue[0])
            {
                list.Add(rank);
            }
            mList.DataProvider = list;
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyTempleRankPopup.mInstance = null;
            // The instance is cleared before the popup is removed, whichever instance it held.
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // Clears the instance only if it still refers to this view.
            if (global::FamilyTempleRankPopup.mInstance == mView) global::FamilyTempleRankPopup.mInstance = null;
        }
    }
}
