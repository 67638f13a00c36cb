/*
 * Shows mail from players, mail type 1. Start finds the widgets, wires them and requests the list.
 * The rows are drawn only when "All_Friend_Email" arrives, read from mModel.AllFriendCache.
 * Selecting a mail highlights it, shows its text and asks the server to mark it read if needed,
 * and that reply updates the row and the global mail flag. Delete and delete-read only send
 * requests. On success the list is requested again while this tab is visible, and that redraw
 * clears the selection.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Mail tab for mail from players: the list, the selected mail, reply (to the write tab),
    /// delete, delete all read.
    /// </summary>
    public class MailFriendInfoController
    {
        /// <summary>
        /// Sent as the mail type in every request this tab makes.
        /// </summary>
        private const int TYPE = 1;
        private global::MailFriendInfoController mView;
        private MailModel mModel;
        private UIListContent mList;
        private GameObject mContent;
        private UILabel mLbEmpty;
        /// <summary>
        /// The highlighted row. It is null while the content panel is hidden. Reply and Delete live
        /// inside that panel.
        /// </summary>
        private EmailData mSelect;

        public MailFriendInfoController(global::MailFriendInfoController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<MailModel>();
            InitView();
            InitEvent();
            mModel.ResquetOpenView(TYPE);
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("MailHeadItemRenderer", "Mail");
            mList.eventHandler = OnSelectMail;
            mContent = UnityHelper.GetObject(mView, "Content");
            mLbEmpty = UnityHelper.GetLabel(mView, "lbEmpty");
            UnityHelper.GetLabel(mContent, "btnReply/Label").text = XmlModel.GetLanguage("mail_reply");
            UnityHelper.GetLabel(mContent, "btnDelete/Label").text = XmlModel.GetLanguage("mail_delete");
            UnityHelper.GetLabel(mView, "btnDeleteRead/Label").text = XmlModel.GetLanguage("mail_deleteRead");
            mContent.SetActive(false);
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(mContent, "btnReply").onClick, OnReply);
            EventDelegate.Add(UnityHelper.GetButton(mContent, "btnDelete").onClick, OnDelete);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnDeleteRead").onClick, OnDeleteRead);
            mModel.AddObserver("All_Friend_Email", OnMailList);
            mModel.AddObserver("TagHasRead", OnTagRead);
            mModel.AddObserver("DeleteEmail", OnDeleted);
            mModel.AddObserver("DeleteAllEmail", OnDeleted);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("All_Friend_Email", OnMailList);
            mModel.RemoveObserver("TagHasRead", OnTagRead);
            mModel.RemoveObserver("DeleteEmail", OnDeleted);
            mModel.RemoveObserver("DeleteAllEmail", OnDeleted);
        }

        private void OnMailList(object data)
        {
            ListCollection list = new ListCollection();
            foreach (EmailValue mail in mModel.AllFriendCache)
            {
                list.Add(new EmailData { emailValue = mail });
            }
            mList.DataProvider = list;
            // The empty-list message is shown only when there are no rows; otherwise the label is
            // cleared.
            mLbEmpty.text = list.Count == 0 ? XmlModel.GetLanguage("mail_none") : string.Empty;
            // Every refresh builds new row objects, so the old selection cannot be kept and the
            // panel is hidden.
            mSelect = null;
            mContent.SetActive(false);
        }

        private void OnSelectMail(string type, object data)
        {
            AudioManager.PlayButtonSound();
            // The previous row is unhighlighted before the new one is highlighted, so only one row
            // shows as selected.
            if (mSelect != null)
            {
                mSelect.isSelect = false;
                mList.DataProvider.UpdateItem(mSelect);
            }
            mSelect = data as EmailData;
            mSelect.isSelect = true;
            mList.DataProvider.UpdateItem(mSelect);
            EmailValue mail = mSelect.emailValue;
            // Here unread == 0 marks a mail not yet read and 1 a read one; OnTagRead sets 1.
            if (mail.unread == 0)
            {
                mModel.ResquetTagRead(TYPE, mail.id);
            }
            mContent.SetActive(true);
            UnityHelper.GetLabel(mContent, "lbTitle").text = mail.title;
            UnityHelper.GetLabel(mContent, "lbFrom").text = XmlModel.GetLanguage("mail_from") + mail.from_user;
            UnityHelper.GetLabel(mContent, "lbContent").text = mail.content;
        }

        private void OnTagRead(object data)
        {
            // The reply carries the mail id. The row is updated only if that mail is still
            // selected, but the global mail flag is rechecked in every case.
            if (mSelect != null && mSelect.emailValue.id == (int)data)
            {
                mSelect.emailValue.unread = 1;
                mList.DataProvider.UpdateItem(mSelect);
            }
            ModelManager.GetModel<GlobalModel>().CheckMailFlag();
        }

        /// <summary>
        /// Opens the write tab addressed to the sender.
        /// </summary>
        private void OnReply()
        {
            AudioManager.PlayButtonSound();
            // strName lets a write tab that starts later prefill the addressee. The "Write_to"
            // notice updates a write tab that is already open.
            mModel.strName = mSelect.emailValue.from_user;
            mModel.NotifyAnObserver("Write_to", mModel.strName);
            // Switches tabs through the parent's MailController, so this view must sit directly
            // under it.
            mView.transform.parent.GetComponent<global::MailController>().selectIndex = 3;
        }

        private void OnDelete()
        {
            AudioManager.PlayButtonSound();
            mModel.ResquetDelete(mSelect.emailValue.id, TYPE);
        }

        private void OnDeleteRead()
        {
            AudioManager.PlayButtonSound();
            foreach (EmailValue mail in mModel.AllFriendCache)
            {
                // One read mail is enough to send a single delete-read request. Without any, only
                // a notice is shown.
                if (mail.unread == 1)
                {
                    mModel.ResquetDeleteHasRead(TYPE);
                    return;
                }
            }
            LabelAlert.Show(XmlModel.GetLanguage("mail_noRead"));
        }

        private void OnDeleted(object data)
        {
            // Other mail tabs receive the same delete events, so only the visible tab reloads its
            // list.
            if (mView.gameObject.activeInHierarchy)
            {
                mModel.ResquetOpenView(TYPE);
            }
        }
    }
}
