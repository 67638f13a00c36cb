/*
 * Lists every treasure map row with the first one preselected, and shows the chosen map's size,
 * rounds and level, the free hunts left, and whether the enter button starts or continues a hunt.
 * The model's Enter and Exit events set or clear the running hunt's id in GlobalModel, and Refresh
 * and OnClickEnter both read it. Entering continues a running hunt first; otherwise it checks the
 * level and the free hunts before it asks to start the chosen map.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The treasure maps (Daily "Treasury"): one row per XmlTreasury (UITreasuryItemRender), the chosen map's
    /// details and free hunts left; Explore spends a hunt (RequsetTreasuryFight) and the model opens TreasuryView;
    /// a hunt still running (GlobalModel.treasuryId) is continued without spending one.
    /// </summary>
    public class TreasuryController
    {
        private global::TreasuryController view;
        private TreasuryModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mList;
        private ListCollection mCollection;
        private XmlTreasury mSelect;
        private UILabel mLblName;
        private UILabel mLblInfo;
        private UILabel mLblFree;
        private UILabel mLblEnter;

        public TreasuryController(global::TreasuryController view)
        {
            this.view = view;
        }

        public void Start()
        {
            InitView();
            InitEvent();
            Refresh(null);
        }

        private void InitView()
        {
            mModel = ModelManager.GetModel<TreasuryModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            view.HideTab();
            view.title = XmlModel.GetLanguage("treasury_title");
            mLblName = UnityHelper.GetLabel(view.transform, "View/Info/lbName");
            mLblInfo = UnityHelper.GetLabel(view.transform, "View/Info/lbInfo");
            mLblFree = UnityHelper.GetLabel(view.transform, "View/Info/lbFree");
            mLblEnter = UnityHelper.GetLabel(view.transform, "View/Info/btnEnter/Label");
            mList = UnityHelper.Get<UIListContent>(view.transform, "View/ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("TreasuryItemRender", "Treasury");
            mList.eventHandler = OnClickItem;
            mCollection = new ListCollection();
            foreach (XmlTreasury xml in XmlModel.GetAll<XmlTreasury>())
            {
                // Selection flags live on the shared table rows, so each one is reset here before
                // the first row is selected.
                xml.isSelect = false;
                mCollection.Add(xml);
            }
            mList.DataProvider = mCollection;
            // With no rows nothing is selected and mSelect stays null.
            if (mCollection.Count > 0) Select(mCollection[0] as XmlTreasury);
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "View/Info/btnEnter").onClick, OnClickEnter);
            mModel.AddObserver("Enter", OnEnter);
            mModel.AddObserver("Exit", OnExit);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Enter", OnEnter);
            mModel.RemoveObserver("Exit", OnExit);
        }

        private void OnClickItem(string type, object data)
        {
            // Only "Click" events from the item renderer change the selection.
            if (type == "Click") Select(data as XmlTreasury);
        }

        private void Select(XmlTreasury xml)
        {
            // The previous row's flag is cleared first so only one row stays flagged;
            // InvalidAnimateNow then redraws the list.
            if (mSelect != null) mSelect.isSelect = false;
            mSelect = xml;
            mSelect.isSelect = true;
            mList.InvalidAnimateNow();
            mLblName.text = xml.name;
            // A size of "3_4" is shown as "3x4".
            mLblInfo.text = string.Format(XmlModel.GetLanguage("treasury_info"), xml.size.Replace('_', 'x'), xml.round, xml.lv);
            Refresh(null);
        }

        /// <summary>
        /// A hunt was started: it runs until its map is left with Exit.
        /// </summary>
        private void OnEnter(object data)
        {
            // GlobalModel keeps the id so Refresh and OnClickEnter see the running hunt.
            mGlobalModel.treasuryId = mModel.treasuryId;
            Refresh(null);
        }

        private void OnExit(object data)
        {
            // 0 means no hunt is running.
            mGlobalModel.treasuryId = 0;
            Refresh(null);
        }

        /// <summary>
        /// Free hunts left, and whether Explore starts a hunt or continues the running one.
        /// </summary>
        private void Refresh(object data)
        {
            mLblFree.text = string.Format(XmlModel.GetLanguage("treasury_free"), mGlobalModel.treasuryFree);
            mLblEnter.text = XmlModel.GetLanguage(mGlobalModel.treasuryId != 0 ? "treasury_continue" : "treasury_enter");
        }

        private void OnClickEnter()
        {
            // A running hunt is continued whatever the selected map, the level or the free hunts.
            if (mGlobalModel.treasuryId != 0)
            {
                mModel.RequsetTreasuryEnter(mGlobalModel.treasuryId);
            }
            else if (GlobalModel.GetUser().level < mSelect.lv)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("com_playeropen"), mSelect.lv));
            }
            else if (mGlobalModel.treasuryFree <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("treasury_nofree"));
            }
            else
            {
                // The request names the selected row's map_id.
                mModel.RequsetTreasuryFight(mSelect.map_id);
            }
        }
    }
}
