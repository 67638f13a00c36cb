/*
 * Runs the resources tab. Start observes the shop's list and purchase events and GlobalModel's
 * "UpdateResource", builds the list, shows the player's holdings and requests the packs. Packs are
 * paired two to a row. A row's select checks the chosen pack's lock, limit and gold before asking
 * the model to buy one. A purchase event that carries data requests the packs again while the view
 * is active, and resource updates redraw the holdings label.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shop tab "resources": silver and grain packs bought with gold (ShopModel 18/5, two packs a row);
    /// a pack's button buys it (18/6). Shows the player's gold, silver and grain.
    /// </summary>
    public class ShopResourcesController
    {
        private global::ShopResourcesController mView;
        private ShopModel mModel;
        /// <summary>
        /// Kept for the "UpdateResource" observer; the values shown are read from
        /// GlobalModel.GetUser().
        /// </summary>
        private GlobalModel mGlobalModel;
        private UIListContent mList;
        private ListCollection mCollection;
        private UILabel mLblOwn;

        public ShopResourcesController(global::ShopResourcesController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ShopModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mModel.AddObserver(ShopEventType.OPEN_RESOURCES_VIEW, OnOpenView);
            mModel.AddObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mGlobalModel.AddObserver("UpdateResource", OnUpdateResource);
            InitView();
            mModel.OpenResourceView();
        }

        private void InitView()
        {
            mLblOwn = UnityHelper.GetLabel(mView.transform, "LblOwn");
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("ShopResourcesItem", "Shop");
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mList.eventHandler = OnSelectItem;
            // Fills the holdings label at once instead of waiting for the first update event.
            OnUpdateResource(null);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(ShopEventType.OPEN_RESOURCES_VIEW, OnOpenView);
            mModel.RemoveObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mGlobalModel.RemoveObserver("UpdateResource", OnUpdateResource);
        }

        private void OnUpdateResource(object data)
        {
            UserValue user = GlobalModel.GetUser();
            // The format string receives gold, silver and forage in that order.
            mLblOwn.text = string.Format(XmlModel.GetLanguage("shop_resources_own"), user.gold, user.silver, user.forage);
        }

        private void OnOpenView(object data)
        {
            mCollection.Clear();
            ResourceStoreItemValue[] list = data as ResourceStoreItemValue[];
            if (list == null) return;
            // Packs go two per row, and an odd count leaves the last row's second slot null: 5
            // packs give rows [0,1], [2,3] and [4,null].
            for (int i = 0; i < list.Length; i += 2)
            {
                ResourcesItemValue row = new ResourcesItemValue();
                row.item = new ResourceStoreItemValue[2];
                row.item[0] = list[i];
                row.item[1] = i + 1 < list.Length ? list[i + 1] : null;
                mCollection.Add(row);
            }
        }

        /// <summary>
        /// ShopModel raises Buy_success with 1 after every resource purchase, done or refused: the
        /// packs (counts left) are asked for again. Other shops raise it with null.
        /// </summary>
        private void OnBuySuccess(object data)
        {
            // The active check keeps a hidden tab from requesting the list when another shop's
            // purchase raises the event with data.
            if (data != null && mView.gameObject.activeInHierarchy)
            {
                mModel.OpenResourceView();
            }
        }

        private void OnSelectItem(string type, object data)
        {
            ResourcesItemValue row = data as ResourcesItemValue;
            if (type != "Select" || row == null) return;
            AudioManager.PlayButtonSound();
            // row.num picks which of the row's two packs was pressed.
            ResourceStoreItemValue item = row.item[row.num];
            UserValue user = GlobalModel.GetUser();
            // The checks run in this order, so a locked pack shows the lock message even when it
            // is also sold out or too dear. With open_lv 20 at level 18, the lock message shows
            // 20.
            if (item.is_open == 0 || user.level < item.open_lv)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("shop_resources_lock"), item.open_lv));
            }
            else if (item.non_buy == 1 || item.can_buy_num <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_resources_limit"));
            }
            else if (user.gold < item.cost_num)
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_resources_no_gold"));
            }
            else
            {
                // Each press buys exactly one pack.
                mModel.BuyResource(item.id, 1);
            }
        }
    }
}
