/*
 * Drives the rob popup over its view's mData, a TalchemyMulctListValue. Start sets the labels,
 * binds the buttons and list, and listens for the battle model's Close event. CommitData draws the
 * counters and targets from mData and runs again after each rob. A rob sets mRobbing and sends
 * RequestRobOnes with the medicine id stored on AlchemyModel. When the battle closes, only a rob
 * started here is counted, its material is shown and the materials are fetched again. The view
 * type's static mInstance is cleared on Close and on destroy.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Players to rob of a medicine's material (UIAlchemyRobItemRenderer per target), robs left today and robs
    /// still to buy; a rob fights the target (RequestRobOnes → battle report), the material taken is shown when
    /// the battle closes; more robs are bought for gems (RequestRobAddTimes).
    /// </summary>
    public class AlchemyRobPopup
    {
        private global::AlchemyRobPopup view;
        private AlchemyModel mModel;
        private BattleModel mBattleModel;
        private UIListContent mList;
        /// <summary>
        /// This is true from a rob request until the next battle Close, so a battle that this popup
        /// did not start never uses up a rob here.
        /// </summary>
        private bool mRobbing;

        public AlchemyRobPopup(global::AlchemyRobPopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<AlchemyModel>();
            mBattleModel = ModelManager.GetModel<BattleModel>();
            UnityHelper.GetLabel(view.transform, "Title").text = XmlModel.GetLanguage("alchemy_robTitle");
            UnityHelper.GetLabel(view.transform, "Btn_buy/Label").text = XmlModel.GetLanguage("alchemy_robBuy");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_close").onClick, Close);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_buy").onClick, OnClickBuy);
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("AlchemyRobItemRenderer", "Alchemy");
            mList.eventHandler = OnClickItem;
            mBattleModel.AddObserver("Close", OnBattleClose);
        }

        public void OnDestroy()
        {
            mBattleModel.RemoveObserver("Close", OnBattleClose);
            // The static is cleared only while it still points at this view, so a newer popup's
            // instance is left alone.
            if (global::AlchemyRobPopup.mInstance == view) global::AlchemyRobPopup.mInstance = null;
        }

        public void CommitData()
        {
            TalchemyMulctListValue data = view.mData;
            UnityHelper.GetLabel(view.transform, "lbTimes").text = string.Format(XmlModel.GetLanguage("alchemy_robTimes"), data.B_count);
            UnityHelper.GetLabel(view.transform, "lbBuy").text = string.Format(XmlModel.GetLanguage("alchemy_robBuyTimes"), data.F_count);
            ListCollection list = new ListCollection();
            // A null List_vo gives an empty list instead of an exception.
            if (data.List_vo != null) foreach (TalchemyMulctListListValue target in data.List_vo) list.Add(target);
            mList.DataProvider = list;
        }

        private void OnClickItem(string type, object data)
        {
            if (type != "robMaterial") return;
            // B_count is the number of robs left. At zero the server is not asked and a message is
            // shown instead.
            if (view.mData.B_count <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("alchemy_robNoTimes"));
                return;
            }
            mRobbing = true;
            // The medicines tab stores medicine_id on the shared model before it asks for rob
            // targets, and that stored id is what this request sends.
            mModel.RequestRobOnes(mModel.medicine_id, (data as TalchemyMulctListListValue).Userid);
        }

        /// <summary>
        /// Each purchase costs more (AlchemyModel.intPrice by purchases made today).
        /// </summary>
        private void OnClickBuy()
        {
            TalchemyMulctListValue data = view.mData;
            // M_count, the purchases made, indexes the price table and is clamped to its last
            // entry. With 3 prices and 5 purchases the index is min(5, 2) = 2, so the top price
            // repeats.
            int price = mModel.intPrice[Mathf.Min(data.M_count, mModel.intPrice.Length - 1)];
            if (data.F_count <= 0)
                LabelAlert.Show(XmlModel.GetLanguage("alchemy_robNoBuy"));
            else if (GlobalModel.GetUser().gold < price)
                Alert.Show(XmlModel.GetLanguage("alchemy_alchemyPopAlertLessDiamond"), XmlModel.GetLanguage("family_hint"), Alert.YES);
            else
                Alert.Show(string.Format(XmlModel.GetLanguage("alchemy_robBuyCost"), price), XmlModel.GetLanguage("family_hint"), Alert.YES | Alert.NO, null,
                    delegate (uint result)
                    {
                        if (result != Alert.YES) return;
                        // M_count rises locally as soon as the player confirms, so the next price
                        // shown moves up without waiting for the server.
                        data.M_count++;
                        mModel.RequestRobAddTimes();
                    });
        }

        /// <summary>
        /// After the rob's battle: one rob used, the material taken shown, the materials counted again.
        /// </summary>
        private void OnBattleClose(object data)
        {
            if (!mRobbing) return;
            mRobbing = false;
            // The rob is subtracted from mData locally, and CommitData redraws the labels and list
            // from the changed data.
            view.mData.B_count--;
            CommitData();
            // The reward is read from the model's material_value. When it is null, no reward popup
            // appears, but the materials are still fetched again.
            CommonRewardValue reward = mModel.material_value;
            if (reward != null)
            {
                XmlAlchemyMaterial xml = XmlModel.Get<XmlAlchemyMaterial>(reward.id);
                AlchemyMaterialRewardPopup.Show(xml.item_icon + "," + reward.num, string.Empty, false);
            }
            mModel.RequestGetAllMaterial();
        }

        public void Close()
        {
            // The static is cleared before the popup is removed, so a later show does not find
            // this closing instance.
            global::AlchemyRobPopup.mInstance = null;
            PopupManager.RemovePopup(view.gameObject, true);
        }
    }
}
