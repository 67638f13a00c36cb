/*
 * Shows the market's munitions list and lets the player trade in all held units of one munition
 * kind. Start registers for "openArmsView", sets up the list, then asks the model to open the
 * store, and the model's reply fills the list through OnOpenView. Selecting a row adds up the
 * player's held items with that id and shows a message if there are none. Otherwise it asks for
 * confirmation before sending the exchange with that count. OnDestroy removes the observer
 * registered in Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Market tab "arms dealer": the munitions list (7/5); a row's button trades in the munitions of
    /// that kind that the player holds (7/6, after a confirmation), for what its price slot shows.
    /// </summary>
    public class MarketArmsController
    {
        private global::MarketArmsController mView;
        private MarketModel mModel;
        private UIListContent mList;
        private ListCollection mCollection;

        public MarketArmsController(global::MarketArmsController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<MarketModel>();
            // Registered before the request below, so the reply has a handler to reach.
            mModel.AddObserver("openArmsView", OnOpenView);
            InitView();
            mModel.RequestOpenMunitionsStoreView();
        }

        private void InitView()
        {
            UnityHelper.GetLabel(mView.transform, "LblTips").text = XmlModel.GetLanguage("marker_arms_tips");
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("MarketArmsItem", "Market");
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mList.eventHandler = OnSelectItem;
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openArmsView", OnOpenView);
        }

        private void OnOpenView(object data)
        {
            // Clearing comes first, so a reply that is not a PmunitionValue array leaves an empty
            // list rather than the old rows.
            mCollection.Clear();
            PmunitionValue[] list = data as PmunitionValue[];
            if (list == null) return;
            for (int i = 0; i < list.Length; i++)
            {
                // num is the row's position in the server's list.
                mCollection.Add(new MarketArmsItemValue { value = list[i], num = i });
            }
        }

        private void OnSelectItem(string type, object data)
        {
            MarketArmsItemValue value = data as MarketArmsItemValue;
            if (type != "Select" || value == null) return;
            int num = 0;
            List<ItemValue> items = ModelManager.GetModel<GlobalModel>().Items;
            foreach (ItemValue item in items)
            {
                // Adds up every inventory entry with the same id, e.g. two stacks of 3 and 5 give
                // 8.
                if (item.item_id == value.value.item_id) num += item.num;
            }
            XmlMunitions xml = XmlModel.Get<XmlMunitions>(value.value.item_id);
            if (num <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("marker_arms_none"));
                return;
            }
            // The prompt shows the count and the munition's name, and only a YES answer sends the
            // exchange with the count summed here.
            Alert.Show(string.Format(XmlModel.GetLanguage("marker_arms_confirm"), num, xml.name), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null, delegate(uint detail)
            {
                if (detail == Alert.YES)
                {
                    mModel.RequestOnExchangeMunitions(value, num);
                }
            });
        }
    }
}
