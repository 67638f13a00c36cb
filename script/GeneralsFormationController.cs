using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Generals tab 2: drag a hero head (UIGeneralsHeadDragRenderer) onto a cell of the formation grid
    /// (GeneralsGridController, cells 1..9) or a counsellor cell (GeneralsJuShiGridController, 21..23);
    /// the grids, the heads and the lineup power follow the replies.
    /// </summary>
    public class GeneralsFormationController
    {
        private global::GeneralsFormationController view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mHeadList;
        private GeneralsGridController mGrid;
        private UILabel mLblForm, mLblPower;

        public GeneralsFormationController(global::GeneralsFormationController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<GeneralsModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mHeadList = UnityHelper.Get<UIListContent>(view.transform, "HeadPanel/ScrollView/ListContent");
            mHeadList.ItemRenderer = AssetManager.LoadAtModule("GeneralHeadItemRenderer", "Generals");
            mGrid = UnityHelper.Get<GeneralsGridController>(view.transform, "heroDecs/ZhenFaView/Grid");
            mLblForm = UnityHelper.GetLabel(view.transform, "LblForm");
            mLblPower = UnityHelper.GetLabel(view.transform, "LblPower");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnZuHe").onClick, () => GeneralsZuHePopup.Show(null));
            mModel.AddObserver("UpdateFrame", UpdateFrame);
            mModel.AddObserver("JunshiOn", UpdateFrame);
            UpdateHeads();

            // During the guide (or a level-up guide waiting for this tab), this tells the guide model that the formation tab was opened.
            GuideModel guide = ModelManager.GetModel<GuideModel>();
            if (GlobalModel.GetUser().isGuide || guide.HasObserver("OpenFrame"))
            {
                guide.NotifyAnObserver("OpenFrame");
            }
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("UpdateFrame", UpdateFrame);
            mModel.RemoveObserver("JunshiOn", UpdateFrame);
            for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
            {
                (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = false;
            }
        }

        private void UpdateFrame(object data)
        {
            mGrid.UpdateCell(mGlobalModel.mXmlHeroValue);
            UpdateHeads();
        }

        /// <summary>Every head can be dragged here; the power is that of the heroes in the lineup.</summary>
        private void UpdateHeads()
        {
            for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
            {
                (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = true;
            }
            mHeadList.DataProvider = mGlobalModel.mHeroCollection;
            XmlFormation form = XmlModel.Get<XmlFormation>(mGlobalModel.currentFormId);
            mLblForm.text = form != null ? form.name : string.Empty;
            mLblPower.text = XmlModel.GetLanguage("generalsHeroPopu_power") + mGlobalModel.setAllPower();
        }
    }
}
