/*
 * First-recharge screen that does not use the shared tab base. Start labels the view, hooks the
 * button, subscribes OpenFirst and GetFirst and asks for the state. OnInfo keeps the flag and sets
 * the button, OnGet either warns or requests the award, and OnGot reports the claim and asks for
 * the state again so the button can change. OnDestroy removes the two observers.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// First recharge: (26,17) says whether the player has topped up; Claim (26,18) once after the
    /// first top-up. Before it, Claim only tells the player to top up (payments go through billing).
    /// </summary>
    public class ActivityFirstView
    {
        private global::ActivityFirstView mView;
        private ActivityModel mModel;
        private UIButton mBtnGet;
        /// <summary>
        /// Flag from the OpenFirst reply. 0 makes Claim only show the top-up text, and 2 disables
        /// the button as already claimed; any other value lets Claim send the request.
        /// </summary>
        private int mFlag;

        public ActivityFirstView(global::ActivityFirstView view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ActivityModel>();
            UnityHelper.GetLabel(mView.transform, "lbDesc").text = XmlModel.GetLanguage("activity_first");
            mBtnGet = UnityHelper.GetButton(mView.transform, "btnGet");
            EventDelegate.Add(mBtnGet.onClick, OnGet);
            mModel.AddObserver("OpenFirst", OnInfo);
            mModel.AddObserver("GetFirst", OnGot);
            // Requested after the observers are added, so the reply reaches OnInfo.
            mModel.OpenGameFirst();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("OpenFirst", OnInfo);
            mModel.RemoveObserver("GetFirst", OnGot);
        }

        private void OnInfo(object data)
        {
            mFlag = (data as ResultGameFirstPayValue).flag;
            UnityHelper.GetLabel(mBtnGet.transform, "Label").text = XmlModel.GetLanguage(mFlag == 2 ? "activity_get" : "activity_canget");
            mBtnGet.isEnabled = mFlag != 2;
        }

        private void OnGet()
        {
            AudioManager.PlayButtonSound();
            // Before the first reply arrives, mFlag is still 0, so an early tap also only shows
            // the text.
            if (mFlag == 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("activity_first"));
                return;
            }
            mModel.GetGameFirstAward();
        }

        private void OnGot(object data)
        {
            LabelAlert.Show(XmlModel.GetLanguage("activity_claimed"));
            // The flag is not set here; the new reply decides the button state.
            mModel.OpenGameFirst();
        }
    }
}
