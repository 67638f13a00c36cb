/*
 * Fills the mall buy popup from the view's mEquipValue and buys through ShopModel with the view's
 * type, the item id and the count; the base class handles the count, the cost and closing.
 */
namespace SLGLibrary
{
    /// <summary>
    /// Buy popup of a mall item (prop, jade or rune): name, description, price, a count with -/+ and
    /// the buy button (ShopModel.BuyShopGoods, 18/4); closes once bought.
    /// </summary>
    public class ShopEquipmentInfoPopup : ShopBuyPopup
    {
        private global::ShopEquipmentInfoPopup mView;

        /// <summary>
        /// Passing the mall's gone event makes the base class close this popup when that event
        /// arrives.
        /// </summary>
        public ShopEquipmentInfoPopup(global::ShopEquipmentInfoPopup view) : base(view, ShopEventType.EQUIP_SHOP_BUY_NON_EXISTENT_EQUIP)
        {
            mView = view;
        }

        protected override int Price
        {
            get { return mView.mEquipValue.gold; }
        }

        public void CommitData()
        {
            ItemStoreItemValue value = mView.mEquipValue;
            if (value == null) return;
            mItem.Data = "7," + value.item_id + ",1";
            // Ids above 37010000 are looked up in XmlRunesEquip and all others in XmlEquip. The
            // name is wrapped in the quality colour tag and closed with "[-]".
            if (value.item_id > 37010000)
            {
                XmlRunesEquip runes = XmlModel.Get<XmlRunesEquip>(value.item_id);
                mLblName.text = ColorConfig.QulityStr[runes.quality_id] + runes.item_name + "[-]";
                mLblDesc.text = runes.description;
            }
            else
            {
                XmlEquip equip = XmlModel.Get<XmlEquip>(value.item_id);
                mLblName.text = ColorConfig.QulityStr[equip.quality_id] + equip.item_name + "[-]";
                mLblDesc.text = equip.description;
            }
            // Resets the count and draws the first price, which reads mEquipValue through Price.
            SetNum(1);
        }

        protected override void Buy()
        {
            mModel.BuyShopGoods(mView.mType, mView.mEquipValue.item_id, mNum);
        }
    }
}
