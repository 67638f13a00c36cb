using UnityEngine;

namespace SLGLibrary
{
    /// <summary>Shared work of the gem-tier tabs: one PayAccActivityListData row per tier of the reply; a row claims by its tier's gold.</summary>
    public abstract class ActivityPayTierView : ActivityListView
    {
        private int mActivityNum;

        protected ActivityPayTierView(Component view, string openEvent, string claimEvent, int activityNum) : base(view, openEvent, claimEvent)
        {
            mActivityNum = activityNum;
        }

        /// <summary>Sends the claim of the tier of this gold.</summary>
        protected abstract void ClaimTier(int gold);

        protected override ListCollection Rows(object data)
        {
            PayAccActivityListValue value = data as PayAccActivityListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            foreach (PayAccActivityRewardValue tier in value.award)
            {
                rows.Add(new PayAccActivityListData { value = tier, activityNum = mActivityNum, gold = value.gold });
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            ClaimTier((row as PayAccActivityListData).value.gold);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as PayAccActivityListData).value.reward;
        }
    }
}
