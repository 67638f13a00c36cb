using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The underground palace list: one row per palace (UIUnderPalaceItemRenderer); enter opens the
    /// floor (UnderBattlePopup); a paid entry resets the palace first (RequstReset) and enters on "Reset_back".
    /// </summary>
    public class UnderPalaceController
    {
        private global::UnderPalaceController view;
        private UnderPalaceModel mModel;
        private UIListContent mList;
        private int mEnterId;

        public UnderPalaceController(global::UnderPalaceController view)
        {
            this.view = view;
        }

        public void Start()
        {
            InitView();
            InitEvent();
            mModel.RequestOpenPalaceView();
        }

        private void InitView()
        {
            mModel = ModelManager.GetModel<UnderPalaceModel>();
            view.HideTab();
            view.title = XmlModel.GetLanguage("under_title");
            mList = UnityHelper.Get<UIListContent>(view.transform, "View/ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("UnderPalaceItemRenderer", "UnderPalace");
            mList.eventHandler = OnClickItem;
        }

        private void InitEvent()
        {
            mModel.AddObserver("Get_palace_list_succee", OnGetList);
            mModel.AddObserver("Reset_back", OnReset);
            mModel.AddObserver("FinishThisBattle", OnRefresh);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Get_palace_list_succee", OnGetList);
            mModel.RemoveObserver("Reset_back", OnReset);
            mModel.RemoveObserver("FinishThisBattle", OnRefresh);
        }

        private void OnGetList(object data)
        {
            ListCollection list = new ListCollection();
            foreach (PalaceMapValue palace in mModel.AllPalaceMap) list.Add(palace);
            mList.DataProvider = list;
        }

        private void OnClickItem(string type, object data)
        {
            PalaceMapValue palace = data as PalaceMapValue;
            mEnterId = palace.mausoleum_id;
            if (type == "ClickEnterButton") Enter();
            else if (type == "BuyEnterPlace") mModel.RequstReset(palace.mausoleum_id);
        }

        private void OnReset(object data)
        {
            OnGetList(null);
            Enter();
        }

        private void Enter()
        {
            global::UnderBattlePopup.Show(mEnterId, OnBattlePopup);
        }

        private void OnBattlePopup(object data)
        {
            OnGetList(null);
        }

        /// <summary>
        /// A finished palace: the list is asked again from the server.
        /// </summary>
        private void OnRefresh(object data)
        {
            mModel.AllPalaceMap.Clear();
            mModel.RequestOpenPalaceView();
        }
    }
}
