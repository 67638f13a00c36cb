using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The boss has fallen: who dealt the last blow, the player's place and damage, and the rewards
    /// (UIWorldBossEndItemRenderer per "type,id,count").
    /// </summary>
    public class WorldBossEndPopup
    {
        private global::WorldBossEndPopup view;
        private UIListContent mList;

        public WorldBossEndPopup(global::WorldBossEndPopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            UnityHelper.GetLabel(view.transform, "Title").text = XmlModel.GetLanguage("worldboss_end");
            UnityHelper.GetLabel(view.transform, "btnConfirm/Label").text = XmlModel.GetLanguage("com_confirm");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnConfirm").onClick, Close);
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("WorldBossEndItemRenderer", "WorldBoss");
        }

        public void CommitData()
        {
            BossEndRewardValue data = view.mData;
            ListCollection list = new ListCollection();
            // Null data leaves the labels and the list as they were.
            if (data == null) return;
            UnityHelper.GetLabel(view.transform, "lbKill").text = string.Format(XmlModel.GetLanguage("worldboss_killer"), data.Kill_name);
            UnityHelper.GetLabel(view.transform, "lbRank").text = string.Format(XmlModel.GetLanguage("worldboss_myrank"), data.Order_num, data.Hurt_hp);
            // Each reward becomes "bid,id,num"; bid 1, id 1001 and num 5 give "1,1001,5".
            if (data.Reward != null) foreach (CommonRewardValue reward in data.Reward) list.Add(reward.bid + "," + reward.id + "," + reward.num);
            mList.DataProvider = list;
        }

        public void Close()
        {
            // The static instance is cleared before removal, so a later Show does not reuse this
            // view.
            global::WorldBossEndPopup.mInstance = null;
            PopupManager.RemovePopup(view.gameObject, true);
        }

        public void OnDestroy()
        {
            // This is cleared only if it still points here, so a newer popup's instance is kept.
            if (global::WorldBossEndPopup.mInstance == view) global::WorldBossEndPopup.mInstance = null;
        }
    }
}
