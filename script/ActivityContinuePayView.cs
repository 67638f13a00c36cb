/*
 * Top-up streak tab built on ActivityListView. The ContinuePay reply gives the time, the
 * description and one row per streak length in award. A row's event claims by its day. After
 * GetContinuePayReward, the base pops that row's reward and asks again.
 */
namespace SLGLibrary
{
    /// <summary>Top-up streak: one tier per run of days; a reached run claims (26,14){nday}.</summary>
    public class ActivityContinuePayView : ActivityListView
    {
        public ActivityContinuePayView(global::ActivityContinuePayView view) : base(view, "ContinuePay", "GetContinuePayReward")
        {
        }

        protected override void Open()
        {
            mModel.RequstOpenContinuePay();
        }

        protected override ListCollection Rows(object data)
        {
            ContinuePayListValue value = data as ContinuePayListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            foreach (ContinuePayRewardListValue day in value.award)
            {
                rows.Add(day);
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            // The client makes no check of its own; the row's day alone names the tier in the
            // request.
            mModel.GetContinuePayAward((row as ContinuePayRewardListValue).day);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as ContinuePayRewardListValue).reward;
        }
    }
}
