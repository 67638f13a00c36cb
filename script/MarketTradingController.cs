/*
 * Lets the player buy grain with silver or sell grain for silver. Start registers for the store
 * reply, both trade-success notices and resource updates, sets up the labels and buttons, then
 * requests the store. The reply stores the rate in mTrade. Both buttons read the typed amount
 * through GetNum and check the player's silver or grain locally. They then send RequestOnBuyTrade
 * with type 1 to buy or 2 to sell. A successful trade clears the input, and resource updates
 * refresh the silver and grain labels.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Market tab "exchange": buys grain with silver (type 1) or sells grain for silver (type 2) at the
    /// rate the server gives (7/3: silver per 100 grain), through 7/4.
    /// </summary>
    public class MarketTradingController
    {
        private global::MarketTradingController mView;
        private MarketModel mModel;
        private GlobalModel mGlobalModel;
        /// <summary>
        /// The silver-per-100-grain rate from the store reply; it is 0 until that reply arrives, so
        /// until then the computed silver cost of a purchase is 0.
        /// </summary>
        private int mTrade;
        private UILabel mLblRate;
        private UILabel mLblSilver;
        private UILabel mLblForage;
        private UIInput mInput;
        private UIButton mBtnBuy;
        private UIButton mBtnSale;

        public MarketTradingController(global::MarketTradingController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<MarketModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mModel.AddObserver("openTradingView", OnOpenView);
            mModel.AddObserver("buyResourcesSuccess", OnTradeSuccess);
            mModel.AddObserver("saleResourcesSuccess", OnTradeSuccess);
            mGlobalModel.AddObserver("UpdateResource", OnUpdateResource);
            InitView();
            InitEvent();
            mModel.RequestOpenTradeStoreView();
        }

        private void InitView()
        {
            mLblRate = UnityHelper.GetLabel(mView.transform, "LblRate");
            mLblSilver = UnityHelper.GetLabel(mView.transform, "LblSilver");
            mLblForage = UnityHelper.GetLabel(mView.transform, "LblForage");
            mInput = UnityHelper.Get<UIInput>(mView.transform, "Input");
            mInput.defaultText = XmlModel.GetLanguage("marker_trading_input");
            mBtnBuy = UnityHelper.GetButton(mView.transform, "BtnBuy");
            mBtnSale = UnityHelper.GetButton(mView.transform, "BtnSale");
            UnityHelper.GetLabel(mBtnBuy, "Label").text = XmlModel.GetLanguage("marker_trading_buy");
            UnityHelper.GetLabel(mBtnSale, "Label").text = XmlModel.GetLanguage("marker_trading_sale");
            // Fills the silver and grain labels right away instead of waiting for an
            // "UpdateResource" notice; the argument is not used.
            OnUpdateResource(null);
        }

        private void InitEvent()
        {
            EventDelegate.Add(mBtnBuy.onClick, OnClickBuy);
            EventDelegate.Add(mBtnSale.onClick, OnClickSale);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openTradingView", OnOpenView);
            mModel.RemoveObserver("buyResourcesSuccess", OnTradeSuccess);
            mModel.RemoveObserver("saleResourcesSuccess", OnTradeSuccess);
            mGlobalModel.RemoveObserver("UpdateResource", OnUpdateResource);
        }

        private void OnOpenView(object data)
        {
            // The reply is unboxed as an int, so the store data must arrive as a boxed int.
            mTrade = (int)data;
            mLblRate.text = string.Format(XmlModel.GetLanguage("marker_trading_rate"), mTrade);
        }

        private void OnUpdateResource(object data)
        {
            mLblSilver.text = string.Format(XmlModel.GetLanguage("marker_trading_silver"), GlobalModel.GetUser().silver);
            mLblForage.text = string.Format(XmlModel.GetLanguage("marker_trading_forage"), GlobalModel.GetUser().forage);
        }

        private void OnTradeSuccess(object data)
        {
            // Both success notices share this handler, so either kind of trade empties the typed
            // amount.
            mInput.value = string.Empty;
        }

        /// <summary>
        /// The grain amount typed in; 0 (with the game's message) when it is not a positive number.
        /// </summary>
        private int GetNum()
        {
            int num;
            // TryParse rejects empty text, text that is not a number and values outside the int
            // range, and zero or negative values are rejected too. So 0 means "no valid amount" to
            // both callers.
            if (!int.TryParse(mInput.value, out num) || num <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("marker_trading_input"));
                return 0;
            }
            return num;
        }

        private void OnClickBuy()
        {
            AudioManager.PlayButtonSound();
            int num = GetNum();
            if (num == 0) return;
            // The cost is num * rate / 100, worked out in long so a large amount cannot overflow
            // int. For example, 250 grain at a rate of 40 costs 250 * 40 / 100 = 100 silver.
            // Integer division rounds down, so 1 grain at rate 40 costs 0.
            if ((long)num * mTrade / 100 > GlobalModel.GetUser().silver)
            {
                LabelAlert.Show(XmlModel.GetLanguage("marker_trading_nosilver"));
                return;
            }
            mModel.RequestOnBuyTrade(1, num);
        }

        private void OnClickSale()
        {
            AudioManager.PlayButtonSound();
            int num = GetNum();
            if (num == 0) return;
            // Selling only needs the amount to be no more than the grain the player holds; the
            // silver received is not worked out here.
            if (num > GlobalModel.GetUser().forage)
            {
                LabelAlert.Show(XmlModel.GetLanguage("marker_trading_noforage"));
                return;
            }
            mModel.RequestOnBuyTrade(2, num);
        }
    }
}
