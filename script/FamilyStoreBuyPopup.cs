/*
 * Lets the player pick how many of one store good to buy and sends the purchase. CommitData looks
 * up the price entry and item data for the view's mData, shows the limits and resets the count to
 * 1. The minus and plus buttons move the count through SetNum. OK checks the stock left and the
 * contribution before RequestBuyStore. mPrice is set only in CommitData, so Left and ShowNum need
 * CommitData to have run first.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Buying one good of the family store: the number (within what the player and the family may
    /// still buy, XmlFamilyStorePrice limits) and its price in contribution, checked before sending.
    /// </summary>
    public class FamilyStoreBuyPopup
    {
        private global::FamilyStoreBuyPopup mView;
        private FamilyModel mModel;
        private XmlFamilyStorePrice mPrice;
        /// <summary>
        /// Chosen quantity; SetNum never lets it go below 1.
        /// </summary>
        private int mNum;

        public FamilyStoreBuyPopup(global::FamilyStoreBuyPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_storeBuy");
            UnityHelper.GetLabel(mView.transform, "Btn_OK/Label").text = XmlModel.GetLanguage("family_ok");
            UnityHelper.GetLabel(mView.transform, "Btn_cancel/Label").text = XmlModel.GetLanguage("family_cancel");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_sub").onClick, delegate { SetNum(mNum - 1); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_add").onClick, delegate { SetNum(mNum + 1); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_OK").onClick, OnClickOK);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_cancel").onClick, Close);
        }

        /// <summary>How many the player may still buy: the personal and the family limits.</summary>
        private int Left()
        {
            // Personal limit 5 with 2 bought and family limit 20 with 19 bought give min(3, 1) =
            // 1.
            return Mathf.Min(mPrice.personal_limit - mView.mData.person_buy, mPrice.alliance_limit - mView.mData.has_buy);
        }

        public void CommitData()
        {
            if (mView.mData == null) return;
            StoreValue store = mView.mData;
            mPrice = XmlModel.Get<XmlFamilyStorePrice>(store.item_id);
            XmlEquip xml = XmlModel.Get<XmlEquip>(store.item_id);
            UnityHelper.Get<UIItemItemRenderer>(mView.transform, "ItemItemRender").Data = store.item_id;
            // The quality prefix colours the name, and "[-]" closes the colour.
            UnityHelper.GetLabel(mView.transform, "LblName").text = ColorConfig.QulityStr[xml.quality_id] + xml.item_name + "[-]";
            UnityHelper.GetLabel(mView.transform, "LblLimit").text = string.Format(XmlModel.GetLanguage("family_storeLimit"),
                store.person_buy, mPrice.personal_limit, store.has_buy, mPrice.alliance_limit);
            mNum = 1;
            ShowNum();
        }

        private void SetNum(int num)
        {
            // A step down stops at 1, and a step up is blocked once it would pass Left: with 3
            // left the count stops at 3, and with 0 left it stays at 1. A step down is allowed
            // even while the count is above Left.
            if (num < 1 || (num > mNum && num > Left())) return;
            mNum = num;
            ShowNum();
        }

        private void ShowNum()
        {
            UnityHelper.GetLabel(mView.transform, "LblNum").text = mNum.ToString();
            // The total is the count times the unit price, shown next to the contribution the
            // model holds.
            UnityHelper.GetLabel(mView.transform, "LblTotal").text = string.Format(XmlModel.GetLanguage("family_storeCost"), mNum * mPrice.sale_price, mModel.crontribute);
        }

        private void OnClickOK()
        {
            AudioManager.PlayButtonSound();
            // Checked again on OK because the count starts at 1 even when nothing is left.
            if (Left() <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_storeSoldOut"));
            }
            else if (mNum * mPrice.sale_price > mModel.crontribute)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_storeNoContribute"));
            }
            else
            {
                // Reached only when some stock is left and the count times the price fits the
                // contribution: 3 at 40 each needs at least 120.
                mModel.RequestBuyStore(mView.mData.item_id, mNum);
            }
        }

        public void Close()
        {
            global::FamilyStoreBuyPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // A newer buy popup that has replaced mInstance is left registered.
            if (global::FamilyStoreBuyPopup.mInstance == mView) global::FamilyStoreBuyPopup.mInstance = null;
        }
    }
}
