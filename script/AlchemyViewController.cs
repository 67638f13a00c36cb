using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The herb fields tab of the Alchemy window: one UIAlchemyItemRenderer per field (growing, empty, or the
    /// field still to buy); an empty field opens the seeds (AlchemyViewPopup); a grown herb is collected, a
    /// growing one finished at once for gems (RequestGetAndFast); a new field costs gems (RequestAddAlchemy).
    /// </summary>
    public class AlchemyViewController
    {
        private const int MAX_SHED = 6;
        private const int SHED_PRICE = 100;

        private global::AlchemyViewController view;
        private AlchemyModel mModel;
        private UIListContent mList;
        private UILabel mLblShed;

        public AlchemyViewController(global::AlchemyViewController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<AlchemyModel>();
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("AlchemyItemRenderer", "Alchemy");
            mList.eventHandler = OnClickItem;
            mLblShed = UnityHelper.GetLabel(view.transform, "lbShed");
            mModel.AddObserver("open_Alchemy", OnOpen);
            mModel.AddObserver("show_Alchemy", OnCollect);
            mModel.RequestOpenAlchemy();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("open_Alchemy", OnOpen);
            mModel.RemoveObserver("show_Alchemy", OnCollect);
        }

        /// <summary>
        /// The fields: those growing, the empty ones up to shed, then one to buy while fewer than MAX_SHED.
        /// </summary>
        private void OnOpen(object data)
        {
            TalchemyInfoValue value = data as TalchemyInfoValue;
            ListCollection list = new ListCollection();
            int used = value.List_vo == null ? 0 : value.List_vo.Length;
            for (int i = 0; i < used; i++) list.Add(value.List_vo[i]);
            for (int i = used; i < value.shed; i++) list.Add(new TalchemyInfoListValue());
            if (value.shed < MAX_SHED) list.Add(new TalchemyInfoListValue { Id = -1 });
            mList.DataProvider = list;
            mLblShed.text = string.Format(XmlModel.GetLanguage("alchemy_shed"), used, value.shed);
        }

        private void OnClickItem(string type, object data)
        {
            TalchemyInfoListValue value = data as TalchemyInfoListValue;
            if (type == "get")
            {
                Collect(value);
            }
            else if (type == "fast")
            {
                int cost = (value.Time + 599) / 600 * 10;
                if (GlobalModel.GetUser().gold < cost)
                    Alert.Show(XmlModel.GetLanguage("alchemy_alchemyPopAlertLessDiamond"), XmlModel.GetLanguage("family_hint"), Alert.YES);
                else
                    Collect(value);
            }
            else if (type == "add")
            {
                if (GlobalModel.GetUser().gold < SHED_PRICE)
                    Alert.Show(XmlModel.GetLanguage("alchemy_alchemyPopAlertLessDiamond"), XmlModel.GetLanguage("family_hint"), Alert.YES);
                else
                    Alert.Show(string.Format(XmlModel.GetLanguage("alchemy_addShed"), SHED_PRICE), XmlModel.GetLanguage("family_hint"),
                        Alert.YES | Alert.NO, null, delegate (uint result) { if (result == Alert.YES) mModel.RequestAddAlchemy(); });
            }
        }

        private void Collect(TalchemyInfoListValue value)
        {
            mModel.getting_material_id = value.Id;
            mModel.RequestGetAndFast(value.Material_id);
        }

        /// <summary>
        /// The collected herb: the seed's material and the amount it yields.
        /// </summary>
        private void OnCollect(object data)
        {
            XmlAlchemySeed seed = XmlModel.Get<XmlAlchemySeed>(mModel.getting_material_id);
            XmlAlchemyMaterial material = XmlModel.Get<XmlAlchemyMaterial>(seed.output);
            string[] num = seed.num.Split('_');
            AlchemyMaterialRewardPopup.Show(material.item_icon + "," + num[0] + "-" + num[1]);
        }
    }
}
