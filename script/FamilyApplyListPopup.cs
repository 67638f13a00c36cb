/*
 * Shows the pending family applications from the view's data and sends agree or refuse requests
 * for one applicant or for all of them. Start must run before CommitData, because CommitData fills
 * the list and the empty label that Start looks up. Row buttons and the two all-buttons both go
 * through Agree and Refuse, which check the list before sending anything. The static instance on
 * the view class is cleared by Close, and by OnDestroy only while it still refers to this view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Applications to the family: agree or refuse one, or all at once. Agreeing needs a free place;
    /// the model asks for the lists again after each answer (FamilySelfController shows them here).
    /// </summary>
    public class FamilyApplyListPopup
    {
        /// <summary>
        /// Unity-side view that holds mData and the transform under which every control is looked
        /// up.
        /// </summary>
        private global::FamilyApplyListPopup mView;
        private FamilyModel mModel;
        private UIListContent mList;
        private UILabel mLblEmpty;

        public FamilyApplyListPopup(global::FamilyApplyListPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyApplyItemRenderer", "Family");
            mList.eventHandler = OnItemEvent;
            mLblEmpty = UnityHelper.GetLabel(mView.transform, "LblEmpty");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_applyTitle");
            UnityHelper.GetLabel(mView.transform, "BtnAgreeAll/Label").text = XmlModel.GetLanguage("family_agreeAll");
            UnityHelper.GetLabel(mView.transform, "BtnRefuseAll/Label").text = XmlModel.GetLanguage("family_refuseAll");
            // The all-buttons pass id 0 and set the all flag.
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnAgreeAll").onClick, delegate { Agree(0, true); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnRefuseAll").onClick, delegate { Refuse(0, true); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            // A null mData or a null listVO gives an empty list, so the empty label shows instead
            // of the code failing.
            ApplyListValue[] values = mView.mData == null ? null : mView.mData.listVO;
            for (int i = 0; values != null && i < values.Length; i++)
            {
                // index keeps each row's position in listVO; for example, the third application
                // gets index 2.
                list.Add(new ApplyListData { value = values[i], index = i });
            }
            mList.DataProvider = list;
            mLblEmpty.text = list.Count == 0 ? XmlModel.GetLanguage("family_applyNone") : string.Empty;
        }

        private void OnItemEvent(string type, object data)
        {
            // Rows pass an object array whose first element is the application. Any type other
            // than "agree" is treated as a refuse.
            ApplyListValue apply = (data as object[])[0] as ApplyListValue;
            if (type == "agree") Agree(apply.user_id, false);
            else Refuse(apply.user_id, false);
        }

        private void Agree(int id, bool all)
        {
            AudioManager.PlayButtonSound();
            // The empty check runs before the full check, so with no applications the player sees
            // the none message rather than the full one.
            if (!HasApply()) return;
            FamilyInnerInfoValue vo = mModel.selfFamilyValue.familyVO;
            // When familyVO is null, the capacity check is skipped and the request is still sent.
            // Cur_player equal to Max_player, for example 30 of 30, blocks agreeing.
            if (vo != null && vo.Cur_player >= vo.Max_player)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_full"));
                return;
            }
            mModel.RequestApply(id, all);
        }

        private void Refuse(int id, bool all)
        {
            AudioManager.PlayButtonSound();
            if (HasApply()) mModel.RequestRefuse(id, all);
        }

        private bool HasApply()
        {
            // Counts the rows that CommitData last set, not the server's current list.
            if (mList.DataProvider.Count > 0) return true;
            LabelAlert.Show(XmlModel.GetLanguage("family_applyNone"));
            return false;
        }

        public void Close()
        {
            global::FamilyApplyListPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // Clears the shared instance only if it still refers to this view, so a newer popup
            // keeps its reference.
            if (global::FamilyApplyListPopup.mInstance == mView) global::FamilyApplyListPopup.mInstance = null;
        }
    }
}
