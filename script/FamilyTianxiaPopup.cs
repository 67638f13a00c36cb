/*
 * Acts as the hub of the tournament screens. Start labels six buttons, wires them to FamilyModel
 * requests and subscribes five model events. The main event stores the ranking data and redraws
 * through CommitData, and the other four open the line-up, joiner, bracket and award popups with
 * the data they carry. A button press never opens a popup directly; the popup appears only when
 * the model raises the matching event. OnDestroy removes the same five observers.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The Tianxia family tournament (FamilyBattleTeamRankValue): the overlord families' ranking
    /// (UIFamilyTianxiaRankItemRenderer), the sign-up and battle countdowns, the reward multiplier. Sign up
    /// (while the sign-up runs; the model then opens the line-up), the line-up (FamilyTianxiaRedyPopup), the
    /// joined families (FamilyTianxiaJoinerPopup), the bracket (FamilyTianxiaAgainstPopup), the rewards
    /// (FamilyTianxiaAwardPopup) and the own family's fight (a battle key the battle screen replays).
    /// </summary>
    public class FamilyTianxiaPopup
    {
        private global::FamilyTianxiaPopup mView;
        private FamilyModel mModel;
        private UIListContent mList;

        public FamilyTianxiaPopup(global::FamilyTianxiaPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTianxiaRankItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_tianxiaTitle");
            // Each button name is also the language key suffix, e.g. BtnJoiner reads
            // family_tianxiaBtnJoiner.
            foreach (string name in new[] { "BtnSign", "BtnRedy", "BtnJoiner", "BtnAgainst", "BtnAward", "BtnWar" })
            {
                UnityHelper.GetLabel(mView.transform, name + "/Label").text = XmlModel.GetLanguage("family_tianxia" + name);
            }
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnSign").onClick, OnClickSign);
            // These buttons only send requests; their popups open from the events subscribed
            // below.
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnRedy").onClick, delegate { mModel.RequestTianxiaRedy(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnJoiner").onClick, delegate { mModel.RequestTianxiaJoiner(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnAgainst").onClick, delegate { mModel.RequestOpenTianxiaAgainst(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnAward").onClick, delegate { mModel.RequestTianxiaAward(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnWar").onClick, delegate { mModel.RequestOpenTianxiaWar(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("openTianxia", OnTianxia);
            mModel.AddObserver("openTianxiaRedy", OnRedy);
            mModel.AddObserver("openTianxiaJoiner", OnJoiner);
            mModel.AddObserver("openTianxiaAgainst", OnAgainst);
            mModel.AddObserver("openTianxiaAward", OnAward);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openTianxia", OnTianxia);
            mModel.RemoveObserver("openTianxiaRedy", OnRedy);
            mModel.RemoveObserver("openTianxiaJoiner", OnJoiner);
            mModel.RemoveObserver("openTianxiaAgainst", OnAgainst);
            mModel.RemoveObserver("openTianxiaAward", OnAward);
            if (global::FamilyTianxiaPopup.mInstance == mView) global::FamilyTianxiaPopup.mInstance = null;
        }

        public void CommitData()
        {
            FamilyBattleTeamRankValue data = mView.mData;
            if (data == null) return;
            ListCollection list = new ListCollection();
            foreach (BattleTeamRankListValue rank in data.listVO ?? new BattleTeamRankListValue[0])
            {
                // rank is 1-based, so the first entry gets 1.
                list.Add(new FamilyTianxiaRankData { value = rank, rank = list.Count + 1 });
            }
            mList.DataProvider = list;
            // A Registration above 0 means sign-up is open and its remaining time is shown; 0 or
            // less shows the closed text.
            UnityHelper.GetLabel(mView.transform, "LblSign").text = data.Registration > 0
                ? string.Format(XmlModel.GetLanguage("family_tianxiaSignTime"), Clock(data.Registration)) : XmlModel.GetLanguage("family_tianxiaSignClosed");
            UnityHelper.GetLabel(mView.transform, "LblCountdown").text = string.Format(XmlModel.GetLanguage("family_tianxiaCountdown"), Clock(data.Countdown));
            // The arguments are Num first, then Join.
            UnityHelper.GetLabel(mView.transform, "LblInfo").text = string.Format(XmlModel.GetLanguage("family_tianxiaInfo"), data.Num, data.Join);
        }

        public static string Clock(int seconds)
        {
            // Hours do not wrap at 24: 3725 gives 01:02:05 and 90000 gives 25:00:00.
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        private void OnTianxia(object data)
        {
            mView.mData = data as FamilyBattleTeamRankValue;
            CommitData();
        }

        private void OnClickSign()
        {
            AudioManager.PlayButtonSound();
            // Same test as the sign-up label, checked locally before any request.
            if (mView.mData.Registration <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_tianxiaSignClosed"));
                return;
            }
            mModel.RequestTianxiaSign();
        }

        /// <summary>
        /// Each opener passes the event data cast to its popup's type; data of another type arrives
        /// as null.
        /// </summary>
        private void OnRedy(object data) { global::FamilyTianxiaRedyPopup.Show(data as FamilyBattleTeamMemberValue); }

        private void OnJoiner(object data) { global::FamilyTianxiaJoinerPopup.Show(data as FamilyBattleTeamJoinValue); }

        private void OnAgainst(object data) { global::FamilyTianxiaAgainstPopup.Show(data as FamilyTianxiaAgainstData); }

        private void OnAward(object data) { global::FamilyTianxiaAwardPopup.Show(data as FamilyBattleTeamAwardValue); }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            // Cleared unconditionally because this view is being removed.
            global::FamilyTianxiaPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
