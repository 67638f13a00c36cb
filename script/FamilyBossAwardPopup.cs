/*
 * Fills a list with every XmlFamilyBossAward entry, read from static configuration rather than
 * from the view's data, and closes on the close button. Start must run first to set up the list
 * and its renderer. The shared static instance is cleared on Close, and on OnDestroy only if it is
 * still this view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>The family boss rewards by damage rank (XmlFamilyBossAward, UIFamilyBossAwardItemRenderer).</summary>
    public class FamilyBossAwardPopup
    {
        private global::FamilyBossAwardPopup mView;
        private UIListContent mList;

        public FamilyBossAwardPopup(global::FamilyBossAwardPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyBossAwardItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_bossAwardTitle");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            // Entries appear in the order XmlModel.GetAll returns them; nothing is sorted here.
            foreach (XmlFamilyBossAward award in XmlModel.GetAll<XmlFamilyBossAward>())
            {
                list.Add(award);
            }
            mList.DataProvider = list;
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyBossAwardPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::FamilyBossAwardPopup.mInstance == mView) global::FamilyBossAwardPopup.mInstance = null;
        }
    }
}
