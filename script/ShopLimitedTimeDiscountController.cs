/*
 * Runs the limited-time tab. Start observes ShopModel's list and gone events, then shows the
 * model's cached list if it belongs to the current clock hour and requests a new one otherwise.
 * Each list clears the rows and refills them with isSelect reset. Selecting a row opens
 * ShopLimitTimePopup, and a gone event shows its message and requests the list again.
 */
using System;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shop tab "limited-time discount": the hour's discounted goods (ShopModel 18/1, asked again once
    /// the hour has turned); a row opens ShopLimitTimePopup, which buys (18/2).
    /// </summary>
    public class ShopLimitedTimeDiscountController
    {
        private global::ShopLimitedTimeDiscountController mView;
        private ShopModel mModel;
        private UIListContent mList;
        private ListCollection mCollection;

        public ShopLimitedTimeDiscountController(global::ShopLimitedTimeDiscountController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ShopModel>();
            mModel.AddObserver(ShopEventType.OPEN_LIMITED_TIME_DISCOUNT_SHOP_VIEW, OnOpenView);
            mModel.AddObserver(ShopEventType.LIMITED_SHOP_BUY_NON_EXISTENT_EQUIP, OnSoldOut);
            InitView();
            // The cache is reused only when mListLimitedTime is set and mModel.hour equals the
            // local hour. A list cached at 14 and opened at 15:02 is requested again.
            if (mModel.mListLimitedTime != null && mModel.hour == DateTime.Now.Hour)
            {
                // The cached array goes through the same path as a server reply.
                OnOpenView(mModel.mListLimitedTime);
            }
            else
            {
                mModel.OpenLimitedTimeDiscountView();
            }
        }

        private void InitView()
        {
            UnityHelper.GetLabel(mView.transform, "LblTips").text = XmlModel.GetLanguage("shop_limited_tips");
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("ShopLimitedTimeItem", "Shop");
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mList.eventHandler = OnSelectItem;
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(ShopEventType.OPEN_LIMITED_TIME_DISCOUNT_SHOP_VIEW, OnOpenView);
            mModel.RemoveObserver(ShopEventType.LIMITED_SHOP_BUY_NON_EXISTENT_EQUIP, OnSoldOut);
        }

        private void OnOpenView(object data)
        {
            // Clearing first means a reply that is not a LimitStoreItemValue array leaves the list
            // empty.
            mCollection.Clear();
            LimitStoreItemValue[] list = data as LimitStoreItemValue[];
            if (list == null) return;
            foreach (LimitStoreItemValue value in list)
            {
                // The cached values are shown again on a later open, so any earlier selection mark
                // is cleared.
                value.isSelect = false;
                mCollection.Add(value);
            }
        }

        private void OnSelectItem(string type, object data)
        {
            LimitStoreItemValue value = data as LimitStoreItemValue;
            // Only "Select" events that carry a limited-time item open the popup.
            if (type != "Select" || value == null) return;
            AudioManager.PlayButtonSound();
            global::ShopLimitTimePopup.Show(value);
        }

        /// <summary>
        /// The goods are gone (18_4/18_5): say so and fetch the current list.
        /// </summary>
        private void OnSoldOut(object data)
        {
            // The event data is a language key for the message.
            LabelAlert.Show(XmlModel.GetLanguage((string)data));
            mModel.OpenLimitedTimeDiscountView();
        }
    }
}
