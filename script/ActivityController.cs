/*
 * Fills the activities window. GetAllActivity takes the all-activities array, loads a view for
 * each activity's ctype, adds it as a tab with that activity, then calls RefreshView(0). ViewName
 * maps a ctype to a view name; only the listed codes have their own screen, and every other ctype
 * falls back to the description view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Activities window: one tab per activity of the all-activities reply; ctype names the screen
    /// (the (26,x) action that opens it, 102 the month card); others show their description.
    /// </summary>
    public class ActivityController
    {
        private global::ActivityController mView;

        public ActivityController(global::ActivityController view)
        {
            mView = view;
        }

        public void GetAllActivity(object data)
        {
            // Set on every call, before any tab is added.
            mView.title = XmlModel.GetLanguage("activity_window");
            foreach (AllActivityListValue act in data as AllActivityListValue[])
            {
                // Tabs follow the reply's order, one loaded view per activity, so a ctype that
                // appears twice in the reply gets two tabs.
                mView.AddActivityView(act, mView.LoadView(ViewName(act.ctype)));
            }
            mView.RefreshView(0);
        }

        private static string ViewName(int ctype)
        {
            // Example: ctype 13 loads ActivityContinuePayView, 102 loads the month card, and an
            // unlisted code such as 2 loads ActivityDescView.
            switch (ctype)
            {
                case 1: return "ActivityDaySignView";
                case 3: return "ActivityCumulativePayView";
                case 5: return "ActivityCumulativeBuyView";
                case 7: return "ActivityWishingWellView";
                case 9: return "ActivitySlotMachineView";
                case 11: return "ActivityPaysView";
                case 13: return "ActivityContinuePayView";
                case 15: return "ActivityDayFirstView";
                case 17: return "ActivityFirstView";
                case 19: return "ActivityBoundSaleView";
                case 21: return "ActivityLvPackageView";
                case 23: return "ActivitySpecialExchangeView";
                case 26: return "ActivitySevenView";
                case 28: return "ActivityEatChickenView";
                case 30: return "ActivityRankingView";
                case 102: return "ActivityMonthCardView";
                default: return "ActivityDescView";
            }
        }
    }
}
