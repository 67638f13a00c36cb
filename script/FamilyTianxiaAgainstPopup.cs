/*
 * Fills five bracket lists from the view's FamilyTianxiaAgainstData. ROUNDS supplies both the
 * child object names and the language key suffixes, and Start gives every round list the same item
 * renderer. CommitData then fills each list from the matching Evolutions array in the same order.
 * The versus button hands the report value on as it is stored, and the countdown text reuses
 * FamilyTianxiaPopup.Clock.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The tournament bracket (FamilyTianxiaAgainstData): the families of the last 16, 8, 4, the semi-final and the
    /// final (UIFamilyTianxiaAgainstItemRenderer, WinSdie marks the winners), the countdown to the next round; the
    /// versus screen (FamilyTianxiaVSPopup) lists the fights of each round.
    /// </summary>
    public class FamilyTianxiaAgainstPopup
    {
        /// <summary>
        /// The order must match the rounds array in CommitData, index for index.
        /// </summary>
        private static readonly string[] ROUNDS = { "Sixteen", "Eight", "Four", "Two", "One" };
        private global::FamilyTianxiaAgainstPopup mView;

        public FamilyTianxiaAgainstPopup(global::FamilyTianxiaAgainstPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            GameObject item = AssetManager.LoadAtModule("FamilyTianxiaAgainstItemRenderer", "Family");
            foreach (string round in ROUNDS)
            {
                UnityHelper.Get<UIListContent>(mView.transform, round + "/List").ItemRenderer = item;
                UnityHelper.GetLabel(mView.transform, round + "/Label").text = XmlModel.GetLanguage("family_tianxiaRound" + round);
            }
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_tianxiaBtnAgainst");
            UnityHelper.GetLabel(mView.transform, "BtnVS/Label").text = XmlModel.GetLanguage("family_tianxiaVS");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnVS").onClick, OnClickVS);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            FamilyBattleTeamAgainstFigureValue figure = mView.mData.figureValue;
            // With no figure, all lists and the countdown keep their previous content.
            if (figure == null) return;
            // Evolutions_one is a single value, so it is wrapped in a one-element array and all
            // five rounds loop alike; a null stays null and gives an empty list.
            BattleTeamAgainstFigureListValue[][] rounds = { figure.Evolutions_sixteen, figure.Evolutions_eight, figure.Evolutions_four,
                figure.Evolutions_two, figure.Evolutions_one == null ? null : new[] { figure.Evolutions_one } };
            for (int i = 0; i < ROUNDS.Length; i++)
            {
                ListCollection list = new ListCollection();
                foreach (BattleTeamAgainstFigureListValue family in rounds[i] ?? new BattleTeamAgainstFigureListValue[0])
                {
                    list.Add(family);
                }
                UnityHelper.Get<UIListContent>(mView.transform, ROUNDS[i] + "/List").DataProvider = list;
            }
            // E.g. a Countdown of 3725 seconds shows 01:02:05.
            UnityHelper.GetLabel(mView.transform, "LblCountdown").text = string.Format(XmlModel.GetLanguage("family_tianxiaCountdown"), FamilyTianxiaPopup.Clock(figure.Countdown));
        }

        private void OnClickVS()
        {
            AudioManager.PlayButtonSound();
            // reportValue is passed on as stored, with no local check.
            global::FamilyTianxiaVSPopup.Show(mView.mData.reportValue);
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyTianxiaAgainstPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::FamilyTianxiaAgainstPopup.mInstance == mView) global::FamilyTianxiaAgainstPopup.mInstance = null;
        }
    }
}
