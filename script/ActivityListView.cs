using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shared work of the activity tabs whose tiers are UIActivityCommonItemRenderer rows: ask for
    /// the tiers when shown, fill time, description and rows, send a row's claim, and on success
    /// show what the claimed row gives and ask again.
    /// </summary>
    public abstract class ActivityListView
    {
        protected Component mView;
        protected ActivityModel mModel;
        protected UIListContent mList;
        private object mClaimed;
        private string mOpenEvent;
        private string mClaimEvent;

        protected ActivityListView(Component view, string openEvent, string claimEvent)
        {
            mView = view;
            mOpenEvent = openEvent;
            mClaimEvent = claimEvent;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ActivityModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule(Renderer, "Activity");
            mList.eventHandler = OnItemEvent;
            mModel.AddObserver(mOpenEvent, OnOpen);
            mModel.AddObserver(mClaimEvent, OnClaimed);
            Open();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(mOpenEvent, OnOpen);
            mModel.RemoveObserver(mClaimEvent, OnClaimed);
        }

        /// <summary>The row view, in the Activity module.</summary>
        protected virtual string Renderer
        {
            get { return "item/ActivityCommonItemRenderer"; }
        }

        protected abstract void Open();

        /// <summary>Fills the rows from the open reply; returns them.</summary>
        protected abstract ListCollection Rows(object data);

        /// <summary>Sends the claim of a row (or refuses it with the game's message).</summary>
        protected abstract void Claim(object row);

        protected abstract CommonRewardValue[] Rewards(object row);

        protected void SetInfo(string time, string desc)
        {
            UnityHelper.GetLabel(mView.transform, "lbTime").text = time;
            UnityHelper.GetLabel(mView.transform, "lbDesc").text = desc;
        }

        private void OnOpen(object data)
        {
            mList.DataProvider = Rows(data);
        }

        private void OnItemEvent(string type, object data)
        {
            mClaimed = data;
            Claim(data);
        }

        private void OnClaimed(object data)
        {
            if (mClaimed != null)
            {
                RewardPopup.Show(Rewards(mClaimed), XmlModel.GetLanguage("com_getreward"));
                mClaimed = null;
            }
            Open();
        }
    }
}
