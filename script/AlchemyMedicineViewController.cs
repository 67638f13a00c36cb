using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The medicines tab of the Alchemy window: one UIAlchemyMedicineItemRenderer per XmlAlchemySynthesis with the
    /// materials held (RequestGetAllMaterial); a medicine whose materials are all held is brewed plainly
    /// (RequestMakeMedicine type 1) or in a chosen quality (AlchemyMedicinePopup); otherwise its materials are
    /// robbed from other players (AlchemyRobPopup) or grown (the fields tab).
    /// </summary>
    public class AlchemyMedicineViewController
    {
        private global::AlchemyMedicineViewController view;
        private AlchemyModel mModel;
        private UIListContent mList;

        public AlchemyMedicineViewController(global::AlchemyMedicineViewController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<AlchemyModel>();
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("AlchemyMedicineItemRenderer", "Alchemy");
            mList.eventHandler = OnClickItem;
            mModel.AddObserver("open_Medicine", OnOpen);
            mModel.AddObserver("show_MedicineAward", OnAward);
            mModel.AddObserver("open_Rob", OnOpenRob);
            mModel.RequestGetAllMaterial();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("open_Medicine", OnOpen);
            mModel.RemoveObserver("show_MedicineAward", OnAward);
            mModel.RemoveObserver("open_Rob", OnOpenRob);
        }

        private void OnOpen(object data)
        {
            ListCollection list = new ListCollection();
            foreach (XmlAlchemySynthesis xml in XmlModel.GetAll<XmlAlchemySynthesis>()) list.Add(xml);
            mList.DataProvider = list;
        }

        private void OnClickItem(string type, object data)
        {
            XmlAlchemySynthesis xml = data as XmlAlchemySynthesis;
            switch (type)
            {
                case "make":
                    mModel.RequestMakeMedicine(xml.item_id, 1);
                    break;
                case "makeSP":
                    AlchemyMedicinePopup.Show(xml);
                    break;
                case "rob":
                    mModel.medicine_id = xml.item_id;
                    mModel.RequestOpenRobMaterial(xml.item_id);
                    break;
                case "material":
                    ModuleManager.Current.GetComponent<Window>().selectIndex = 0;
                    break;
            }
        }

        private void OnOpenRob(object data)
        {
            global::AlchemyRobPopup.Show(data as TalchemyMulctListValue);
        }

        /// <summary>
        /// The brewed medicine, shown before the materials are counted again.
        /// </summary>
        private void OnAward(object data)
        {
            XmlAlchemySynthesis xml = XmlModel.Get<XmlAlchemySynthesis>(mModel.medicine_id);
            AlchemyMaterialRewardPopup.Show(xml.item_icon + ",1");
        }
    }
}
