/*
 * Sends the player's invite code through the platform SDK and closes. Start labels the popup and
 * wires its two buttons, and setInvideCode stores the code and shows it. Invite refuses an empty
 * code, otherwise calls ExtraFunction with "invite:" plus the code, shows a notice and removes the
 * popup.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Sends the invite code to the player's friends of the sign-in platform (the SDK's
    /// "invite" extra function) and closes.
    /// </summary>
    public class InvideFBFriendPopup
    {
        private global::InvideFBFriendPopup mView;
        /// <summary>
        /// Starts empty, so Invite refuses until setInvideCode supplies a non-empty code. A null
        /// code is turned back into empty.
        /// </summary>
        private string mCode = string.Empty;

        public InvideFBFriendPopup(global::InvideFBFriendPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            UnityHelper.GetLabel(mView, "Title").text = XmlModel.GetLanguage("invide_invidefb");
            UnityHelper.GetLabel(mView, "btnInvite/Label").text = XmlModel.GetLanguage("invide_send");
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnInvite").onClick, OnInvite);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnClose").onClick, OnClose);
        }

        public void setInvideCode(string code)
        {
            mCode = code ?? string.Empty;
            UnityHelper.GetLabel(mView, "lbCode").text = XmlModel.GetLanguage("invide_invidecode") + mCode;
        }

        private void OnInvite()
        {
            AudioManager.PlayButtonSound();
            if (mCode == string.Empty)
            {
                // The code is taken when the player copies it first.
                LabelAlert.Show(XmlModel.GetLanguage("invide_copyFirst"));
                return;
            }
            // The code is prefixed for the SDK call, so "AB12" goes out as "invite:AB12".
            PlatformManager.GetInstance().ExtraFunction("invite:" + mCode);
            LabelAlert.Show(XmlModel.GetLanguage("invide_sent"));
            OnClose();
        }

        private void OnClose()
        {
            PopupManager.RemovePopup(mView.gameObject);
        }

        public void OnDestroy()
        {
        }
    }
}
