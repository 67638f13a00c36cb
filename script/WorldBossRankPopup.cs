using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The damage ranking (UIWorldBossRankItemRenderer per player) and the player's own damage and place.
    /// </summary>
    public class WorldBossRankPopup : WorldBossListPopup
    {
        private global::WorldBossRankPopup view;

        public WorldBossRankPopup(global::WorldBossRankPopup view) : base(view, "worldboss_btnRank", "WorldBossRankItemRenderer")
        {
            this.view = view;
        }

        protected override Component Instance
        {
            get { return global::WorldBossRankPopup.mInstance; }
            set { global::WorldBossRankPopup.mInstance = value as global::WorldBossRankPopup; }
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
                    // The player's own row is found by nickname: no match shows "-", and with
                    // duplicate names the last match wins.
                    if (row.Nickname == GlobalModel.GetUser().nickname) place = row.Order_num.ToString();
                }
            }
            mList.DataProvider = list;
            int hurt = 0;
            // The boss is null if the ranking opened before the open reply, which gives 0 damage.
            WorldBossValue boss = view.mValue as WorldBossValue;
            if (boss != null && boss.Self_hurt != null) foreach (int h in boss.Self_hurt) hurt += h;
            // This uses the same key as the end popup: {0} is the place, {1} the damage.
            UnityHelper.GetLabel(view.transform, "lbMine").text = string.Format(XmlModel.GetLanguage("worldboss_myrank"), place, hurt);
        }
    }
}
