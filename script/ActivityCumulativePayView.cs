namespace SLGLibrary
{
    /// <summary>Cumulative top-up: one tier per gem total topped up; a reached tier claims (26,4){gold}.</summary>
    public class ActivityCumulativePayView : ActivityListView
    {
        public ActivityCumulativePayView(global::ActivityCumulativePayView view) : base(view, "CumulativePayCallBack", "GetCumulativePayAwardCallBack")
        {
        }

        protected override void Open()
        {
            mModel.OpenAccPayRewardView();
        }

        protected override ListCollection Rows(object data)
        {
            PayAccActivityListValue value = data as PayAccActivityListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            foreach (PayAccActivityRewardValue tier in value.award)
            {
                rows.Add(new PayAccActivityListData { value = tier, activityNum = 1, gold = value.gold });
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            mModel.RequestAccPayReward((row as PayAccActivityListData).value.gold);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as PayAccActivityListData).value.reward;
        }
    }
}
