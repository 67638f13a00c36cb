using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Shared frame of the activity tabs that ask for their state when shown: Init the view, observe the
    /// tab's info and done events of ActivityModel (OnInfo, OnDone), Open (the request); OnDestroy stops observing.
    /// </summary>
    public abstract class ActivityTabView
    {
        protected Component mView;
        protected ActivityModel mModel;
        private string mInfoEvent;
        private string mDoneEvent;

        protected ActivityTabView(Component view, string infoEvent, string doneEvent)
        {
            mView = view;
            mInfoEvent = infoEvent;
            mDoneEvent = doneEvent;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ActivityModel>();
            Init();
            mModel.AddObserver(mInfoEvent, OnInfo);
            mModel.AddObserver(mDoneEvent, OnDone);
            Open();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(mInfoEvent, OnInfo);
            mModel.RemoveObserver(mDoneEvent, OnDone);
        }

        /// <summary>Finds the tab's parts and binds its buttons.</summary>
        protected abstract void Init();

        /// <summary>Asks for the tab's state (answered by the info event).</summary>
        protected abstract void Open();

        protected abstract void OnInfo(object data);

        protected abstract void OnDone(object data);

        protected void SetInfo(string time, string desc)
        {
            UnityHelper.GetLabel(mView.transform, "lbTime").text = time;
            UnityHelper.GetLabel(mView.transform, "lbDesc").text = desc;
        }
    }
}
