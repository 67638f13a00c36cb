/*
 * Lists the families from the view's FamilyTempleCanWarFamilyListValue and turns a row event into
 * a confirmed war request. CommitData builds the rows and shows an empty-list notice when there
 * are none. OnSayWar, set as the list's event handler, asks for confirmation and only then calls
 * the model. The popup keeps no model reference of its own and subscribes to nothing.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The families whose temple can be raided (UIFamilyTempleWarItemRenderer): a row's button declares war after
    /// a confirm; the model then closes this popup and reloads the temple.
    /// </summary>
    public class FamilyTempleWarPopup
    {
        private global::FamilyTempleWarPopup mView;
        private UIListContent mList;

        public FamilyTempleWarPopup(global::FamilyTempleWarPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTempleWarItemRenderer", "Family");
            mList.eventHandler = OnSayWar;
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_templeWarTitle");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            foreach (TempleCanWarFamilyValue family in mView.mData.FamilyList ?? new TempleCanWarFamilyValue[0])
            {
                // index is the row's 0-based position.
                list.Add(new TempleCanWarFamilyData { value = family, index = list.Count });
            }
            mList.DataProvider = list;
            // The notice text is cleared when rows exist, so a stale notice does not stay after a
            // refill.
            UnityHelper.GetLabel(mView.transform, "LblEmpty").text = list.Count == 0 ? XmlModel.GetLanguage("family_templeWarNone") : string.Empty;
        }

        private void OnSayWar(string type, object data)
        {
            TempleCanWarFamilyValue family = data as TempleCanWarFamilyValue;
            // The confirm callback captures the family, and its Id is sent only on YES.
            Alert.Show(string.Format(XmlModel.GetLanguage("family_templeWarConfirm"), family.Name), XmlModel.GetLanguage("family_hint"), 3u, null, delegate (uint detail)
            {
                if (detail == Alert.YES) ModelManager.GetModel<FamilyModel>().RequestMakeWarToFamily(family.Id);
            });
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyTempleWarPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // Clears the shared instance only while it still points at this view.
            if (global::FamilyTempleWarPopup.mInstance == mView) global::FamilyTempleWarPopup.mInstance = null;
        }
    }
}
