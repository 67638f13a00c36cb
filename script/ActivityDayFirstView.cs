namespace SLGLibrary
{
    /// <summary>The day's first top-up: one tier per amount; a reached tier claims (26,16){gold}.</summary>
    public class ActivityDayFirstView : ActivityListView
    {
        public ActivityDayFirstView(global::ActivityDayFirstView view) : base(view, "OpenDayFirst", "GetDayFirst")
        {
        }

        protected override void Open()
        {
            mModel.RequstOpenDayFirst();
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
            mModel.GetDayFirstAward((row as PayAccActivityListData).value.gold);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as PayAccActivityListData).value.reward;
        }
    }
}
