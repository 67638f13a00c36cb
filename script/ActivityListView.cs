using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shared work of the activity tabs whose tiers are UIActivityCommonItemRenderer rows: ask for
    /// the tiers when shown, fill time, description and rows, send a row's claim, and on success
    /// show what the claimed row gives and ask again.
    /// </summary>
    public abstract class ActivityListView : ActivityTabView
    {
        protected UIListContent mList;
        private object mClaimed;

        protected ActivityListView(Component view, string openEvent, string claimEvent) : base(view, openEvent, claimEvent)
        {
        }

        protected override void Init()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule(Renderer, "Activity");
            mList.eventHandler = OnItemEvent;
        }

        /// <summary>The row view, in the Activity module.</summary>
        protected virtual string Renderer
        {
            get { return "item/ActivityCommonItemRenderer"; }
        }

        /// <summary>Fills the rows from the open reply; returns them.</summary>
        protected abstract ListCollection Rows(object data);

        /// <summary>Sends the claim of a row (or refuses it with the game's message).</summary>
        protected abstract void Claim(object row);

        protected abstract CommonRewardValue[] Rewards(object row);

        protected override void OnInfo(object data)
        {
            mList.DataProvider = Rows(data);
        }

        private void OnItemEvent(string type, object data)
        {
            mClaimed = data;
            Claim(data);
        }

        protected override void OnDone(object data)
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
