using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The world boss rules and the rank rewards for the player's level (UIWorldBossAwardItemRenderer per
    /// XmlWorldBossReward).
    /// </summary>
    public class WorldBossRulePopup
    {
        private global::WorldBossRulePopup view;
        private UIListContent mList;

        public WorldBossRulePopup(global::WorldBossRulePopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            UnityHelper.GetLabel(view.transform, "Title").text = XmlModel.GetLanguage("worldboss_btnRule");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, Close);
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("WorldBossAwardItemRenderer", "WorldBoss");
        }

        public void CommitData()
        {
            UnityHelper.GetLabel(view.transform, "lbRule").text = XmlModel.GetLanguage("worldboss_rule" + view.status);
            ListCollection list = new ListCollection();
            int level = GlobalModel.GetUser().level;
            int band = 0;
            foreach (XmlWorldBossReward xml in XmlModel.GetAll<XmlWorldBossReward>())
            {
                if (xml.player_lv <= level && xml.player_lv > band) band = xml.player_lv;
            }
            foreach (XmlWorldBossReward xml in XmlModel.GetAll<XmlWorldBossReward>())
            {
                if (xml.player_lv == band) list.Add(xml);
            }
            mList.DataProvider = list;
        }

        public void Close()
        {
            global::WorldBossRulePopup.mInstance = null;
            PopupManager.RemovePopup(view.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::WorldBossRulePopup.mInstance == view) global::WorldBossRulePopup.mInstance = null;
        }
    }
}
