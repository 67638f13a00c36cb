namespace SLGLibrary
{
    /// <summary>
    /// Settings tab "game": the src view does the toggles and links; the help button opens the help window
    /// over the settings.
    /// </summary>
    public class GameViewController
    {
        private global::GameViewController mView;

        public GameViewController(global::GameViewController view)
        {
            mView = view;
        }

        public void Start()
        {
            UIButton btnHelp = UnityHelper.GetButton(mView.transform, "btnHelp");
            UnityHelper.GetLabel(btnHelp.transform, "Label").text = XmlModel.GetLanguage("set_help");
            EventDelegate.Add(btnHelp.onClick, OnClickHelp);
        }

        private void OnClickHelp()
        {
            AudioManager.PlayButtonSound();
            ModuleManager.Show("Help", false);
        }
    }
}
