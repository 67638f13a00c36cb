namespace SLGLibrary
{
    /// <summary>
    /// Settings window: the tabs for the views SettingController loads (game, account, push, gold
    /// confirms, invitations).
    /// </summary>
    public class SettingController
    {
        private global::SettingController mView;

        public SettingController(global::SettingController view)
        {
            mView = view;
        }

        public void Start()
        {
            mView.AddView(XmlModel.GetLanguage("setting_game"), "menu_shezhi", mView.GameView);
            mView.AddView(XmlModel.GetLanguage("setting_user"), "menu_zhanghao", mView.UserView);
            mView.AddView(XmlModel.GetLanguage("setting_push"), "menu_tuisong", mView.PushView);
            mView.AddView(XmlModel.GetLanguage("setting_gold"), "menu_jinbi", mView.GoldView);
            mView.AddView(XmlModel.GetLanguage("invide_invidefriend"), "menu_yaoqing", mView.InvideView);
        }
    }
}
