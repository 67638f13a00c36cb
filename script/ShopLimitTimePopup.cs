using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Buy popup of a limited-time discount item: name, description, discounted price, a count with
    /// -/+ and the buy button (ShopModel.BuyLimitedTimeGoods, 18/2); closes once bought.
    /// </summary>
    public class ShopLimitTimePopup
    {
        private global::ShopLimitTimePopup mView;
        private ShopModel mModel;
        private UIItemItemRenderer mItem;
        private UILabel mLblName;
        private UILabel mLblDesc;
        private UILabel mLblCost;
        private UILabel mLblNum;
        private int mNum = 1;
        private int mPrice;

        public ShopLimitTimePopup(global::ShopLimitTimePopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ShopModel>();
            mModel.AddObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mModel.AddObserver(ShopEventType.LIMITED_SHOP_BUY_NON_EXISTENT_EQUIP, OnBuySuccess);
            Transform t = mView.transform;
            mItem = UnityHelper.Get<UIItemItemRenderer>(t, "ItemItemRender");
            mLblName = UnityHelper.GetLabel(t, "LblName");
            mLblDesc = UnityHelper.GetLabel(t, "LblDesc");
            mLblCost = UnityHelper.GetLabel(t, "LblCost");
            mLblNum = UnityHelper.GetLabel(t, "LblNum");
            UIButton btnBuy = UnityHelper.GetButton(t, "BtnBuy");
            UnityHelper.GetLabel(btnBuy, "Label").text = XmlModel.GetLanguage("shop_buy");
            EventDelegate.Add(btnBuy.onClick, OnClickBuy);
            EventDelegate.Add(UnityHelper.GetButton(t, "BtnAdd").onClick, delegate { SetNum(mNum + 1); });
            EventDelegate.Add(UnityHelper.GetButton(t, "BtnSub").onClick, delegate { SetNum(mNum - 1); });
            EventDelegate.Add(UnityHelper.GetButton(t, "BtnClose").onClick, OnClose);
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

        private void SetNum(int num)
        {
            mNum = Mathf.Max(1, num);
            mLblNum.text = mNum.ToString();
            mLblCost.text = string.Format(XmlModel.GetLanguage("shop_cost"), mPrice * mNum);
        }

        private void OnClickBuy()
        {
            AudioManager.PlayButtonSound();
            if (GlobalModel.GetUser().gold < mPrice * mNum)
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_nogold"));
                return;
            }
            mModel.BuyLimitedTimeGoods(mView.mEquipValue.item_id, mNum);
        }

        private void OnBuySuccess(object data)
        {
            OnClose();
        }

        private void OnClose()
        {
            mModel.RemoveObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mModel.RemoveObserver(ShopEventType.LIMITED_SHOP_BUY_NON_EXISTENT_EQUIP, OnBuySuccess);
            PopupManager.RemovePopup(mView.gameObject);
        }
    }
}
