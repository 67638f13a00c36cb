/*
 * Fills the team battle screen from BattleModel.TeamInfo: both union names, each side's fighter
 * nicknames, and buttons for the round report and for closing. The result popup opens one second
 * after Start. Closing hides the view and then tells the model the battle is over.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The team battle (push 77,3 or a team report, 77,4): both unions and their fighters, the result
    /// popup, the list of the single fights with their replays (TeamReportPopup).
    /// </summary>
    public class TeamBattleController
    {
        private global::TeamBattleController view;
        private BattleModel mModel;

        public TeamBattleController(global::TeamBattleController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<BattleModel>();
            // TeamInfo must already be set when Start runs; the report button's lambda keeps this
            // same object.
            TeamInfoValue info = mModel.TeamInfo;
            UnityHelper.GetLabel(view.transform, "Top/lbAkName").text = info.akUnionName;
            UnityHelper.GetLabel(view.transform, "Top/lbDfName").text = info.dfUnionName;
            UnityHelper.GetLabel(view.transform, "Top/lbAkFighters").text = Fighters(info.akInfoOne, info.akInfoTwo, info.akInfoThree);
            UnityHelper.GetLabel(view.transform, "Top/lbDfFighters").text = Fighters(info.dfInfoOne, info.dfInfoTwo, info.dfInfoThree);
            UnityHelper.GetLabel(view.transform, "btnReport/Label").text = XmlModel.GetLanguage("family_tianxiaReport");
            UnityHelper.GetLabel(view.transform, "btnClose/Label").text = XmlModel.GetLanguage("arena_close");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnReport").onClick, () => TeamReportPopup.Show(info.battleRoundInfo));
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, Close);
            // The result popup is scheduled 1 second after the screen is filled.
            UpdateManager.GetInstance().DelayCall(() => TeamBattleResultPopup.Show(info), 1f);
            CloudAlert.Hide();
        }

        private static string Fighters(params UserInfoValue[][] lines)
        {
            string text = string.Empty;
            foreach (UserInfoValue[] line in lines)
            {
                // Missing groups are skipped; each nickname ends with a newline, so three groups
                // of two fighters give six lines.
                if (line == null) continue;
                foreach (UserInfoValue user in line) text += user.nickName + "\n";
            }
            return text;
        }

        private void Close()
        {
            // The view is hidden first, and CloseBattle runs after it.
            ModuleManager.Hide(view.gameObject, true);
            mModel.CloseBattle();
        }
    }
}
