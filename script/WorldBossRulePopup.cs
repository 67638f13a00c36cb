using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The world boss rules and the rank rewards for the player's level (UIWorldBossAwardItemRenderer per
    /// XmlWorldBossReward).
    /// </summary>
    public class WorldBossRulePopup : WorldBossListPopup
    {
        private global::WorldBossRulePopup view;

        public WorldBossRulePopup(global::WorldBossRulePopup view) : base(view, "worldboss_btnRule", "WorldBossAwardItemRenderer")
        {
            this.view = view;
        }

        protected override Component Instance
        {
            get { return global::WorldBossRulePopup.mInstance; }
            set { global::WorldBossRulePopup.mInstance = value as global::WorldBossRulePopup; }
        }

        public void CommitData()
        {
            // The status picks the text; status 1 reads "worldboss_rule1".
            UnityHelper.GetLabel(view.transform, "lbRule").text = XmlModel.GetLanguage("worldboss_rule" + view.status);
            ListCollection list = new ListCollection();
            int level = GlobalModel.GetUser().level;
            int band = 0;
            foreach (XmlWorldBossReward xml in XmlModel.GetAll<XmlWorldBossReward>())
            {
                // band is the highest player_lv not above the player's level: bands 1, 30 and 60
                // at level 45 give 30. Below every band it stays 0, which lists only rows with
                // player_lv 0.
                if (xml.player_lv <= level && xml.player_lv > band) band = xml.player_lv;
            }
            foreach (XmlWorldBossReward xml in XmlModel.GetAll<XmlWorldBossReward>())
            {
                if (xml.player_lv == band) list.Add(xml);
            }
            mList.DataProvider = list;
        }
    }
}
