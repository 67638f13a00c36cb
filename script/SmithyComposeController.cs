/*
 * Runs the smithy's compose tab. Start observes the smithy list and compose events, builds the
 * list and the compose button, and requests the held items. Each list is filtered to items whose
 * XmlEquip has a next_item and turned into rows that hold the owned count and the required
 * quantity. Selecting a row lights it alone and describes the recipe; Compose sends the selected
 * id and quantity once the count reaches the quantity. A compose reply refreshes GlobalModel's
 * equipment, updates the row counts and names the item made.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Smithy tab "compose": the shards held (5/6 type 2), each row shows what XmlEquip.quantity of them
    /// compose into (next_item); the chosen row is composed (5/8 "id,quantity") when enough are held.
    /// </summary>
    public class SmithyComposeController
    {
        private global::SmithyComposeController mView;
        private SmithyModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mList;
        private ListCollection mCollection;
        /// <summary>
        /// This is the selected row. It is null until a row is chosen, and OnClickCompose sends
        /// nothing while it is null.
        /// </summary>
        private SmithyComposeItemValue mSelect;
        private UILabel mLblInfo;

        public SmithyComposeController(global::SmithyComposeController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<SmithyModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mModel.AddObserver(SmithyEventType.OPEN_SMITHY_COMPOSE_VIEW, OnOpenView);
            mModel.AddObserver(SmithyEventType.COMPOSE_SUCCESS, OnComposeSuccess);
            InitView();
            mModel.RequestOpenSmithyComposeView();
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("SmithyComposeItemRender", "Smithy");
            mList.eventHandler = OnSelectItem;
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mLblInfo = UnityHelper.GetLabel(mView.transform, "LblInfo");
            mLblInfo.text = string.Empty;
            UnityHelper.GetLabel(mView.transform, "BtnCompose/Label").text = XmlModel.GetLanguage("smithy_btn_compose");
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "BtnCompose")).onClick = OnClickCompose;
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(SmithyEventType.OPEN_SMITHY_COMPOSE_VIEW, OnOpenView);
            mModel.RemoveObserver(SmithyEventType.COMPOSE_SUCCESS, OnComposeSuccess);
        }

        private void OnOpenView(object data)
        {
            mCollection.Clear();
            ItemValue[] list = data as ItemValue[];
            if (list == null) return;
            foreach (ItemValue item in list)
            {
                XmlEquip xml = XmlModel.Get<XmlEquip>(item.item_id);
                // Items with no XmlEquip entry or with next_item 0 compose into nothing and get no
                // row.
                if (xml == null || xml.next_item == 0) continue;
                SmithyComposeItemValue value = new SmithyComposeItemValue();
                value.id = item.item_id;
                value.count = item.num;
                value.quantity = xml.quantity;
                // The tid is carried on the row as a string.
                value.tidAndTid = item.tid.ToString();
                mCollection.Add(value);
            }
        }

        private void OnSelectItem(string type, object data)
        {
            // The renderer reports a chosen row as "UpdateEquip"; other event types are ignored.
            if (type != "UpdateEquip") return;
            mSelect = data as SmithyComposeItemValue;
            // Lights exactly the chosen row, compared by reference, and unlights the rest.
            // Reassigning DataProvider then redraws them.
            foreach (object o in mCollection) (o as SmithyComposeItemValue).isLight = o == mSelect;
            mList.DataProvider = mCollection;
            XmlEquip xml = XmlModel.Get<XmlEquip>(mSelect.id);
            // With a quantity of 10 this reads "10 x <shard name> → <next item name>".
            mLblInfo.text = xml.quantity + " x " + xml.item_name + " → " + XmlModel.Get<XmlEquip>(xml.next_item).item_name;
        }

        private void OnClickCompose(GameObject go)
        {
            AudioManager.PlayButtonSound();
            if (mSelect == null)
            {
                LabelAlert.Show(XmlModel.GetLanguage("smithy_compose_choose"));
                return;
            }
            // Holding 7 with a quantity of 10 shows the lack message; holding 10 or more sends one
            // compose of exactly the quantity.
            if (mSelect.count < mSelect.quantity)
            {
                LabelAlert.Show(XmlModel.GetLanguage("smithy_compose_lack"));
                return;
            }
            // The request body is "id,quantity", for example "<id>,10".
            mModel.RequestCompound(mSelect.id + "," + mSelect.quantity);
        }

        /// <summary>The reply lists the changed items: the shards left and the new equipment.</summary>
        private void OnComposeSuccess(object data)
        {
            ItemValue[] list = data as ItemValue[];
            if (list == null) return;
            string made = string.Empty;
            foreach (ItemValue item in list)
            {
                // Each changed item is written to GlobalModel, then matched against the rows.
                mGlobalModel.RefreshEquip(item);
                foreach (object o in mCollection)
                {
                    SmithyComposeItemValue value = o as SmithyComposeItemValue;
                    // Rows are matched by item id, so a shard row's count becomes what the reply
                    // says is left.
                    if (value.id == item.item_id) value.count = item.num;
                }
                XmlEquip xml = XmlModel.Get<XmlEquip>(item.item_id);
                // The item whose next_item is 0 is taken as the product, and the last such item in
                // the reply wins. If there is none, made stays empty.
                if (xml != null && xml.next_item == 0) made = ColorConfig.QulityStr[xml.quality_id] + xml.item_name + "[-]";
            }
            // Reassigning the provider redraws the updated counts.
            mList.DataProvider = mCollection;
            LabelAlert.Show(string.Format(XmlModel.GetLanguage("smithy_compose_success"), made));
        }
    }
}
