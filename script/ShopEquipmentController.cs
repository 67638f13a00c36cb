/*
 * Runs the mall tab of the shop. Start observes ShopModel's list and gone events, builds the list
 * and one toggle per entry of Kinds, and requests the prop list. Switching toggles sets mType from
 * the toggle's position (1 prop, 2 jade, 3 runes) and requests that kind; each reply replaces the
 * rows. Selecting a row opens the info popup with the row and mType. A gone event shows its
 * message and requests the current kind again.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shop tab "mall": three kinds of goods (toggles Tabs/Prop, Tabs/Jade, Tabs/Runes: ShopModel 18/3
    /// type 1/2/3); a row opens ShopEquipmentInfoPopup, which buys (18/4).
    /// </summary>
    public class ShopEquipmentController
    {
        /// <summary>
        /// The order fixes both the toggle paths and the type numbers: index 0 is type 1, so
        /// reordering the array changes what each toggle requests.
        /// </summary>
        private static readonly string[] Kinds = { "Prop", "Jade", "Runes" };

        private global::ShopEquipmentController mView;
        private ShopModel mModel;
        private UIListContent mList;
        private ListCollection mCollection;
        private UIToggle[] mTabs;
        /// <summary>
        /// Starts at 1 to match the prop list that Start requests.
        /// </summary>
        private int mType = 1;

        public ShopEquipmentController(global::ShopEquipmentController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ShopModel>();
            mModel.AddObserver(ShopEventType.OPEN_EQUIPMENT_SHOP_VIEW, OnOpenView);
            mModel.AddObserver(ShopEventType.EQUIP_SHOP_BUY_NON_EXISTENT_EQUIP, OnSoldOut);
            InitView();
            InitEvent();
            mModel.OpenPropShopView();
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("ShopEquipmentItem", "Shop");
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mTabs = new UIToggle[Kinds.Length];
            for (int i = 0; i < Kinds.Length; i++)
            {
                mTabs[i] = UnityHelper.Get<UIToggle>(mView.transform, "Tabs/" + Kinds[i]);
                // The label key comes from the lowercased kind, for example "shop_equipment_jade".
                UnityHelper.GetLabel(mTabs[i], "Label").text = XmlModel.GetLanguage("shop_equipment_" + Kinds[i].ToLower());
            }
        }

        private void InitEvent()
        {
            mList.eventHandler = OnSelectItem;
            for (int i = 0; i < Kinds.Length; i++)
            {
                EventDelegate.Add(mTabs[i].onChange, OnChangeTab);
            }
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(ShopEventType.OPEN_EQUIPMENT_SHOP_VIEW, OnOpenView);
            mModel.RemoveObserver(ShopEventType.EQUIP_SHOP_BUY_NON_EXISTENT_EQUIP, OnSoldOut);
        }

        private void OnChangeTab()
        {
            UIToggle toggle = UIToggle.current;
            // onChange also fires for the toggle that turns off; only the one turning on is
            // handled.
            if (toggle == null || !toggle.value) return;
            // IndexOf gives 0..2 for these toggles, so type is 1..3.
            int type = System.Array.IndexOf(mTabs, toggle) + 1;
            // The first toggle turns on by itself at start; its list is already asked for.
            if (type == mType) return;
            AudioManager.PlayButtonSound();
            mType = type;
            Request();
        }

        private void Request()
        {
            // Any type other than 2 or 3 requests props.
            if (mType == 2) mModel.OpenJadeShopView();
            else if (mType == 3) mModel.OpenRunesShopView();
            else mModel.OpenPropShopView();
        }

        private void OnOpenView(object data)
        {
            // The list is cleared first, so a reply that is not an ItemStoreItemValue array leaves
            // the list empty.
            mCollection.Clear();
            ItemStoreItemValue[] list = data as ItemStoreItemValue[];
            if (list == null) return;
            foreach (ItemStoreItemValue value in list)
            {
                mCollection.Add(value);
            }
        }

        private void OnSelectItem(string type, object data)
        {
            ItemStoreItemValue value = data as ItemStoreItemValue;
            // Only the renderer's "Select" events that carry a store item open the popup.
            if (type != "Select" || value == null) return;
            AudioManager.PlayButtonSound();
            global::ShopEquipmentInfoPopup.Show(value, mType);
        }

        private void OnSoldOut(object data)
        {
            // The event data is a language key for the message.
            LabelAlert.Show(XmlModel.GetLanguage((string)data));
            // Asks again for whichever kind is shown, so the list reflects what is left.
            Request();
        }
    }
}
