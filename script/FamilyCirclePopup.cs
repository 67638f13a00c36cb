/*
 * Shows the circle's slots from the view's data along with a carved count, and sends a carve
 * request after local checks. Start registers the openCircle and circleCall notifications and
 * OnDestroy removes them. Both replace the data and redraw, and circleCall also confirms the
 * carve. Signs returns a non-null array in every case, so CommitData and the click check still
 * work when data is missing.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The obsidian circle: its carving slots (UIFamilyCircleItemRenderer; UserId 0 is a free slot) and the
    /// carve button, once a day per member while a slot is free.
    /// </summary>
    public class FamilyCirclePopup
    {
        private global::FamilyCirclePopup mView;
        private FamilyModel mModel;
        private UIListContent mList;

        public FamilyCirclePopup(global::FamilyCirclePopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyCircleItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_circleTitle");
            UnityHelper.GetLabel(mView.transform, "BtnCall/Label").text = XmlModel.GetLanguage("family_circleCall");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnCall").onClick, OnClickCall);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("openCircle", OnCircle);
            mModel.AddObserver("circleCall", OnCircleCall);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openCircle", OnCircle);
            mModel.RemoveObserver("circleCall", OnCircleCall);
            if (global::FamilyCirclePopup.mInstance == mView) global::FamilyCirclePopup.mInstance = null;
        }

        /// <summary>
        /// Falls back to an empty array when mData, its circle or its Sign_array is null.
        /// </summary>
        private RankingValue[] Signs
        {
            get { return mView.mData == null || mView.mData.circle == null ? new RankingValue[0] : mView.mData.circle.Sign_array ?? new RankingValue[0]; }
        }

        public void CommitData()
        {
            ListCollection list = new ListCollection();
            int carved = 0;
            foreach (RankingValue sign in Signs)
            {
                list.Add(sign);
                // Counts occupied slots; the label shows carved slots over all slots, for example
                // 3 of 8.
                if (sign.UserId != 0) carved++;
            }
            mList.DataProvider = list;
            UnityHelper.GetLabel(mView.transform, "LblCount").text = string.Format(XmlModel.GetLanguage("family_circleCount"), carved, list.Count);
        }

        private void OnCircle(object data)
        {
            // A payload of another type sets mData to null, which Signs turns into an empty list.
            mView.mData = data as FamilyCircleValue;
            CommitData();
        }

        private void OnCircleCall(object data)
        {
            // Redraws from the reply before showing the success message.
            OnCircle(data);
            LabelAlert.Show(XmlModel.GetLanguage("family_circleCalled"));
        }

        private void OnClickCall()
        {
            AudioManager.PlayButtonSound();
            int self = GlobalModel.GetUser().id;
            bool free = false;
            foreach (RankingValue sign in Signs)
            {
                // Already having carved takes priority over a full circle, because the loop
                // returns as soon as it finds the user's own slot.
                if (sign.UserId == self)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("family_circleDone"));
                    return;
                }
                // Records whether any slot is free, across the whole loop.
                free |= sign.UserId == 0;
            }
            // With no slots at all, free stays false and the full message shows.
            if (!free)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_circleFull"));
                return;
            }
            mModel.RequestMakeCircle();
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyCirclePopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
