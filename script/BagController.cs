/*
 * Runs the bag window over GlobalModel.Items. Start registers the BagModel answers (use reward,
 * claim and sell) and the GlobalModel updates, builds the view and buttons, then draws. Refresh
 * refills one shared collection with the items no hero wears, filtered by the tab in mTab.
 * Clicking an item stores it in mSelect and opens its tip, whose action comes back through
 * OnItemDesc as a BagModel request. Each success handler updates GlobalModel locally before
 * calling Refresh, and mSelect is also what the show button sends to chat.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The bag: its tabs (all, equipment, skill books, items, drugs) filter the items held; an item's
    /// tip (ItemDescPopup) uses (5/13), claims a temporary item (5/5) or sells it (5/3); the sell
    /// popup sells by kind and quality; slots are bought (5/4); the last item looked at can be shown
    /// in chat (13/2).
    /// </summary>
    public class BagController
    {
        /// <summary>
        /// Gems per bag expansion. The user's gold is checked against it before the player is asked
        /// to confirm.
        /// </summary>
        private const int SLOT_COST = 20;
        private global::BagController mView;
        private BagModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mList;
        /// <summary>
        /// This collection is given to the list once. Refresh clears and refills it in place rather
        /// than assigning a new DataProvider.
        /// </summary>
        private ListCollection mCollection;
        private UILabel mLblNum;
        /// <summary>
        /// 0 shows every item. Any other value shows the kind of that number from GetKind.
        /// </summary>
        private int mTab;
        /// <summary>
        /// The last item clicked. It stays set after the tip closes and is used by OnRewardEquip
        /// and OnClickShow.
        /// </summary>
        private ItemValue mSelect;

        public BagController(global::BagController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<BagModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mModel.AddObserver("RewardEquip", OnRewardEquip);
            mModel.AddObserver("GetItemSuccess", OnGetItemSuccess);
            mModel.AddObserver("SellItemSuccess", OnSellItemSuccess);
            mGlobalModel.AddObserver("UpdateResource", OnUpdateResource);
            mGlobalModel.AddObserver("UpdateEquip", OnUpdateEquip);
            // InitView has to run before Refresh, because Refresh uses mCollection and mLblNum,
            // which InitView creates.
            InitView();
            InitEvent();
            Refresh();
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "Content/ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
            mList.eventHandler = OnSelectItem;
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mLblNum = UnityHelper.GetLabel(mView.transform, "Content/LblNum");
            UnityHelper.GetLabel(mView.transform, "Content/BtnExpand/Label").text = XmlModel.GetLanguage("bag_expand");
            UnityHelper.GetLabel(mView.transform, "Content/BtnSell/Label").text = XmlModel.GetLanguage("bag_sell");
            UnityHelper.GetLabel(mView.transform, "Content/BtnShow/Label").text = XmlModel.GetLanguage("bag_show");
        }

        private void InitEvent()
        {
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Content/BtnExpand")).onClick = OnClickExpand;
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Content/BtnSell")).onClick = OnClickSell;
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Content/BtnShow")).onClick = OnClickShow;
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("RewardEquip", OnRewardEquip);
            mModel.RemoveObserver("GetItemSuccess", OnGetItemSuccess);
            mModel.RemoveObserver("SellItemSuccess", OnSellItemSuccess);
            mGlobalModel.RemoveObserver("UpdateResource", OnUpdateResource);
            mGlobalModel.RemoveObserver("UpdateEquip", OnUpdateEquip);
        }

        public void ChangeSelect(int index)
        {
            mTab = index;
            // ChangeSelect can come before Start. When mCollection is still null, only the tab is
            // stored, and the Refresh in Start applies it.
            if (mCollection != null) Refresh();
        }

        /// <summary>Tab of an item: 1 equipment, 2 skill books, 4 drugs (medicaments), 3 the other items.</summary>
        private static int GetKind(ItemValue item)
        {
            XmlEquip xml = XmlModel.Get<XmlEquip>(item.item_id);
            // An item with no XmlEquip row counts as an other item (3).
            if (xml == null) return 3;
            if (xml.item_type == 1 || xml.item_type == 2) return xml.item_type;
            // For example, an item of type 5 whose contains_content is "med_hp" is a drug (4). The
            // same type with other or null content is 3.
            return xml.contains_content != null && xml.contains_content.StartsWith("med_") ? 4 : 3;
        }

        private void Refresh()
        {
            mCollection.Clear();
            int count = 0;
            foreach (ItemValue item in mGlobalModel.Items)
            {
                // Worn equipment is on the hero, not in the bag.
                if (item.hero_id != 0) continue;
                // The count includes every item not worn, whatever the tab, so the label shows how
                // full the bag is, not the size of the tab.
                count++;
                if (mTab == 0 || GetKind(item) == mTab) mCollection.Add(item);
            }
            mLblNum.text = string.Format(XmlModel.GetLanguage("bag_num"), count, GlobalModel.GetUser().bag_num);
        }

        private void OnUpdateResource(object data)
        {
            Refresh();
        }

        private void OnUpdateEquip(object data)
        {
            Refresh();
        }

        private void OnSelectItem(string type, object data)
        {
            mSelect = data as ItemValue;
            if (mSelect == null) return;
            // The popup's last argument is 3 for temporary items and 2 otherwise.
            ItemDescPopup.Show(mSelect, OnItemDesc, mSelect.isTemp ? 3 : 2);
        }

        private void OnItemDesc(string type, object data)
        {
            ItemValue item = data as ItemValue;
            switch (type)
            {
                case "UseItem":
                    // Only kind 3 can be used. Equipment, skill books and drugs get a message, and
                    // the early return also skips the tip's removal below, so the tip stays open.
                    if (GetKind(item) != 3)
                    {
                        LabelAlert.Show(XmlModel.GetLanguage("bag_cannot_use"));
                        return;
                    }
                    mModel.RequestUseItem(item.tid, 1);
                    break;
                case "GetItem":
                    mModel.RequestGetAward(item.tid);
                    break;
                case "SellItem":
                    // The whole stack is sold as "tid,num", the same form as each entry built by
                    // OnSellChoice.
                    mModel.RequestSellItem(item.tid + "," + item.num);
                    break;
            }
            // The tip is found by type in the scene and removed as soon as a request is sent,
            // without waiting for the answer.
            ItemDescPopup popup = Object.FindObjectOfType<ItemDescPopup>();
            if (popup != null) PopupManager.RemovePopup(popup.gameObject, true);
        }

        /// <summary>One of the selected item was used; the rewards it gave.</summary>
        private void OnRewardEquip(object data)
        {
            CommonRewardValue[] list = data as CommonRewardValue[];
            if (mSelect != null)
            {
                // A copy of mSelect with one fewer in its count is passed to RefreshEquip, so the
                // selected item's count drops by one.
                ItemValue used = new ItemValue();
                used.copy(mSelect);
                used.num--;
                mGlobalModel.RefreshEquip(used);
            }
            List<string> got = new List<string>();
            if (list != null)
            {
                foreach (CommonRewardValue reward in list)
                {
                    // A reward with bid 7 is looked up by its id, and any other reward by its bid.
                    // With no row, ctype is shown instead. For example, bid 7, id 1001 and num 2
                    // give the name of 1001 followed by " x2".
                    XmlEquip xml = XmlModel.Get<XmlEquip>(reward.bid == 7 ? reward.id : reward.bid);
                    got.Add((xml == null ? reward.ctype : xml.item_name) + " x" + reward.num);
                }
            }
            Refresh();
            LabelAlert.Show(string.Format(XmlModel.GetLanguage("bag_use_success"), string.Join(", ", got.ToArray())));
        }

        private void OnGetItemSuccess(object data)
        {
            // data is the claimed item's tid. The local item loses its temporary flag and bind
            // time, so its next tip opens as a normal item.
            ItemValue item = mGlobalModel.GetEquipByTID((int)data);
            if (item != null)
            {
                item.isTemp = false;
                item.cancel_bind_time = 0;
            }
            Refresh();
            LabelAlert.Show(XmlModel.GetLanguage("bag_get_success"));
        }

        /// <summary>The sold items ("tid,num;..."): gone from the bag, their price in silver.</summary>
        private void OnSellItemSuccess(object data)
        {
            int silver = 0;
            // For example, "11,2;12,1" sells two of item 11 and one of item 12, and silver is
            // price(11)×2 + price(12)×1. A tid missing from GlobalModel is skipped and adds
            // nothing.
            foreach (string part in ((string)data).Split(';'))
            {
                string[] sp = part.Split(',');
                ItemValue item = mGlobalModel.GetEquipByTID(int.Parse(sp[0]));
                if (item == null) continue;
                silver += XmlModel.Get<XmlEquip>(item.item_id).sale_price * int.Parse(sp[1]);
                // The whole item is removed from GlobalModel, whatever count was sold.
                mGlobalModel.RemoveEquip(item);
            }
            Refresh();
            LabelAlert.Show(string.Format(XmlModel.GetLanguage("bag_sell_success"), silver));
        }

        private void OnClickSell(GameObject go)
        {
            AudioManager.PlayButtonSound();
            // The current tab is passed to the sell popup.
            SellItemPopup.Show(mTab, OnSellChoice);
        }

        /// <summary>"kinds|qualities" from the sell popup: every bag item of those sells at once.</summary>
        private void OnSellChoice(object data)
        {
            // For example, "1,3|2,4" sells equipment and other items of quality 2 or 4. Kinds are
            // compared as the strings of GetKind's number.
            string[] sp = ((string)data).Split('|');
            List<string> kinds = new List<string>(sp[0].Split(','));
            List<string> colors = new List<string>(sp[1].Split(','));
            List<string> sell = new List<string>();
            foreach (ItemValue item in mGlobalModel.Items)
            {
                XmlEquip xml = XmlModel.Get<XmlEquip>(item.item_id);
                // Worn items, temporary items and items with no XmlEquip row are never sold this
                // way.
                if (item.hero_id != 0 || item.isTemp || xml == null) continue;
                if (kinds.Contains(GetKind(item).ToString()) && colors.Contains(xml.quality_id.ToString()))
                {
                    sell.Add(item.tid + "," + item.num);
                }
            }
            if (sell.Count == 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("bag_nothing_sell"));
                return;
            }
            // Every match goes in one request, joined with ';', the same separator
            // OnSellItemSuccess splits on.
            mModel.RequestSellItem(string.Join(";", sell.ToArray()));
        }

        private void OnClickExpand(GameObject go)
        {
            AudioManager.PlayButtonSound();
            if (GlobalModel.GetUser().gold < SLOT_COST)
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_nogold"));
                return;
            }
            Alert.Show(string.Format(XmlModel.GetLanguage("bag_expand_confirm"), SLOT_COST), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null, delegate(uint detail)
            {
                if (detail == Alert.YES)
                {
                    mModel.RequestBuyBag();
                }
            });
        }

        private void OnClickShow(GameObject go)
        {
            AudioManager.PlayButtonSound();
            // The selection also has to still be in GlobalModel, so an item sold or removed since
            // it was clicked is not shown in chat.
            if (mSelect == null || mGlobalModel.GetEquipByTID(mSelect.tid) == null)
            {
                LabelAlert.Show(XmlModel.GetLanguage("bag_show_choose"));
                return;
            }
            ModelManager.GetModel<ChatModel>().RequestShow(mSelect.item_type, mSelect.tid);
        }
    }
}
