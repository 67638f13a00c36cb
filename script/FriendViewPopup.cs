/*
 * Lists pending friend applications and answers them through FriendModel. Start requests the
 * applications. Each Open_friend_view reply rebuilds the rows from model.applyFriends, sets the
 * empty text and passes the count to the view's eventHandler. FriendController passes a handler
 * that refreshes its apply count. The popup does not redraw itself after a request. The model's
 * replies refresh it, and in FriendController that happens through OnApplyChanged.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Pending friend applications: agree or refuse one, or all at once. The opener's handler hears
    /// of every change so it can refresh its count.
    /// </summary>
    public class FriendViewPopup
    {
        private global::FriendViewPopup mView;
        private FriendModel mModel;
        private UIListContent mList;
        private UILabel mLbEmpty;

        public FriendViewPopup(global::FriendViewPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FriendModel>();
            InitView();
            InitEvent();
            mModel.RequestOpenFriendView();
        }

        private void InitView()
        {
            UnityHelper.GetLabel(mView, "Title").text = XmlModel.GetLanguage("friend_apply");
            mList = UnityHelper.Get<UIListContent>(mView, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("FriendItemRenderer", "Friend");
            mList.eventHandler = OnItemEvent;
            mLbEmpty = UnityHelper.GetLabel(mView, "lbEmpty");
            UnityHelper.GetLabel(mView, "btnAgreeAll/Label").text = XmlModel.GetLanguage("friend_agreeAll");
            UnityHelper.GetLabel(mView, "btnRefuseAll/Label").text = XmlModel.GetLanguage("friend_refuseAll");
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnAgreeAll").onClick, OnAgreeAll);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnRefuseAll").onClick, OnRefuseAll);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnClose").onClick, OnClose);
            mModel.AddObserver("Open_friend_view", OnApplyList);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Open_friend_view", OnApplyList);
        }

        private void OnApplyList(object data)
        {
            ListCollection list = new ListCollection();
            foreach (FriendValue friend in mModel.applyFriends)
            {
                // Rows carry tag 1, where the friend list uses 0 with the same renderer.
                list.Add(new FriendData { mValue = friend, tag = 1 });
            }
            mList.DataProvider = list;
            mLbEmpty.text = list.Count == 0 ? XmlModel.GetLanguage("friend_noApply") : string.Empty;
            if (mView.eventHandler != null)
            {
                // The handler is optional; when set, it receives the count as a boxed int, even
                // when the count is 0.
                mView.eventHandler(list.Count);
            }
        }

        private void OnItemEvent(string type, object data)
        {
            FriendData friend = data as FriendData;
            // The renderer's Send_email and Delete_te_friends events act as agree and refuse for a
            // single applicant here.
            if (type == "Send_email")
            {
                // A first argument of 0 with a user id answers one applicant; OnAgreeAll passes 1
                // and 0 to answer all of them.
                mModel.RequestAddFriend(0, friend.mValue.user_id);
            }
            else if (type == "Delete_te_friends")
            {
                mModel.RequestRefuseFriend(0, friend.mValue.user_id);
            }
        }

        private void OnAgreeAll()
        {
            AudioManager.PlayButtonSound();
            if (NoApply())
            {
                return;
            }
            mModel.RequestAddFriend(1, 0);
        }

        private void OnRefuseAll()
        {
            AudioManager.PlayButtonSound();
            if (NoApply())
            {
                return;
            }
            mModel.RequestRefuseFriend(1, 0);
        }

        private bool NoApply()
        {
            // The check uses the applications currently held by the model, so no request is sent
            // when the list is empty.
            if (mModel.applyFriends.Count == 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("friend_noApply"));
                return true;
            }
            return false;
        }

        private void OnClose()
        {
            AudioManager.PlayCloseSound();
            PopupManager.RemovePopup(mView.gameObject);
        }
    }
}
