/*
 * Shows one city war report: the attacking, defending and winning families with the attack bonus
 * in one formatted label, and two lists of duels. Start gives both lists the same renderer and
 * click handler. CommitData fills them from the view's mData. Clicking a duel asks the battle
 * model for that duel's battle key so the fight can be replayed.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The city war report (BattleCityReportInfoListValue): attacker, defender and winner families, the attack bonus,
    /// the duels of the main force and of the supply line (UIFamilyCityReportItemRenderer); a duel replays in battle.
    /// </summary>
    public class FamilyCityReportPopup
    {
        private global::FamilyCityReportPopup mView;

        public FamilyCityReportPopup(global::FamilyCityReportPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            GameObject item = AssetManager.LoadAtModule("FamilyCityReportItemRenderer", "Family");
            foreach (string path in new[] { "First/List", "Two/List" })
            {
                UIListContent list = UnityHelper.Get<UIListContent>(mView.transform, path);
                list.ItemRenderer = item;
                // Both lists share OnClickItem, so a click in either list replays the same way.
                list.eventHandler = OnClickItem;
            }
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_cityBtnReport");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            BattleCityReportInfoListValue report = mView.mData;
            if (report == null) return;
            UnityHelper.GetLabel(mView.transform, "LblFamilies").text = string.Format(XmlModel.GetLanguage("family_cityReportFamilies"),
                Name(report.AkList), Name(report.DfList), Name(report.WinList), report.AttAdd);
            Fill("First/List", report.FirstList);
            Fill("Two/List", report.TwoList);
        }

        private static string Name(BattleCityFamilyInfoBaseValue family)
        {
            return family == null ? string.Empty : family.Family_name;
        }

        private void Fill(string path, BattleCityReportInfoBaseValue[] duels)
        {
            ListCollection list = new ListCollection();
            // A null duel array leaves the list empty instead of failing.
            foreach (BattleCityReportInfoBaseValue duel in duels ?? new BattleCityReportInfoBaseValue[0])
            {
                list.Add(duel);
            }
            UnityHelper.Get<UIListContent>(mView.transform, path).DataProvider = list;
        }

        private void OnClickItem(string type, object data)
        {
            // The item's data arrives as an object array whose first element is the duel.
            BattleCityReportInfoBaseValue duel = (data as object[])[0] as BattleCityReportInfoBaseValue;
            ModelManager.GetModel<BattleModel>().RequestBattleKey(duel.BattleKey);
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyCityReportPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // Clears the static reference only while it still points at this view.
            if (global::FamilyCityReportPopup.mInstance == mView) global::FamilyCityReportPopup.mInstance = null;
        }
    }
}
