/*
 * Special-exchange tab built on ActivityListView. Each entry of the reply's award becomes a row
 * drawn by the exchange renderer. A row's event asks for that exchange by id, with no client-side
 * check. After Special_exchange_success, the base pops the entry's change list and reopens the
 * tab.
 */
namespace SLGLibrary
{
    /// <summary>Special exchange: what each exchange takes and gives; Exchange sends (26,24){id}.</summary>
    public class ActivitySpecialExchangeView : ActivityListView
    {
        public ActivitySpecialExchangeView(global::ActivitySpecialExchangeView view) : base(view, "Get_special_exchange_view", "Special_exchange_success")
        {
        }

        protected override string Renderer
        {
            // The exchange row replaces the common tier row.
            get { return "item/ActivitySpecialExchangeItemRender"; }
        }

        protected override void Open()
        {
            mModel.OpenSpecialChangeView();
        }

        protected override ListCollection Rows(object data)
        {
            SpecialChangeListValue value = data as SpecialChangeListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            foreach (SpecialChangeValue exchange in value.award)
            {
                rows.Add(exchange);
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            // The entry's id alone names the exchange in the request.
            mModel.ChangeSpecial((row as SpecialChangeValue).id);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            // The popup after success shows this row's change list.
            return (row as SpecialChangeValue).change;
        }
    }
}
