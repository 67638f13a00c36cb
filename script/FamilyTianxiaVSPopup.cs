/*
 * Lists every fight of the tournament in one scrolling list and replays a fight when it is tapped.
 * Start sets up the list renderer, the row event handler and the close button. CommitData flattens
 * the report's rounds into the list and shows an empty-state text when there are none. A tapped
 * row sends its battle key to BattleModel. Close and OnDestroy manage the view class's static
 * mInstance in the same way as the line-up popup.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The tournament's fights by round (FamilyBattleTeamReportValue, UIFamilyTianxiaAgainstVSItemRenderer): a fight
    /// tapped replays as a team battle (BattleModel.RequestTeamBattleKey → TeamBattle).
    /// </summary>
    public class FamilyTianxiaVSPopup
    {
        private global::FamilyTianxiaVSPopup mView;
        private UIListContent mList;

        public FamilyTianxiaVSPopup(global::FamilyTianxiaVSPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTianxiaAgainstVSItemRenderer", "Family");
            mList.eventHandler = OnGotoBattle;
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_tianxiaVS");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            FamilyBattleTeamReportValue report = mView.mData;
            ListCollection list = new ListCollection();
            // A null report still assigns an empty list and shows the no-fight text.
            if (report != null)
            {
                // Rounds are walked in order: qualifiers, sixteen, eight, four, then the final.
                // The final is a single fight, so it is wrapped in a one-element array, and a
                // missing final becomes null. For example, 8 qualifier fights, no round of sixteen
                // and a final give 9 rows, with the final last.
                foreach (BattleTeamReportListValue[] round in new[] { report.Report_qualifiers, report.Report_sixteen, report.Report_eight, report.Report_four,
                    report.Report_two == null ? null : new[] { report.Report_two } })
                {
                    // A round with no array adds nothing and the walk continues with the next
                    // round.
                    foreach (BattleTeamReportListValue fight in round ?? new BattleTeamReportListValue[0])
                    {
                        list.Add(fight);
                    }
                }
            }
            mList.DataProvider = list;
            // The empty text is set only when no round contributed a fight; otherwise the label is
            // blanked.
            UnityHelper.GetLabel(mView.transform, "LblEmpty").text = list.Count == 0 ? XmlModel.GetLanguage("family_tianxiaNoFight") : string.Empty;
        }

        private void OnGotoBattle(string type, object data)
        {
            AudioManager.PlayButtonSound();
            // The row data is the BattleTeamReportListValue added in CommitData; only its
            // Battle_key is sent, and BattleModel takes over from there.
            ModelManager.GetModel<BattleModel>().RequestTeamBattleKey((data as BattleTeamReportListValue).Battle_key);
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyTianxiaVSPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // The handle is cleared only if it still refers to this view, so a popup opened later
            // keeps its handle.
            if (global::FamilyTianxiaVSPopup.mInstance == mView) global::FamilyTianxiaVSPopup.mInstance = null;
        }
    }
}
