using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shared work of the world boss's list popups: title, close button, a list of renderer rows (WorldBoss
    /// module); closing clears the popup's single instance (Instance).
    /// </summary>
    public abstract class WorldBossListPopup
    {
        private Component mView;
        private string mTitleKey;
        private string mRenderer;
        protected UIListContent mList;

        protected WorldBossListPopup(Component view, string titleKey, string renderer)
        {
            mView = view;
            mTitleKey = titleKey;
            mRenderer = renderer;
        }

        /// <summary>The src class's static mInstance.</summary>
        protected abstract Component Instance { get; set; }

        public void Start()
        {
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage(mTitleKey);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "btnClose").onClick, Close);
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule(mRenderer, "WorldBoss");
        }

        public void Close()
        {
            Instance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            if (Instance == mView) Instance = null;
        }
    }
}
