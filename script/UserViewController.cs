using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Settings tab "account": the account and server the player is on, and the button that binds the
    /// guest account through the sign-in SDK (BindAccountPopup).
    /// </summary>
    public class UserViewController
    {
        private global::UserViewController mView;

        public UserViewController(global::UserViewController view)
        {
            mView = view;
        }

        public void Start()
        {
            Transform t = mView.transform;
            ChannelValue channel = ModelManager.GetModel<LoginModel>().ChannelValue;
            UnityHelper.GetLabel(t, "lbAccount").text = string.Format(XmlModel.GetLanguage("set_account"), GlobalModel.GetUser().nickname);
            UnityHelper.GetLabel(t, "lbServer").text = string.Format(XmlModel.GetLanguage("set_server"), channel != null ? channel.name : string.Empty);
            UIButton btnBind = UnityHelper.GetButton(t, "btnBind");
            UnityHelper.GetLabel(btnBind.transform, "Label").text = XmlModel.GetLanguage("set_bind");
            EventDelegate.Add(btnBind.onClick, OnClickBind);
        }

        private void OnClickBind()
        {
            AudioManager.PlayButtonSound();
            global::BindAccountPopup.Show(null, PlatformManager.GetInstance().BoundChannel == null ? 0 : 1);
        }
    }
}
