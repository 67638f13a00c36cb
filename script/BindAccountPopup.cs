/*
 * Shows the account binding state. On the bind button it takes over the platform manager's single
 * callback: OnPlatform handles the "Sdk_Bind" answer and forwards every other event to the
 * callback saved when hooking. SetView must run before a bind click because it fetches the
 * platform manager, and OnDestroy restores the saved callback only while this popup's handler is
 * still installed.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Account binding: bindState 0 offers to bind the guest account through the sign-in SDK, 1 shows the
    /// channel it is bound to. The SDK answers on its callback ("Sdk_Bind"); other answers go on to the
    /// handler that was there before.
    /// </summary>
    public class BindAccountPopup
    {
        private const string CHANNEL = "facebook";

        private global::BindAccountPopup mView;
        private PlatformManager mPlatform;
        /// <summary>
        /// The callback installed before the hook; it receives all non-bind events in the meantime
        /// and is put back on destroy.
        /// </summary>
        private TypeEventHandler mLastCallback;
        /// <summary>
        /// Makes the hook happen once, so repeated clicks do not save OnPlatform itself as the
        /// previous callback and forward events to itself.
        /// </summary>
        private bool mIsHooked;

        public BindAccountPopup(global::BindAccountPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "btnBind").onClick, OnClickBind);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "btnClose").onClick, OnClickClose);
        }

        public void SetView(int bindState)
        {
            Transform t = mView.transform;
            mPlatform = PlatformManager.GetInstance();
            UnityHelper.GetLabel(t, "Title").text = XmlModel.GetLanguage("set_bindtitle");
            UnityHelper.GetLabel(t, "lbState").text = bindState == 1
                ? string.Format(XmlModel.GetLanguage("set_bound"), mPlatform.BoundChannel)
                : XmlModel.GetLanguage("set_unbound");
            UIButton btnBind = UnityHelper.GetButton(t, "btnBind");
            UnityHelper.GetLabel(btnBind.transform, "Label").text = XmlModel.GetLanguage("set_bind");
            btnBind.gameObject.SetActive(bindState == 0);
        }

        private void OnClickBind()
        {
            AudioManager.PlayButtonSound();
            if (!mIsHooked)
            {
                mIsHooked = true;
                mLastCallback = mPlatform.Callback;
                mPlatform.Callback = OnPlatform;
            }
            // Each click asks the platform to bind again; the answer arrives later on the hooked
            // callback.
            mPlatform.Bind(CHANNEL);
        }

        private void OnPlatform(string type, object data)
        {
            if (type != "Sdk_Bind")
            {
                if (mLastCallback != null)
                {
                    mLastCallback(type, data);
                }
                return;
            }
            ASObject result = data as ASObject;
            // Only status 1 counts as success; any other status, or a result that is not an
            // ASObject, leaves the view as it is and shows nothing.
            if (result != null && (int)result["status"] == 1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("set_bindok"));
                SetView(1);
            }
        }

        private void OnClickClose()
        {
            AudioManager.PlayCloseSound();
            PopupManager.RemovePopup(mView.gameObject);
        }

        public void OnDestroy()
        {
            // If some other handler replaced the callback after the hook, that handler is left in
            // place.
            if (mIsHooked && mPlatform.Callback == (TypeEventHandler)OnPlatform)
            {
                mPlatform.Callback = mLastCallback;
            }
        }
    }
}
