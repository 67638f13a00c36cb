using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The free gear of one place; a row's equip button opens GeneralsItemShowPopup (worn against new),
    /// which checks the hero's level and arms and puts it on.
    /// </summary>
    public class GeneralsItemPopup
    {
        private global::GeneralsItemPopup view;
        private UIListContent mList;

        public GeneralsItemPopup(global::GeneralsItemPopup view)
        {
            this.view = view;
        }

        public void CommitData()
        {
            if (mList == null)
            {
                UnityHelper.GetLabel(view.transform, "LblTitle").text = XmlModel.GetLanguage("generalsHeroPopu_weizhuang");
                mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
                mList.ItemRenderer = AssetManager.LoadAtModule("GeneralsItemRow", "Generals");
                mList.eventHandler = OnClickItem;
                EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, Close);
            }
            ListCollection items = new ListCollection();
            for (int i = 0; i < view.mItemData.Count; i++)
            {
                items.Add(view.mItemData[i]);
            }
            mList.DataProvider = items;
        }

        private void OnClickItem(string type, object data)
        {
            if (type == "OnClickEquip")
            {
                Close();
                if (view.eventHandler != null)
                {
                    view.eventHandler(data);
                }
                else
                {
                    GeneralsItemShowPopup.Show(view.mHaveValue, data as ItemValue);
                }
            }
        }

        private void Close()
        {
            PopupManager.RemovePopup(view.gameObject, true);
        }
    }
}
