/*
 * Fills an activity's time span and description labels from the view's tab data; Start does this
 * once, and OnDestroy drops the view reference.
 */
namespace SLGLibrary
{
    /// <summary>An activity without a screen of its own: its time span and description.</summary>
    public class ActivityDescView
    {
        private global::ActivityDescView mView;

        public ActivityDescView(global::ActivityDescView view)
        {
            mView = view;
        }

        public void Start()
        {
            ActTabData tab = mView.TabData() as ActTabData;
            // The "activity_time" text is a format that gets the start time as {0} and the end
            // time as {1}.
            UnityHelper.GetLabel(mView.transform, "lbTime").text = string.Format(XmlModel.GetLanguage("activity_time"), tab.stime, tab.etime);
            UnityHelper.GetLabel(mView.transform, "lbDesc").text = tab.desc;
        }

        public void OnDestroy()
        {
            mView = null;
        }
    }
}
