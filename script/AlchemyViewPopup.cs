/*
 * Lists the seeds for an empty herb field and sows one. Start sets the title and binds the close
 * button and the list. CommitData fills the list with the XmlAlchemySeed rows the player's level
 * allows. A makeMaterial event from a row sends that seed's id and closes the popup. The static
 * mInstance is cleared on Close, and on destroy only while it still points at this view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The seeds to sow on an empty field (UIAlchemyMaterialItemRenderer per XmlAlchemySeed the player's level
    /// allows); the renderer checks the price and asks; a chosen seed is sown (RequestMakeMaterial).
    /// </summary>
    public class AlchemyViewPopup
    {
        private global::AlchemyViewPopup view;
        private AlchemyModel mModel;
        private UIListContent mList;

        public AlchemyViewPopup(global::AlchemyViewPopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<AlchemyModel>();
            UnityHelper.GetLabel(view.transform, "Title").text = XmlModel.GetLanguage("alchemy_alchemyPopTitle");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_close").onClick, Close);
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("AlchemyMaterialItemRenderer", "Alchemy");
            mList.eventHandler = OnClickItem;
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            foreach (XmlAlchemySeed seed in XmlModel.GetAll<XmlAlchemySeed>())
            {
                // An equal level counts as allowed, so a level 10 seed shows for a level 10
                // player.
                if (seed.level <= GlobalModel.GetUser().level) list.Add(seed);
            }
            mList.DataProvider = list;
        }

        private void OnClickItem(string type, object data)
        {
            if (type == "makeMaterial")
            {
                mModel.RequestMakeMaterial((data as XmlAlchemySeed).id);
                // The popup closes right after the request is sent and does not wait for the
                // answer.
                Close();
            }
        }

        public void Close()
        {
            global::AlchemyViewPopup.mInstance = null;
            PopupManager.RemovePopup(view.gameObject, true);
        }

        public void OnDestroy()
        {
            // The static is cleared only while it still points at this view, so a popup opened
            // after this one closed keeps its instance.
            if (global::AlchemyViewPopup.mInstance == view) global::AlchemyViewPopup.mInstance = null;
        }
    }
}
