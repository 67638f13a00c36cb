namespace SLGLibrary
{
    /// <summary>
    /// Buy popup of a limited-time discount item: name, description, discounted price, a count with
    /// -/+ and the buy button (ShopModel.BuyLimitedTimeGoods, 18/2); closes once bought.
    /// </summary>
    public class ShopLimitTimePopup : ShopBuyPopup
    {
        private global::ShopLimitTimePopup mView;
        private int mPrice;

        public ShopLimitTimePopup(global::ShopLimitTimePopup view) : base(view, ShopEventType.LIMITED_SHOP_BUY_NON_EXISTENT_EQUIP)
        {
            mView = view;
        }

        protected override int Price
        {
            get { return mPrice; }
        }

        public void CommitData()
        {
            LimitStoreItemValue value = mView.mEquipValue;
            if (value == null) return;
            XmlEquip equip = XmlModel.Get<XmlEquip>(value.item_id);
            XmlShop shop = XmlModel.Get<XmlShop>(value.item_id);
            mItem.Data = "7," + value.item_id + ",1";
            mLblName.text = ColorConfig.QulityStr[equip.quality_id] + equip.item_name + "[-]";
            mLblDesc.text = equip.description;
            // Rounded up, as the row shows it (a discount of 100 is shown as 95 there).
            mPrice = (shop.cost * (value.discount == 100 ? 95 : value.discount) + 99) / 100;
            SetNum(1);
        }

        protected override void Buy()
        {
            mModel.BuyLimitedTimeGoods(mView.mEquipValue.item_id, mNum);
        }
    }
}
