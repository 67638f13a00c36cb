/*
 * Fills and drives the stage popup of the Expedition map. Start runs only once, guarded by mModel,
 * and SetData calls it first; SetData then caches the stage's NpcListValue and
 * XmlExpeditionMapPos, which SetBtnState, buyTimesSuccess and the buttons all read, so SetData
 * must run before any of them. Close requests go out through the view's Handler instead of hiding
 * the popup here. The fight button branches on the mission type, attempts left, purchases left and
 * army before requesting a map battle.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Stage popup on the Expedition map: name, text, loot, attempts left; fight (a siege stage opens the
    /// Siege mini-game), line-up, sweep, and buying attempts once they run out.
    /// </summary>
    public class ExpeditionPopup
    {
        private global::ExpeditionPopup view;
        private ExpeditionModel mModel;
        private NpcListValue mData;
        private XmlExpeditionMapPos mXml;
        private UILabel mLblName;
        private UILabel mLblDesc;
        private UILabel mLblTimes;
        private UIListContent mAwardList;
        private UIButton mBtnSweep;

        public ExpeditionPopup(global::ExpeditionPopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            if (mModel != null) return;
            mModel = ModelManager.GetModel<ExpeditionModel>();
            mLblName = UnityHelper.GetLabel(view.transform, "Lbl_name");
            mLblDesc = UnityHelper.GetLabel(view.transform, "Lbl_desc");
            mLblTimes = UnityHelper.GetLabel(view.transform, "Lbl_times");
            mAwardList = UnityHelper.Get<UIListContent>(view.transform, "AwardList");
            mAwardList.ItemRenderer = AssetManager.LoadAtModule("ExpeditionAwardItemRenderer", "Expedition");
            mBtnSweep = UnityHelper.GetButton(view.transform, "Btn_sweep");
            UnityHelper.GetLabel(view.transform, "Btn_fight/Label").text = XmlModel.GetLanguage("expedition_fight");
            UnityHelper.GetLabel(view.transform, "Btn_sweep/Label").text = XmlModel.GetLanguage("expedition_sweep");
            UnityHelper.GetLabel(view.transform, "Btn_formation/Label").text = XmlModel.GetLanguage("expedition_formation");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_fight").onClick, OnClickFight);
            // These lambdas read mData when clicked, so they act on the stage given to the latest
            // SetData.
            EventDelegate.Add(mBtnSweep.onClick, () => global::ExpeditionSweepPopup.Show(mData));
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_formation").onClick, () => global::ExpeditionFormationPopup.Show(mData.npc_id));
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_close").onClick, () => view.Handler("close", null));
        }

        public void SetData(NpcListValue data)
        {
            Start();
            mData = data;
            mXml = XmlModel.Get<XmlExpeditionMapPos>(data.npc_id);
            mLblName.text = mXml.name;
            mLblDesc.text = mXml.desc;
            ListCollection awards = new ListCollection();
            // An unbeaten stage shows its first-clear rewards, a beaten one its easy rewards;
            // empty and "0" entries are dropped, so the list holds 0 to 2 items.
            string[] rewards = data.is_beat == 0 ? new[] { mXml.first_rewards_1, mXml.first_rewards_2 } : new[] { mXml.rewards_easy_1, mXml.rewards_easy_2 };
            foreach (string reward in rewards)
            {
                if (!string.IsNullOrEmpty(reward) && reward != "0") awards.Add(reward);
            }
            mAwardList.DataProvider = awards;
            SetBtnState();

            // During the guide, this tells the guide model that the stage popup was opened.
            if (GlobalModel.GetUser().isGuide)
            {
                ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenMapPopup");
            }
        }

        /// <summary>
        /// Attempts left today and the sweep button (a beaten star stage only).
        /// </summary>
        public void SetBtnState()
        {
            // Attempts left are clamped at 0: fight_times 5 with fight 7 shows 0 of 5.
            mLblTimes.text = string.Format(XmlModel.GetLanguage("expedition_times"), Mathf.Max(0, mXml.fight_times - mData.fight), mXml.fight_times);
            // Sweep is offered only for mission_type 2 stages that are beaten.
            mBtnSweep.gameObject.SetActive(mXml.mission_type == 2 && mData.is_beat == 1);
        }

        public void buyTimesSuccess()
        {
            // A purchase resets the used count to 0, restoring all fight_times attempts.
            mData.fight = 0;
            SetBtnState();
        }

        private void OnClickFight()
        {
            // A mission_type 1 stage closes the popup and opens the Siege module without checking
            // attempts or army.
            if (mXml.mission_type == 1)
            {
                view.Handler("close", null);
                ModuleManager.Show("Siege");
                return;
            }
            if (mData.fight >= mXml.fight_times)
            {
                // buyTimes counts purchases already made and indexes strPrice; with 3 prices,
                // purchases cost strPrice[0], [1] and [2] in turn and a fourth is refused.
                if (mModel.buyTimes >= mModel.strPrice.Length)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("expedition_noBuyTimes"));
                    return;
                }
                Alert.Show(string.Format(XmlModel.GetLanguage("expedition_buyTimes"), mModel.strPrice[mModel.buyTimes]), XmlModel.GetLanguage("com_tips"), 3u, null, detail =>
                {
                    // Only a detail of 1 goes on; gold is compared with the same price shown in
                    // the message before the purchase is requested.
                    if (detail != 1) return;
                    if (GlobalModel.GetUser().gold < int.Parse(mModel.strPrice[mModel.buyTimes])) LabelAlert.Show(XmlModel.GetLanguage("2_3"));
                    else mModel.RequestBuyTimes();
                });
                return;
            }
            if (!mModel.CheckArmy())
            {
                ExpeditionArmyLessPopup.Show();
                return;
            }
            // Same battle request as the formation popup, with the same rule for the last
            // argument.
            ModelManager.GetModel<BattleModel>().RequestBattleFight(BattleType.BATTLE_MAP, mModel.nowMapID, mData.npc_id, mModel.Difficulty, !(mData.show == 1 && mData.is_beat == 0));
        }
    }
}
