/*
 * Offers the crystal exchange in a popup. Start fills the text with the exchange price from
 * XmlCrystalCost row 11 and wires the two buttons. Exchange checks the orange count cached on
 * TavernModel and either warns or asks the model to exchange. In both cases the popup then closes.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Popup shown when a summon lacks crystals: exchange orange crystals for purple ones (2/18) or close.
    /// </summary>
    public class TavernExchangePopup
    {
        private global::TavernExchangePopup mView;
        private TavernModel mModel;

        public TavernExchangePopup(global::TavernExchangePopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<TavernModel>();
            // Row 11 is the orange crystal row, and cost3 is the same exchange price the hall tab
            // shows.
            XmlCrystalCost orange = XmlModel.Get<XmlCrystalCost>("11");
            UnityHelper.GetLabel(mView.transform, "LblText").text = string.Format(XmlModel.GetLanguage("tavern_exchange_text"), orange.cost3);
            UnityHelper.GetLabel(mView.transform, "BtnExchange/Label").text = XmlModel.GetLanguage("tavern_exchange_btn");
            UnityHelper.GetLabel(mView.transform, "BtnClose/Label").text = XmlModel.GetLanguage("tavern_close");
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "BtnExchange")).onClick = OnClickExchange;
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "BtnClose")).onClick = OnClickClose;
        }

        private void OnClickExchange(GameObject go)
        {
            AudioManager.PlayButtonSound();
            // Needs at least one orange crystal (p_num) in the model's cached counts. No cached
            // value counts as none.
            if (mModel.mCrystalValue == null || mModel.mCrystalValue.p_num < 1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("tavern_noorange"));
            }
            else
            {
                mModel.ExchangeCrystal();
            }
            // Closes after either branch, so the popup doesn't wait for the exchange reply.
            OnClickClose(go);
        }

        private void OnClickClose(GameObject go)
        {
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
