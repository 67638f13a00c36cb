/*
 * Lists the free gear of one place in a popup. CommitData wires the controls on its first call and
 * rebuilds the list from view.mItemData on every call. A chosen item goes to the view's callback
 * when one is set, after closing, or to GeneralsItemShowPopup otherwise. Each take-on reply drops
 * the item put on from mItemData.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The free gear of one place (item cells); a cell opens GeneralsItemShowPopup (worn against new), which
    /// checks the hero's level and arms and puts it on. Stays open (the list loses what was put on) until close.
    /// </summary>
    public class GeneralsItemPopup
    {
        private global::GeneralsItemPopup view;
        private UIListContent mList;
        private GeneralsModel mModel;

        public GeneralsItemPopup(global::GeneralsItemPopup view)
        {
            this.view = view;
        }

        public void CommitData()
        {
            // mList doubles as the first-call flag, so the handlers and the observer are added
            // only once.
            if (mList == null)
            {
                mModel = ModelManager.GetModel<GeneralsModel>();
                UnityHelper.GetLabel(view.transform, "LblTitle").text = XmlModel.GetLanguage("generalsHeroPopu_weizhuang");
                mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/Layout");
                mList.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
                mList.eventHandler = OnClickItem;
                EventDelegate.Add(UnityHelper.GetButton(view.transform, "close").onClick, Close);
                mModel.AddObserver("requestUpdateItemData", OnTakeOn);
            }
            ListCollection items = new ListCollection();
            // Copied into a new ListCollection each time, so later edits to mItemData reach the
            // list only on the next CommitData.
            for (int i = 0; i < view.mItemData.Count; i++)
            {
                items.Add(view.mItemData[i]);
            }
            mList.DataProvider = items;
        }

        private void OnClickItem(string type, object data)
        {
            if (type == "Select")
            {
                if (view.eventHandler != null)
                {
                    Close();
                    view.eventHandler(data);
                }
                else
                {
                    GeneralsItemShowPopup.Show(view.mHaveValue, data as ItemValue);
                }
            }
        }

        private void OnTakeOn(object data)
        {
            // The reply's first int is the tid put on; every entry with that tid is removed.
            view.mItemData.RemoveAll(item => item.tid == ((int[])data)[0]);
            view.InvalidNow();
        }

        private void Close()
        {
            mModel.RemoveObserver("requestUpdateItemData", OnTakeOn);
            PopupManager.RemovePopup(view.gameObject, true);
        }
    }
}
