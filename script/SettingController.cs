namespace SLGLibrary
{
    // TEMPORARY (social helper's check of the invite tab); removed after the check.
    public class SettingController
    {
        private global::SettingController mView;
        public SettingController(global::SettingController view) { mView = view; }
        public void Start()
        {
            mView.AddView("Game", "a", mView.GameView);
            mView.AddView("User", "b", mView.UserView);
            mView.AddView("Push", "c", mView.PushView);
            mView.AddView("Gold", "d", mView.GoldView);
            mView.AddView("Invite", "e", mView.InvideView);
        }
    }
}
