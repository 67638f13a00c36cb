/*
 * Lists the boss damage ranking from the view's listVO, and opens the challenger popup when a row
 * raises an event. Start must run before CommitData. The static instance on the view class is
 * cleared on Close, and on OnDestroy only while it is this view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>The family boss damage ranking (UIFamilyBossRankItemRenderer); a row's line-up opens FamilyBossChallengerPopup.</summary>
    public class FamilyBossRankPopup
    {
        private global::FamilyBossRankPopup mView;
        private UIListContent mList;

        public FamilyBossRankPopup(global::FamilyBossRankPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyBossRankItemRenderer", "Family");
            mList.eventHandler = OnItemEvent;
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_bossRankTitle");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            // A null listVO shows an empty list.
            foreach (BossTopListValue top in mView.mData.listVO ?? new BossTopListValue[0])
            {
                list.Add(top);
            }
            mList.DataProvider = list;
        }

        private void OnItemEvent(string type, object data)
        {
            // The row passes an object array whose first element is a DefianterValue. The ranking
            // entry is matched to it by user id.
            DefianterValue player = (data as object[])[0] as DefianterValue;
            foreach (BossTopListValue top in mView.mData.listVO)
            {
                // The loop does not stop at the first match, so every entry with that User_id
                // opens the challenger popup.
                if (top.User_id == player.user_id) FamilyBossChallengerPopup.Show(top);
            }
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyBossRankPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::FamilyBossRankPopup.mInstance == mView) global::FamilyBossRankPopup.mInstance = null;
        }
    }
}
