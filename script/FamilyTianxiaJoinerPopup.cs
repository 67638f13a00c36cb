/*
 * Fills a list of signed-up families from the view's data, and CommitData wraps each entry with
 * its 0-based index. It holds no model and reacts to no events, so the list stays fixed until
 * CommitData runs again.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>The families signed up for the tournament (UIFamilyTianxiaJoinerItemRenderer).</summary>
    public class FamilyTianxiaJoinerPopup
    {
        private global::FamilyTianxiaJoinerPopup mView;
        private UIListContent mList;

        public FamilyTianxiaJoinerPopup(global::FamilyTianxiaJoinerPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTianxiaJoinerItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_tianxiaJoinerTitle");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            // A null listVO shows an empty list.
            foreach (BattleTeamJoinListValue family in mView.mData.listVO ?? new BattleTeamJoinListValue[0])
            {
                list.Add(new BattleTeamJoinListData { value = family, index = list.Count });
            }
            mList.DataProvider = list;
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyTianxiaJoinerPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // Clears the instance only if it still refers to this view.
            if (global::FamilyTianxiaJoinerPopup.mInstance == mView) global::FamilyTianxiaJoinerPopup.mInstance = null;
        }
    }
}
