/*
 * Shows the banquet attendance log and the givers' ranking from the view's data, and sends give or
 * attend requests after checking the banquet state locally. Start registers the model's
 * openBanquet notification and OnDestroy removes it. That notification replaces the data and
 * redraws. mDone carries the message to show once that reply arrives, which pairs a request with
 * its success text across the round trip. Close and OnDestroy both clear the static instance on
 * the view class; OnDestroy does so only while it still points to this view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The family banquet: its state (Status -1 over, 0 on, 1 the box opens soon; Activate_id the banquet given),
    /// who attended (UIFamilyBanquetMessageItemRenderer) and the givers' ranking (UIFamilyBanquetItemRenderer);
    /// give a banquet (none on, after a confirm) or attend it (on, once).
    /// </summary>
    public class FamilyBanquetPopup
    {
        private global::FamilyBanquetPopup mView;
        private FamilyModel mModel;
        private UIListContent mList;
        private UIListContent mRankList;
        /// <summary>
        /// Language key waiting for the next openBanquet reply. It is null when no give or attend
        /// is pending.
        /// </summary>
        private string mDone;

        public FamilyBanquetPopup(global::FamilyBanquetPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyBanquetMessageItemRenderer", "Family");
            mRankList = UnityHelper.Get<UIListContent>(mView.transform, "Rank/List");
            mRankList.ItemRenderer = AssetManager.LoadAtModule("FamilyBanquetItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_banquetTitle");
            UnityHelper.GetLabel(mView.transform, "BtnGive/Label").text = XmlModel.GetLanguage("family_banquetGive");
            UnityHelper.GetLabel(mView.transform, "BtnAttend/Label").text = XmlModel.GetLanguage("family_banquetAttend");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnGive").onClick, OnClickGive);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnAttend").onClick, OnClickAttend);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("openBanquet", OnBanquet);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openBanquet", OnBanquet);
            if (global::FamilyBanquetPopup.mInstance == mView) global::FamilyBanquetPopup.mInstance = null;
        }

        public void CommitData()
        {
            BanquetValue info = mView.mData == null ? null : mView.mData.Info;
            // Without banquet info nothing is redrawn, and the lists and the state label keep
            // their previous content.
            if (info == null) return;
            ListCollection list = new ListCollection();
            // A null Sign_array is treated as empty, the same way Attended treats it.
            foreach (BanquetEventLogValue log in info.Sign_array ?? new BanquetEventLogValue[0])
            {
                list.Add(log);
            }
            mList.DataProvider = list;
            ListCollection ranks = new ListCollection();
            foreach (RankingValue rank in mView.mData.RankInfo ?? new RankingValue[0])
            {
                ranks.Add(rank);
            }
            mRankList.DataProvider = ranks;
            // A banquet that was never given uses its own key. Otherwise Status is shifted by one,
            // so -1, 0 and 1 select keys ending in 0, 1 and 2.
            string state = info.Activate_id == 0 ? "family_banquetStateNone" : "family_banquetState" + (info.Status + 1);
            UnityHelper.GetLabel(mView.transform, "LblState").text = XmlModel.GetLanguage(state);
        }

        private void OnBanquet(object data)
        {
            // Any payload that is not a FamilyBanquetValue sets mData to null, and CommitData then
            // returns at once.
            mView.mData = data as FamilyBanquetValue;
            CommitData();
            // The message is shown after the redraw and then cleared, so a later unrelated push
            // shows nothing.
            if (mDone != null)
            {
                LabelAlert.Show(XmlModel.GetLanguage(mDone));
                mDone = null;
            }
        }

        private bool Attended()
        {
            foreach (BanquetEventLogValue log in mView.mData.Info.Sign_array ?? new BanquetEventLogValue[0])
            {
                // Compares each log's User_id with the logged-in user's id.
                if (log.User_id == GlobalModel.GetUser().id) return true;
            }
            return false;
        }

        private void OnClickGive()
        {
            AudioManager.PlayButtonSound();
            BanquetValue info = mView.mData.Info;
            // Giving is blocked only while a banquet exists and is not over. Either Activate_id 0
            // or Status -1 allows a new banquet.
            if (info.Activate_id != 0 && info.Status != -1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_banquetIsOn"));
                return;
            }
            Alert.Show(XmlModel.GetLanguage("family_banquetGiveCost"), XmlModel.GetLanguage("family_hint"), 3u, null, delegate (uint detail)
            {
                // mDone is set only after the player confirms, so cancelling leaves no message
                // waiting.
                if (detail != 1u) return;
                mDone = "family_banquetGiven";
                mModel.RequestGiveBanquet();
            });
        }

        private void OnClickAttend()
        {
            AudioManager.PlayButtonSound();
            BanquetValue info = mView.mData.Info;
            // The not-on check comes first, so Attended is only reached for a running banquet.
            string tip = info.Activate_id == 0 || info.Status == -1 ? "family_banquetNotOn" : Attended() ? "family_banquetAttended" : null;
            if (tip != null)
            {
                LabelAlert.Show(XmlModel.GetLanguage(tip));
                return;
            }
            // Set before the request so that the reply's redraw finds it.
            mDone = "family_banquetAttendedNow";
            mModel.RequestGetBanquet();
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyBanquetPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
