/*
 * Handles the compose tab. Start reads MailModel and FriendModel, prefills the addressee from
 * strName and requests the friend list if none is cached. Send checks the fields and sends the
 * trimmed addressee. On "Send_new_mail" it clears the title and text but keeps the addressee.
 * "Write_to" replaces the addressee while the tab is open. History is fetched with
 * ResquetReviewView and shown when "ReviewEmail" arrives. OnDestroy unsubscribes and clears
 * strName, so the next opening starts blank.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Mail tab for writing: addressee (typed or picked from the friend list), title and text; the
    /// sent mail (MailReviewPopup); mail to the whole family (FamilyMailPopup).
    /// </summary>
    public class MailWriteController
    {
        private global::MailWriteController mView;
        private MailModel mModel;
        private FriendModel mFriendModel;
        private UIInput mInputTo;
        private UIInput mInputTitle;
        private UIInput mInputContent;

        public MailWriteController(global::MailWriteController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<MailModel>();
            mFriendModel = ModelManager.GetModel<FriendModel>();
            InitView();
            InitEvent();
            // The friend cache is requested only when it is null. OnFriendList reads allFriends
            // without waiting for that reply.
            if (mFriendModel.mFriendCache == null)
            {
                mFriendModel.RequestOpenView(1);
            }
        }

        private void InitView()
        {
            mInputTo = UnityHelper.Get<UIInput>(mView, "To/Input");
            mInputTo.defaultText = XmlModel.GetLanguage("mail_to");
            // strName may be set by the player-mail tab's reply; null becomes an empty field.
            mInputTo.value = mModel.strName ?? string.Empty;
            mInputTitle = UnityHelper.Get<UIInput>(mView, "Title/Input");
            mInputTitle.defaultText = XmlModel.GetLanguage("mail_title");
            mInputContent = UnityHelper.Get<UIInput>(mView, "Content/Input");
            mInputContent.defaultText = XmlModel.GetLanguage("mail_content");
            UnityHelper.GetLabel(mView, "btnSend/Label").text = XmlModel.GetLanguage("mail_send");
            UnityHelper.GetLabel(mView, "btnFriend/Label").text = XmlModel.GetLanguage("mail_list");
            UnityHelper.GetLabel(mView, "btnReview/Label").text = XmlModel.GetLanguage("mail_lishi");
            UnityHelper.GetLabel(mView, "btnFamily/Label").text = XmlModel.GetLanguage("family_mailTopTitle");
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnSend").onClick, OnSend);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnFriend").onClick, OnFriendList);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnReview").onClick, OnReview);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnFamily").onClick, OnFamily);
            mModel.AddObserver("Send_new_mail", OnSent);
            mModel.AddObserver("ReviewEmail", OnReviewList);
            mModel.AddObserver("Write_to", OnWriteTo);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Send_new_mail", OnSent);
            mModel.RemoveObserver("ReviewEmail", OnReviewList);
            mModel.RemoveObserver("Write_to", OnWriteTo);
            mModel.strName = string.Empty;
        }

        private void OnWriteTo(object data)
        {
            mInputTo.value = data as string;
        }

        private void OnSend()
        {
            AudioManager.PlayButtonSound();
            // An addressee of only spaces is refused. Title and text are compared untrimmed, so a
            // single space passes.
            if (mInputTo.value.Trim() == string.Empty)
            {
                LabelAlert.Show(XmlModel.GetLanguage("mail_noName"));
                return;
            }
            if (mInputTitle.value == string.Empty || mInputContent.value == string.Empty)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_none_tips"));
                return;
            }
            // The trimmed addressee may hold several comma-separated names added through the
            // friend picker.
            mModel.ResquetWrite(mInputTo.value.Trim(), mInputTitle.value, mInputContent.value);
        }

        private void OnSent(object data)
        {
            LabelAlert.Show(XmlModel.GetLanguage("mail_sendSuccess"));
            mInputTitle.value = string.Empty;
            // The addressee is kept, so another mail to the same person needs only a new title and
            // text.
            mInputContent.value = string.Empty;
        }

        private void OnFriendList()
        {
            AudioManager.PlayButtonSound();
            List<string> names = new List<string>();
            foreach (FriendValue friend in mFriendModel.allFriends)
            {
                names.Add(friend.nickname);
            }
            // The popup gets the friends' nicknames and calls OnChooseFriend with the one picked.
            MailFriendListPopup.Show(names, OnChooseFriend);
        }

        /// <summary>
        /// Picked names are added to the addressees, comma separated.
        /// </summary>
        private void OnChooseFriend(object data)
        {
            string name = data as string;
            // Duplicates are checked against the comma-split trimmed field. "A,B" plus "C" gives
            // "A,B,C", and "A,B" plus "B" stays unchanged.
            string to = mInputTo.value.Trim();
            if (to == string.Empty)
            {
                mInputTo.value = name;
            }
            else if (System.Array.IndexOf(to.Split(','), name) < 0)
            {
                mInputTo.value = to + "," + name;
            }
        }

        private void OnReview()
        {
            AudioManager.PlayButtonSound();
            mModel.ResquetReviewView();
        }

        private void OnReviewList(object data)
        {
            // The reply is read as an EmailValue array, and the popup is parented under this view.
            MailReviewPopup.Show(data as EmailValue[], mView.transform);
        }

        private void OnFamily()
        {
            AudioManager.PlayButtonSound();
            // A family_id of 0 or less means no family, so only a notice is shown.
            if (GlobalModel.GetUser().family_id <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("com_jiarulianmeng"));
                return;
            }
            FamilyMailPopup.Show();
        }
    }
}
