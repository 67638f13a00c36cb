/*
 * Lists the weapons the market offers, shows the details of one selected weapon and buys it with
 * gold. Start registers for the list reply and the "no gold" notice, sets up the list and the buy
 * button, then requests the list. Each reply rebuilds the collection and selects its first row,
 * which fills the name, description and cost labels; clicking another row moves the highlight. The
 * buy button compares the player's gold with the selected cost. It either sends the purchase or
 * shows the same prompt as the server's "no gold" notice, which offers to open the shop window.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Market tab "weapons": the weapon list (MarketModel 7/1), the selected weapon's details and its
    /// buy button (7/2, one at a time, paid in gold).
    /// </summary>
    public class MarketWeaponController
    {
        private global::MarketWeaponController mView;
        private MarketModel mModel;
        private UIListContent mList;
        private ListCollection mCollection;
        private UILabel mLblName;
        private UILabel mLblDesc;
        private UILabel mLblCost;
        private UIButton mBtnBuy;
        /// <summary>
        /// The row whose details are shown and which the buy button buys; null until the first
        /// non-empty list arrives.
        /// </summary>
        private ItemStoreItemValue mSelect;

        public MarketWeaponController(global::MarketWeaponController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<MarketModel>();
            mModel.AddObserver("openWeaponView", OnOpenView);
            mModel.AddObserver("Buy_equip_no_gold", OnNoGold);
            InitView();
            InitEvent();
            mModel.RequestOpenMarketView();
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("ShopLimitedTimeItem", "Shop");
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mLblName = UnityHelper.GetLabel(mView.transform, "Info/LblName");
            mLblDesc = UnityHelper.GetLabel(mView.transform, "Info/LblDesc");
            mLblCost = UnityHelper.GetLabel(mView.transform, "Info/LblCost");
            mBtnBuy = UnityHelper.GetButton(mView.transform, "Info/BtnBuy");
            UnityHelper.GetLabel(mBtnBuy, "Label").text = XmlModel.GetLanguage("marker_buy");
        }

        private void InitEvent()
        {
            mList.eventHandler = OnSelectItem;
            EventDelegate.Add(mBtnBuy.onClick, OnClickBuy);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openWeaponView", OnOpenView);
            mModel.RemoveObserver("Buy_equip_no_gold", OnNoGold);
        }

        private void OnOpenView(object data)
        {
            mCollection.Clear();
            PweaponListValue[] list = data as PweaponListValue[];
            if (list == null) return;
            foreach (PweaponListValue weapon in list)
            {
                // Each weapon is wrapped in the shop's item value so the shared
                // "ShopLimitedTimeItem" renderer can draw it, with the weapon's cost as its gold
                // price.
                mCollection.Add(new ItemStoreItemValue { item_id = weapon.item_id, gold = weapon.cost });
            }
            if (mCollection.Count > 0)
            {
                // Selecting the first row at once means the info panel is filled whenever the list
                // is not empty.
                OnSelectItem("Select", mCollection[0]);
            }
        }

        private void OnSelectItem(string type, object data)
        {
            ItemStoreItemValue value = data as ItemStoreItemValue;
            if (type != "Select" || value == null) return;
            // The old row is unhighlighted and redrawn before the new one is marked, so only one
            // row is drawn highlighted.
            if (mSelect != null)
            {
                mSelect.isSelect = false;
                mCollection.UpdateItem(mSelect);
            }
            mSelect = value;
            mSelect.isSelect = true;
            mCollection.UpdateItem(mSelect);
            XmlEquip xml = XmlModel.Get<XmlEquip>(value.item_id);
            // The quality's colour code opens the name and "[-]" ends that colour, using NGUI's
            // inline colour markup.
            mLblName.text = ColorConfig.QulityStr[xml.quality_id] + xml.item_name + "[-]";
            mLblDesc.text = xml.description;
            mLblCost.text = string.Format(XmlModel.GetLanguage("marker_cost"), value.gold);
        }

        private void OnClickBuy()
        {
            AudioManager.PlayButtonSound();
            // Nothing is bought before a row has been selected.
            if (mSelect == null) return;
            // The server would answer 100_12; the shortage is seen before asking.
            if (GlobalModel.GetUser().gold < mSelect.gold)
            {
                OnNoGold(null);
                return;
            }
            mModel.RequestOnBuyWeapon(mSelect.item_id);
        }

        private void OnNoGold(object data)
        {
            // The same prompt serves the local shortage check and the server's "Buy_equip_no_gold"
            // notice.
            Alert.Show(XmlModel.GetLanguage("marker_nogold"), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null, delegate(uint detail)
            {
                if (detail == Alert.YES)
                {
                    // Only YES opens the "Shop" window, with argument 2; NO just closes the
                    // prompt.
                    Window.Show("Shop", 2);
                }
            });
        }
    }
}
