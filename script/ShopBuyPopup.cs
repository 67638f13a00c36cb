/*
 * Holds the common work of the shop's buy popups. Start finds the labels and buttons under the
 * view's transform and observes the model's BUY_SUCCESS event and the subclass's gone event.
 * Subclasses fill their own fields and call SetNum, which redraws the count and total from the
 * subclass's Price. The buy button checks gold against Price × count before calling the subclass's
 * Buy. Both model events and the close button end in OnClose, which drops the observers and
 * removes the popup object.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shared work of the shop's buy popups: the item, name, description, price, a count with -/+ and the
    /// buy button (refused without enough gems); closes once bought or when the item is gone (goneEvent).
    /// </summary>
    public abstract class ShopBuyPopup
    {
        private Component mView;
        private string mGoneEvent;
        protected ShopModel mModel;
        protected UIItemItemRenderer mItem;
        protected UILabel mLblName;
        protected UILabel mLblDesc;
        private UILabel mLblCost;
        private UILabel mLblNum;
        /// <summary>
        /// This is the count to buy. It starts at 1, and SetNum never lets it fall below 1.
        /// </summary>
        protected int mNum = 1;

        protected ShopBuyPopup(Component view, string goneEvent)
        {
            mView = view;
            mGoneEvent = goneEvent;
        }

        /// <summary>Gems for one.</summary>
        protected abstract int Price { get; }

        /// <summary>Sends the purchase of mNum.</summary>
        protected abstract void Buy();

        public void Start()
        {
            mModel = ModelManager.GetModel<ShopModel>();
            // These registrations are paired with the removals in OnClose. The popup closes on any
            // BUY_SUCCESS as well as on its own gone event.
            mModel.AddObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mModel.AddObserver(mGoneEvent, OnBuySuccess);
            Transform t = mView.transform;
            mItem = UnityHelper.Get<UIItemItemRenderer>(t, "ItemItemRender");
            mLblName = UnityHelper.GetLabel(t, "LblName");
            mLblDesc = UnityHelper.GetLabel(t, "LblDesc");
            mLblCost = UnityHelper.GetLabel(t, "LblCost");
            mLblNum = UnityHelper.GetLabel(t, "LblNum");
            UIButton btnBuy = UnityHelper.GetButton(t, "BtnBuy");
            UnityHelper.GetLabel(btnBuy, "Label").text = XmlModel.GetLanguage("shop_buy");
            EventDelegate.Add(btnBuy.onClick, OnClickBuy);
            // The add button has no upper bound; pressing the subtract button at 1 stays at 1
            // because of the clamp in SetNum.
            EventDelegate.Add(UnityHelper.GetButton(t, "BtnAdd").onClick, delegate { SetNum(mNum + 1); });
            EventDelegate.Add(UnityHelper.GetButton(t, "BtnSub").onClick, delegate { SetNum(mNum - 1); });
            EventDelegate.Add(UnityHelper.GetButton(t, "BtnClose").onClick, OnClose);
        }

        protected void SetNum(int num)
        {
            // For example, with a Price of 30, a count of 0 from BtnSub is clamped to 1 and the
            // cost label shows 30; a count of 4 shows 120.
            mNum = Mathf.Max(1, num);
            mLblNum.text = mNum.ToString();
            mLblCost.text = string.Format(XmlModel.GetLanguage("shop_cost"), Price * mNum);
        }

        private void OnClickBuy()
        {
            AudioManager.PlayButtonSound();
            // With 50 gold, 2 items at 30 each (60) are refused: the alert shows and Buy is not
            // called.
            if (GlobalModel.GetUser().gold < Price * mNum)
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_nogold"));
                return;
            }
            Buy();
        }

        private void OnBuySuccess(object data)
        {
            OnClose();
        }

        private void OnClose()
        {
            // Removing both observers before the popup goes keeps later events from calling
            // OnClose again.
            mModel.RemoveObserver(ShopEventType.BUY_SUCCESS, OnBuySuccess);
            mModel.RemoveObserver(mGoneEvent, OnBuySuccess);
            PopupManager.RemovePopup(mView.gameObject);
        }
    }
}
