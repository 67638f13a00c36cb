using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Wishing well: wishes left, the gem cost and what comes back, others' wishes; Wish sends
    /// (26,8) when wishes and gems allow, else the game's message.
    /// </summary>
    public class ActivityWishingWellView
    {
        private global::ActivityWishingWellView mView;
        private ActivityModel mModel;
        private WishingWellValue mValue;

        public ActivityWishingWellView(global::ActivityWishingWellView view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ActivityModel>();
            UIButton btnWish = UnityHelper.GetButton(mView.transform, "btnWish");
            UnityHelper.GetLabel(btnWish.transform, "Label").text = XmlModel.GetLanguage("activity_wish");
            EventDelegate.Add(btnWish.onClick, OnWish);
            mModel.AddObserver("OpenWishingWell", OnInfo);
            mModel.AddObserver("GetWishingWellAward", OnWished);
            mModel.RequestOpenWIshingWell();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("OpenWishingWell", OnInfo);
            mModel.RemoveObserver("GetWishingWellAward", OnWished);
        }

        private void OnInfo(object data)
        {
            mValue = data as WishingWellValue;
            UnityHelper.GetLabel(mView.transform, "lbTime").text = mValue.time_str;
            UnityHelper.GetLabel(mView.transform, "lbDesc").text = mValue.active_desc;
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

        private void OnWished(object data)
        {
            OnInfo((data as ResultWishingWellListValue).listValue);
        }
    }
}
