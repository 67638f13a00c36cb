/*
 * Builds the friend window inside the view and keeps it in step with FriendModel. Start adds the
 * tab, instantiates the FriendView prefab, wires buttons and model events, then requests friend
 * page 1 and the pending applications. The friend list reply rebuilds rows from model.allFriends.
 * The applications reply only refreshes the apply count. Accepting, refusing or deleting clears
 * the model's caches and requests again, so the updated lists arrive through the same observers.
 * Row buttons, and the head clicks attached here, all go through OnItemEvent with a type string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Friend window: the friend list (mail, delete, the friend's card), apply by name, and the
    /// applications popup (FriendViewPopup) whose button shows the number of pending applications.
    /// </summary>
    public class FriendController
    {
        private global::FriendController mView;
        private FriendModel mModel;
        private GameObject mContent;
        private UIListContent mList;
        private UIInput mInput;
        private UILabel mLbEmpty;
        private UILabel mLbApply;

        public FriendController(global::FriendController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FriendModel>();
            mView.AddView(XmlModel.GetLanguage("friend_title"), "menu_haoyou", null);
            InitView();
            InitEvent();
            // Page 1 is requested on open; later refreshes reuse model.curPage.
            mModel.RequestOpenView(1);
            mModel.RequestOpenFriendView();
        }

        private void InitView()
        {
            mContent = Object.Instantiate(AssetManager.LoadAtModule("FriendView", "Friend")) as GameObject;
            mContent.name = "FriendView";
            // The prefab is parented under the window and given unit scale and a fixed offset
            // inside it.
            mContent.transform.parent = mView.transform;
            mContent.transform.localScale = Vector3.one;
            mContent.transform.localPosition = new Vector3(100f, -40f);
            mList = UnityHelper.Get<UIListContent>(mContent, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("FriendItemRenderer", "Friend");
            mList.eventHandler = OnItemEvent;
            mInput = UnityHelper.Get<UIInput>(mContent, "Search/Input");
            mInput.defaultText = XmlModel.GetLanguage("friend_input");
            mLbEmpty = UnityHelper.GetLabel(mContent, "lbEmpty");
            UnityHelper.GetLabel(mContent, "Search/btnAdd/Label").text = XmlModel.GetLanguage("friend_add");
            mLbApply = UnityHelper.GetLabel(mContent, "btnApply/Label");
            // The count comes from model.applyFriends before any reply, so it may show a cached
            // number until Open_friend_view arrives.
            SetApplyLabel();
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(mContent, "Search/btnAdd").onClick, OnAdd);
            EventDelegate.Add(UnityHelper.GetButton(mContent, "btnApply").onClick, OnApply);
            mModel.AddObserver("Check_online_user_succ", OnFriendList);
            mModel.AddObserver("Open_friend_view", OnApplyList);
            mModel.AddObserver("Add_friends", OnApplyChanged);
            mModel.AddObserver("Refuse_friends", OnApplyChanged);
            mModel.AddObserver("Delete_friends", OnDeleted);
            mModel.AddObserver("Apply_friends", OnApplied);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Check_online_user_succ", OnFriendList);
            mModel.RemoveObserver("Open_friend_view", OnApplyList);
            mModel.RemoveObserver("Add_friends", OnApplyChanged);
            mModel.RemoveObserver("Refuse_friends", OnApplyChanged);
            mModel.RemoveObserver("Delete_friends", OnDeleted);
            mModel.RemoveObserver("Apply_friends", OnApplied);
        }

        private void SetApplyLabel()
        {
            // Example: three pending applications give the localized apply text followed by "
            // (3)".
            mLbApply.text = XmlModel.GetLanguage("friend_apply") + " (" + mModel.applyFriends.Count + ")";
        }

        private void OnFriendList(object data)
        {
            ListCollection list = new ListCollection();
            foreach (FriendValue friend in mModel.allFriends)
            {
                // Friend rows carry tag 0; FriendViewPopup uses tag 1 for application rows with
                // the same renderer.
                list.Add(new FriendData { mValue = friend, tag = 0 });
            }
            mList.DataProvider = list;
            // The head of a row opens that friend's card.
            foreach (UIFriendItemRenderer render in mList.GetComponentsInChildren<UIFriendItemRenderer>(true))
            {
                // Each closure must capture its own row, so the loop variable is copied to a local
                // first.
                UIFriendItemRenderer row = render;
                // onClick is assigned rather than added to, so rebuilding the list after every
                // reply replaces the head handler instead of stacking it.
                UIEventListener.Get(UnityHelper.GetObject(row, "hero")).onClick = delegate { OnItemEvent("Card", row.Data); };
            }
            mLbEmpty.text = list.Count == 0 ? XmlModel.GetLanguage("friend_none") : string.Empty;
        }

        private void OnApplyList(object data)
        {
            SetApplyLabel();
        }

        /// <summary>
        /// An accepted application makes a new friend: both lists are fetched again.
        /// </summary>
        private void OnApplyChanged(object data)
        {
            // Both caches are dropped so the two requests fetch fresh data; an accepted
            // application changes both the friend list and the application list.
            mModel.mApplyFriendCache = null;
            mModel.mFriendCache = null;
            mModel.RequestOpenFriendView();
            // The page being viewed is requested again rather than page 1.
            mModel.RequestOpenView(mModel.curPage);
        }

        private void OnDeleted(object data)
        {
            // Deleting a friend leaves the applications unchanged, so only the friend cache is
            // cleared and the page requested again.
            mModel.mFriendCache = null;
            mModel.RequestOpenView(mModel.curPage);
        }

        private void OnApplied(object data)
        {
            // The input is cleared only when the server confirms the application.
            mInput.value = string.Empty;
        }

        private void OnAdd()
        {
            AudioManager.PlayButtonSound();
            // The name is trimmed first, so " Bob " is checked and sent as "Bob".
            string name = mInput.value.Trim();
            if (name == string.Empty)
            {
                LabelAlert.Show(XmlModel.GetLanguage("friend_input"));
                return;
            }
            // Applying to yourself is refused without a request.
            if (name == GlobalModel.GetUser().nickname)
            {
                LabelAlert.Show(XmlModel.GetLanguage("friend_self"));
                return;
            }
            foreach (FriendValue friend in mModel.allFriends)
            {
                // The check uses exact string equality against the friends currently loaded, so it
                // covers only allFriends as held in the model.
                if (friend.nickname == name)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("friend_already"));
                    return;
                }
            }
            mModel.RequestApplyFriend(name);
        }

        private void OnApply()
        {
            AudioManager.PlayButtonSound();
            global::FriendViewPopup.Show(mView.transform, OnPopupEvent);
        }

        private void OnPopupEvent(object data)
        {
            SetApplyLabel();
        }

        private void OnItemEvent(string type, object data)
        {
            FriendData friend = data as FriendData;
            if (type == "Send_email")
            {
                ModelManager.GetModel<MailModel>().OpenView(true, friend.mValue.nickname);
            }
            else if (type == "Delete_te_friends")
            {
                // Only an answer of YES deletes the friend; the request uses the user_id, and the
                // nickname is used only for the question.
                Alert.Show(string.Format(XmlModel.GetLanguage("friend_deleteSure"), friend.mValue.nickname), string.Empty, Alert.YES | Alert.NO, null, delegate(uint detail)
                {
                    if (detail == Alert.YES)
                    {
                        mModel.RequestDeleteFriend(friend.mValue.user_id);
                    }
                });
            }
            else if (type == "Card")
            {
                FriendValue v = friend.mValue;
                // The card is built from the friend row's own fields, so no extra request is
                // needed to show it.
                ChatUserPopup.Show(new ChatDataValue { playerId = v.user_id, avatarId = v.avatarID, level = v.level, power = v.power, placeId = v.place_id, regionId = v.region_id, familyName = v.family_name, nickName = v.nickname });
            }
        }
    }
}
