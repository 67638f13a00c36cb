/*
 * Shows the wishing-well tab on the shared ActivityTabView frame. Start runs Init to bind the wish
 * button, the base then observes the OpenWishingWell and GetWishingWellAward events, and Open asks
 * for the well's state. Each state that arrives is kept in mValue and drawn, OnWish checks mValue
 * before sending a wish, and the done answer's new state is drawn again through OnInfo.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Wishing well: wishes left, the gem cost and what comes back, others' wishes; Wish sends
    /// (26,8) when wishes and gems allow, else the game's message.
    /// </summary>
    public class ActivityWishingWellView : ActivityTabView
    {
        /// <summary>
        /// The last state received. It stays null until the first info event, and OnWish treats
        /// null as no wishes left.
        /// </summary>
        private WishingWellValue mValue;

        public ActivityWishingWellView(global::ActivityWishingWellView view) : base(view, "OpenWishingWell", "GetWishingWellAward")
        {
        }

        protected override void Init()
        {
            UIButton btnWish = UnityHelper.GetButton(mView.transform, "btnWish");
            UnityHelper.GetLabel(btnWish.transform, "Label").text = XmlModel.GetLanguage("activity_wish");
            EventDelegate.Add(btnWish.onClick, OnWish);
        }

        protected override void Open()
        {
            mModel.RequestOpenWIshingWell();
        }

        protected override void OnInfo(object data)
        {
            mValue = data as WishingWellValue;
            SetInfo(mValue.time_str, mValue.active_desc);
            // Wishes left is maxNum minus curNum, so a well with 5 wishes and 2 used shows 3.
            UnityHelper.GetLabel(mView.transform, "lbTimes").text = string.Format(XmlModel.GetLanguage("activity_wish_times"), mValue.maxNum - mValue.curNum);
            UnityHelper.GetLabel(mView.transform, "lbCost").text = mValue.goldConsume + " → " + mValue.goldRestore;
            UnityHelper.GetLabel(mView.transform, "lbNotice").text = string.Join("\n", mValue.notice ?? new string[0]);
        }

        private void OnWish()
        {
            AudioManager.PlayButtonSound();
            if (mValue == null || mValue.curNum >= mValue.maxNum)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("activity_wish_times"), 0));
                return;
            }
            if (GlobalModel.GetUser().gold < mValue.goldConsume)
            {
                LabelAlert.Show(XmlModel.GetLanguage("activity_nogold"));
                return;
            }
            mModel.RequstGetWishingAward();
        }

        protected override void OnDone(object data)
        {
            // The done payload wraps the new state in listValue, so passing it through OnInfo also
            // replaces mValue for the next wish check.
            OnInfo((data as ResultWishingWellListValue).listValue);
        }
    }
}
