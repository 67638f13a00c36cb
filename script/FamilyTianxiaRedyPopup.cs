/*
 * Runs the tournament line-up popup for the view object it wraps. Start finds the sign-up list and
 * sets its renderer, fills the title and button texts, and wires the change and close buttons.
 * CommitData reads the view's mData and pushes it into the seat grid, the sign-up list and the
 * countdown label. CommitData uses mList, so Start must run first. Close and OnDestroy both clear
 * the view class's static mInstance, and OnDestroy does so only if it still points at this view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The tournament line-up (FamilyBattleTeamMemberValue): the family team's seats (FamilyGridController: cards
    /// dragged between seats swap, dragged off leave the team) and the members signed up (heads dragged onto a
    /// seat join the team); the sign-up countdown; the leader and elders pick members (FamilyTianxiaChangePopup).
    /// </summary>
    public class FamilyTianxiaRedyPopup
    {
        private global::FamilyTianxiaRedyPopup mView;
        private UIListContent mList;

        public FamilyTianxiaRedyPopup(global::FamilyTianxiaRedyPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "Register/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTianxiaHeadItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_tianxiaRedyTitle");
            UnityHelper.GetLabel(mView.transform, "BtnChange/Label").text = XmlModel.GetLanguage("family_tianxiaChange");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnChange").onClick, OnClickChange);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            FamilyBattleTeamMemberValue data = mView.mData;
            // With no data yet, the previous grid, list and countdown are left as they are.
            if (data == null) return;
            // A null seat array becomes an empty array, so UpdateCell always gets an array and an
            // empty team clears the grid.
            UnityHelper.Get<FamilyGridController>(mView.transform, "Grid").UpdateCell(data.List_troupe ?? new BattleTeamMemberListValue[0]);
            // The list takes a ListCollection, so the signed-up members are copied into one; a
            // null array gives an empty list.
            ListCollection list = new ListCollection();
            foreach (BattleTeamMemberListValue member in data.List_register ?? new BattleTeamMemberListValue[0])
            {
                list.Add(member);
            }
            mList.DataProvider = list;
            // The countdown uses the same Clock formatting as FamilyTianxiaPopup and is inserted
            // into the localized sign-time text.
            UnityHelper.GetLabel(mView.transform, "LblCountdown").text = string.Format(XmlModel.GetLanguage("family_tianxiaSignTime"), FamilyTianxiaPopup.Clock(data.Countdown));
        }

        private void OnClickChange()
        {
            AudioManager.PlayButtonSound();
            int post = GlobalModel.GetUser().family_place;
            // Only family places 1 and 2 may change the line-up; any other place gets the
            // localized refusal and the change popup stays closed.
            if (post != 1 && post != 2)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_tianxiaChangePost"));
                return;
            }
            // The change popup receives the same line-up object this popup shows.
            global::FamilyTianxiaChangePopup.Show(mView.mData);
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            // The static handle is cleared before removal, so nothing reaches this view while it
            // is being destroyed.
            global::FamilyTianxiaRedyPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // The handle is cleared only when it still points here, so a newer popup already
            // stored in mInstance is not lost.
            if (global::FamilyTianxiaRedyPopup.mInstance == mView) global::FamilyTianxiaRedyPopup.mInstance = null;
        }
    }
}
