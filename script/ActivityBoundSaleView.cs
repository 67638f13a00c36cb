/*
 * Bundle-sale tab built on ActivityListView. Open asks the model for the bundle view, and Rows
 * copies each bundle of listvalue into a row drawn by its own renderer. A row's event buys that
 * bundle by id unless the user's gold is below its current price. After the buy succeeds,
 * ActivityListView pops the bundle's iteminfo and reopens the tab.
 */
namespace SLGLibrary
{
    /// <summary>Bundles: each bundle's items and prices; Buy (26,20){id} when the gems suffice.</summary>
    public class ActivityBoundSaleView : ActivityListView
    {
        public ActivityBoundSaleView(global::ActivityBoundSaleView view) : base(view, "Get_bound_sale_view", "Buy_bound_sale_equip_success")
        {
        }

        protected override string Renderer
        {
            // Replaces the common tier row with the bundle row.
            get { return "item/ActivityBoundSaleItemRender"; }
        }

        protected override void Open()
        {
            mModel.OpenBundledItemView();
        }

        protected override ListCollection Rows(object data)
        {
            BundledItemListValue value = data as BundledItemListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection rows = new ListCollection();
            foreach (BundledItemValue bundle in value.listvalue)
            {
                rows.Add(bundle);
            }
            return rows;
        }

        protected override void Claim(object row)
        {
            BundledItemValue bundle = row as BundledItemValue;
            // Checked before any request is sent. A user with 90 gold and a bundle at 100 gets the
            // no-gold message and nothing is sent; equal gold passes.
            if (GlobalModel.GetUser().gold < bundle.curPrice)
            {
                LabelAlert.Show(XmlModel.GetLanguage("activity_nogold"));
                return;
            }
            mModel.BuyBundledItem(bundle.id);
        }

        protected override CommonRewardValue[] Rewards(object row)
        {
            return (row as BundledItemValue).iteminfo;
        }
    }
}
