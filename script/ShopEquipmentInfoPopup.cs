using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Buy popup of a mall item (prop, jade or rune): name, description, price, a count with -/+ and
    /// the buy button (ShopModel.BuyShopGoods, 18/4); closes once bought.
    /// </summary>
    public class ShopEquipmentInfoPopup
    {
        private global::ShopEquipmentInfoPopup mView;
        private ShopModel mModel;
        private UIItemItemRenderer mItem;
        private UILabel mLblName;
        private UILabel mLblDesc;
        private UILabel mLblCost;
        private UILabel mLblNum;
        private int mNum = 1;

        public ShopEquipmentInfoPopup(global::ShopEquipmentInfoPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ShopModel>();
            mModel.AddObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mModel.AddObserver(ShopEventType.EQUIP_SHOP_BUY_NON_EXISTENT_EQUIP, OnBuySuccess);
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
            ItemStoreItemValue value = mView.mEquipValue;
            if (value == null) return;
            mItem.Data = "7," + value.item_id + ",1";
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
            SetNum(1);
        }

        private void SetNum(int num)
        {
            mNum = Mathf.Max(1, num);
            mLblNum.text = mNum.ToString();
            mLblCost.text = string.Format(XmlModel.GetLanguage("shop_cost"), mView.mEquipValue.gold * mNum);
        }

        private void OnClickBuy()
        {
            AudioManager.PlayButtonSound();
            if (GlobalModel.GetUser().gold < mView.mEquipValue.gold * mNum)
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_nogold"));
                return;
            }
            mModel.BuyShopGoods(mView.mType, mView.mEquipValue.item_id, mNum);
        }

        private void OnBuySuccess(object data)
        {
            OnClose();
        }

        private void OnClose()
        {
            mModel.RemoveObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mModel.RemoveObserver(ShopEventType.EQUIP_SHOP_BUY_NON_EXISTENT_EQUIP, OnBuySuccess);
            PopupManager.RemovePopup(mView.gameObject);
        }
    }
}
