/*
 * Hosts the meeting hall's commerce tab by creating a MeetingUpgradeList in business mode on
 * Start; that class does all the listing and upgrading.
 */
namespace SLGLibrary
{
    /// <summary>Meeting hall tab: commerce (8,1) / develop (8,2) (MeetingUpgradeList).</summary>
    public class MeetingBusinessController
    {
        private global::MeetingBusinessController mView;
        private MeetingUpgradeList mList;

        public MeetingBusinessController(global::MeetingBusinessController view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = new MeetingUpgradeList(mView.transform, true);
        }

        public void OnDestroy()
        {
            // The null check covers OnDestroy running before Start.
            if (mList != null) mList.Destroy();
        }
    }
}
