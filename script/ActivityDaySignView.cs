/*
 * Daily sign-in tab built on ActivityListView. The DaySignCallback reply gives one row per day in
 * listValue, and a row's event requests that day's sign-in reward. After GetDaySignAward, the base
 * pops the row's award and reopens the tab, which redraws the days.
 */
namespace SLGLibrary
{
    /// <summary>Daily sign-in: one tier a day; today's tier claims (26,2){day}.</summary>
    public class ActivityDaySignView : ActivityListView
    {
        public ActivityDaySignView(global::ActivityDaySignView view) : base(view, "DaySignCallback", "GetDaySignAward")
        {
        }

        protected override void Open()
        {
            mModel.ResquetOpenSignView();
        }

        protected override ListCollection Rows(object data)
        {
            ResultDaySevenListValue value = data as ResultDaySevenListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            foreach (DaySevenListValue day in value.listValue)
            {
                rows.Add(day);
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            // Sends whichever day was tapped; no check of the current day is made here.
            mModel.ResquetGetSignInfo((row as DaySevenListValue).day);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as DaySevenListValue).award;
        }
    }
}
