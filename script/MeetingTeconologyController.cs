/*
 * Hosts the meeting hall's military technology tab by creating a MeetingUpgradeList with
 * isBusiness false. That list listens for "teconologyView" and sends military requests until
 * OnDestroy releases it.
 */
namespace SLGLibrary
{
    /// <summary>Meeting hall tab: military technology (8,3) / develop (8,4), from hall level 60 (MeetingUpgradeList).</summary>
    public class MeetingTeconologyController
    {
        private global::MeetingTeconologyController mView;
        private MeetingUpgradeList mList;

        public MeetingTeconologyController(global::MeetingTeconologyController view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = new MeetingUpgradeList(mView.transform, false);
        }

        public void OnDestroy()
        {
            if (mList != null) mList.Destroy();
        }
    }
}
