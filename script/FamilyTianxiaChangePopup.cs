/*
 * Lists the signed-up members from the view's data and places a tapped one into the line-up.
 * CommitData fills the list, then adds a click handler to each row object. OnPick reads the open
 * FamilyTianxiaRedyPopup's seats, takes the first empty one, sends the change request and closes.
 * This popup therefore needs the line-up popup to be open while it is used.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Picks signed-up members for the tournament team: a member tapped takes the first free seat of the line-up
    /// (FamilyTianxiaRedyPopup's seats); with no seat free the pick is refused (drag onto a card to swap).
    /// </summary>
    public class FamilyTianxiaChangePopup
    {
        private global::FamilyTianxiaChangePopup mView;
        private UIListContent mList;

        public FamilyTianxiaChangePopup(global::FamilyTianxiaChangePopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTianxiaHeadItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_tianxiaChange");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            foreach (BattleTeamMemberListValue member in mView.mData.List_register ?? new BattleTeamMemberListValue[0])
            {
                list.Add(member);
            }
            mList.DataProvider = list;
            // Handlers are attached after DataProvider is set, so they cover the rows just
            // created.
            foreach (Transform row in mList.transform)
            {
                UIItemRenderer item = row.GetComponent<UIItemRenderer>();
                // Reads the row's Data when clicked, not when the handler is attached, so a reused
                // row reports its current member.
                UIEventListener.Get(row.gameObject).onClick = delegate { OnPick(item.Data as BattleTeamMemberListValue); };
            }
        }

        private void OnPick(BattleTeamMemberListValue member)
        {
            AudioManager.PlayButtonSound();
            // The seats come in the child order of the line-up popup, and that order decides which
            // empty seat is filled.
            UIGeneralsDragDropSurface[] seats = global::FamilyTianxiaRedyPopup.mInstance.GetComponentsInChildren<UIGeneralsDragDropSurface>();
            foreach (UIGeneralsDragDropSurface seat in seats)
            {
                // A seat with no item renderer is free; the first free one is used and the loop
                // stops there.
                if (seat.itemRenderer == null)
                {
                    ModelManager.GetModel<FamilyModel>().RequestTianxiaChangePos(member.User_id, seat.position, 3);
                    Close();
                    return;
                }
            }
            // Reached only when every seat has an item.
            LabelAlert.Show(XmlModel.GetLanguage("family_tianxiaTeamFull"));
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyTianxiaChangePopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::FamilyTianxiaChangePopup.mInstance == mView) global::FamilyTianxiaChangePopup.mInstance = null;
        }
    }
}
