/*
 * Daily top-up tab built on ActivityListView. The first row is the reply's day_pay, and the rest
 * are its award rows, one per topped-up day. Claim and Rewards tell the two kinds apart by type: a
 * row that is not a DayAccPayRewardAccDayValue claims as type 1 with day -1, and a per-day row
 * claims as type 2 with its day.
 */
namespace SLGLibrary
{
    /// <summary>Daily top-up: today's tier (type 1) and the tiers for days topped up (type 2, nday); claims (26,12).</summary>
    public class ActivityPaysView : ActivityListView
    {
        public ActivityPaysView(global::ActivityPaysView view) : base(view, "OpenEveryDayView", "DayPayBack")
        {
        }

        protected override void Open()
        {
            mModel.RequestOpenDayPay();
        }

        protected override ListCollection Rows(object data)
        {
            PayDayAccActivityListValue value = data as PayDayAccActivityListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            // Added before the loop, so today's tier is always the first row.
            rows.Add(value.day_pay);
            foreach (DayAccPayRewardAccDayValue day in value.award)
            {
                rows.Add(day);
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            DayAccPayRewardAccDayValue day = row as DayAccPayRewardAccDayValue;
            mModel.GetDayPayAward(day == null ? -1 : day.day, day == null ? 1 : 2);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            // Example: the day_pay row returns its own award, while a per-day row is cast to its
            // type and returns its award.
            return row is DayAccPayRewardDayValue ? (row as DayAccPayRewardDayValue).award : (row as DayAccPayRewardAccDayValue).award;
        }
    }
}
