namespace SLGLibrary
{
    /// <summary>
    /// The town map: for a player still in the new-player guide (user.isGuide), starts the guide at the
    /// block after the last step the server saved (checkpoint N resumes at step (N + 1) * 100, or the
    /// next block that exists), unless the guide is already running.
    /// </summary>
    public class HomeController
    {
        private const int LAST_BLOCK = 2200;

        private global::HomeController mView;

        public HomeController(global::HomeController view)
        {
            mView = view;
        }

        public void Start()
        {
            UserValue user = GlobalModel.GetUser();
            GuideModel guide = ModelManager.GetModel<GuideModel>();
            if (user == null || !user.isGuide || guide.HasObserver("ExecuteAction"))
            {
                return;
            }
            int step = (user.step_point + 1) * 100;
            while (step < LAST_BLOCK && Helper.GetMethod(typeof(global::GuideController), "Action" + step) == null)
            {
                step += 100;
            }
            guide.Execute(step);
        }
    }
}
