namespace SLGLibrary
{
    /// <summary>Cumulative spending: one tier per gem total spent; a reached tier claims (26,6){gold}.</summary>
    public class ActivityCumulativeBuyView : ActivityListView
    {
        public ActivityCumulativeBuyView(global::ActivityCumulativeBuyView view) : base(view, "GetCumulativeCostAwardCallBack", "GetCumulativeCostAward")
        {
        }

        protected override void Open()
        {
            mModel.RequestOpenPayAccView();
        }

        protected override ListCollection Rows(object data)
        {
            PayAccActivityListValue value = data as PayAccActivityListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            foreach (PayAccActivityRewardValue tier in value.award)
            {
                rows.Add(new PayAccActivityListData { value = tier, activityNum = 2, gold = value.gold });
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            mModel.RequstGetHasAcc((row as PayAccActivityListData).value.gold);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as PayAccActivityListData).value.reward;
        }
    }
}
