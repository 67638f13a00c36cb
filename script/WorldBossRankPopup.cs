using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The damage ranking (UIWorldBossRankItemRenderer per player) and the player's own damage and place.
    /// </summary>
    public class WorldBossRankPopup
    {
        private global::WorldBossRankPopup view;
        private UIListContent mList;

        public WorldBossRankPopup(global::WorldBossRankPopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            UnityHelper.GetLabel(view.transform, "Title").text = XmlModel.GetLanguage("worldboss_btnRank");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, Close);
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("WorldBossRankItemRenderer", "WorldBoss");
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            string place = "-";
            if (view.mData.listVO != null)
            {
                foreach (BossTopListValue row in view.mData.listVO)
                {
                    list.Add(row);
                    if (row.Nickname == GlobalModel.GetUser().nickname) place = row.Order_num.ToString();
                }
            }
            mList.DataProvider = list;
            int hurt = 0;
            WorldBossValue boss = view.mValue as WorldBossValue;
            if (boss != null && boss.Self_hurt != null) foreach (int h in boss.Self_hurt) hurt += h;
            UnityHelper.GetLabel(view.transform, "lbMine").text = string.Format(XmlModel.GetLanguage("worldboss_myrank"), place, hurt);
        }

        public void Close()
        {
            global::WorldBossRankPopup.mInstance = null;
            PopupManager.RemovePopup(view.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::WorldBossRankPopup.mInstance == view) global::WorldBossRankPopup.mInstance = null;
        }
    }
}
