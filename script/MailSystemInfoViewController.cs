/*
 * Serves both system mail and battle reports. The GameObject name sets mType to 0 or 2, and mType
 * picks the list event, the cache and the type sent in every request. Start requests the list.
 * OnMailList rebuilds the rows and keeps the selected mail by id. ShowMail fills the panel from
 * the mail or its XmlLetter template, adds the battle link and lists attachments. Claim, delete
 * and delete-read send requests, and their replies update flags locally or reload the list while
 * the view is visible.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Mail tab for system mail (tab 0) and battle reports (tab 1, the same view): the list of mail,
    /// the selected mail's text and attachments, claim, delete, delete all read. A battle report's
    /// link is played by ClickLookBattleController on the content label.
    /// </summary>
    public class MailSystemInfoViewController
    {
        private global::MailSystemInfoViewController mView;
        private MailModel mModel;
        /// <summary>
        /// 0 for system mail, 2 for battle reports; the same value goes to the server as the mail
        /// type.
        /// </summary>
        private int mType;
        private UIListContent mList;
        private GameObject mContent;
        private UILabel mLbTitle;
        private UILabel mLbFrom;
        private UILabel mLbContent;
        private UILabel mLbEmpty;
        private UIListContent mRewards;
        private UIButton mBtnGet;
        private EmailData mSelect;

        public MailSystemInfoViewController(global::MailSystemInfoViewController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<MailModel>();
            // Window names the battle tab's copy of this view "TabView1".
            mType = mView.name == "TabView1" ? 2 : 0;
            InitView();
            InitEvent();
            mModel.ResquetOpenView(mType);
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("MailHeadItemRenderer", "Mail");
            mList.eventHandler = OnSelectMail;
            mContent = UnityHelper.GetObject(mView, "Content");
            mLbTitle = UnityHelper.GetLabel(mContent, "lbTitle");
            mLbFrom = UnityHelper.GetLabel(mContent, "lbFrom");
            mLbContent = UnityHelper.GetLabel(mContent, "lbContent");
            mLbEmpty = UnityHelper.GetLabel(mView, "lbEmpty");
            mRewards = UnityHelper.Get<UIListContent>(mContent, "Reward/ListContent");
            mRewards.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
            mBtnGet = UnityHelper.GetButton(mContent, "btnGet");
            UnityHelper.GetLabel(mBtnGet, "Label").text = XmlModel.GetLanguage("mail_get");
            UnityHelper.GetLabel(mContent, "btnDelete/Label").text = XmlModel.GetLanguage("mail_delete");
            UnityHelper.GetLabel(mView, "btnDeleteRead/Label").text = XmlModel.GetLanguage("mail_deleteRead");
            mContent.SetActive(false);
        }

        private void InitEvent()
        {
            EventDelegate.Add(mBtnGet.onClick, OnGet);
            EventDelegate.Add(UnityHelper.GetButton(mContent, "btnDelete").onClick, OnDelete);
            EventDelegate.Add(UnityHelper.GetButton(mView, "btnDeleteRead").onClick, OnDeleteRead);
            mModel.AddObserver(ListEvent, OnMailList);
            mModel.AddObserver("TagHasRead", OnTagRead);
            mModel.AddObserver("GetFuJian", OnGetFile);
            mModel.AddObserver("DeleteEmail", OnDeleted);
            mModel.AddObserver("DeleteAllEmail", OnDeleted);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(ListEvent, OnMailList);
            mModel.RemoveObserver("TagHasRead", OnTagRead);
            mModel.RemoveObserver("GetFuJian", OnGetFile);
            mModel.RemoveObserver("DeleteEmail", OnDeleted);
            mModel.RemoveObserver("DeleteAllEmail", OnDeleted);
        }

        /// <summary>
        /// ListEvent and Mails both follow mType, so the two instances listen to and read different
        /// caches.
        /// </summary>
        private string ListEvent
        {
            get { return mType == 2 ? "All_Battle_Email" : "All_System_Email"; }
        }

        private List<EmailValue> Mails
        {
            get { return mType == 2 ? mModel.AllZhanCache : mModel.AllSystemCache; }
        }

        /// <summary>
        /// Shared replies such as "GetFuJian" and the delete events reach every mail tab. This
        /// check lets only the one on screen react.
        /// </summary>
        private bool IsShown
        {
            get { return mView.gameObject.activeInHierarchy; }
        }

        private void OnMailList(object data)
        {
            ListCollection list = new ListCollection();
            EmailData select = null;
            foreach (EmailValue mail in Mails)
            {
                EmailData item = new EmailData { emailValue = mail };
                // The selection survives a refresh by id: the new row for the same mail is marked
                // selected. If the mail is gone, select stays null and ShowMail hides the panel.
                if (mSelect != null && mSelect.emailValue.id == mail.id)
                {
                    item.isSelect = true;
                    select = item;
                }
                list.Add(item);
            }
            mList.DataProvider = list;
            mLbEmpty.text = list.Count == 0 ? XmlModel.GetLanguage("mail_none") : string.Empty;
            mSelect = select;
            ShowMail();
        }

        private void OnSelectMail(string type, object data)
        {
            // Only "ClickIconHead" events select a mail; other row events are ignored.
            if (type != "ClickIconHead")
            {
                return;
            }
            AudioManager.PlayButtonSound();
            if (mSelect != null)
            {
                mSelect.isSelect = false;
                mList.DataProvider.UpdateItem(mSelect);
            }
            mSelect = data as EmailData;
            mSelect.isSelect = true;
            mList.DataProvider.UpdateItem(mSelect);
            // unread == 0 means not yet read, so a read request is sent only the first time a mail
            // is opened.
            if (mSelect.emailValue.unread == 0)
            {
                mModel.ResquetTagRead(mType, mSelect.emailValue.id);
            }
            ShowMail();
        }

        private void ShowMail()
        {
            // The panel is visible only while a mail is selected.
            mContent.SetActive(mSelect != null);
            if (mSelect == null)
            {
                return;
            }
            EmailValue mail = mSelect.emailValue;
            XmlLetter letter = XmlModel.Get<XmlLetter>(mail.tid);
            // The mail's own title is used unless it is empty and an XmlLetter row for tid exists.
            // An empty title with a letter shows letter.title, and an empty title without one
            // stays empty. The content below follows the same rule.
            mLbTitle.text = !string.IsNullOrEmpty(mail.title) || letter == null ? mail.title : letter.title;
            mLbFrom.text = XmlModel.GetLanguage("mail_from") + (string.IsNullOrEmpty(mail.from_user) ? XmlModel.GetLanguage("mail_sys") : mail.from_user);
            string text = !string.IsNullOrEmpty(mail.content) || letter == null ? mail.content : letter.content;
            mModel.curValue = mSelect;
            // The shown mail and its fight key are kept on the model. A mail without a key sets
            // battleKey to empty, so the previous mail's key does not linger.
            mModel.battleKey = string.IsNullOrEmpty(mail.fight_key) ? string.Empty : mail.fight_key;
            if (mModel.battleKey != string.Empty)
            {
                // The link makes ClickLookBattleController play the report.
                text += "\n[url=" + mail.fight_key + "][u]" + XmlModel.GetLanguage("mail_look") + "[/u][/url]";
            }
            mLbContent.text = text;
            ListCollection rewards = new ListCollection();
            // Attachments are listed only when have_file is 1 and the list is present; otherwise
            // the reward list is emptied.
            if (mail.have_file == 1 && mail.file_content != null)
            {
                foreach (CommonRewardValue reward in mail.file_content)
                {
                    rewards.Add(reward);
                }
            }
            mRewards.DataProvider = rewards;
            // The claim button appears only for attachments that have not been claimed, where
            // have_file is 1 and get_file is 0.
            mBtnGet.gameObject.SetActive(mail.have_file == 1 && mail.get_file == 0);
        }

        private void OnTagRead(object data)
        {
            // Every cached mail with that id is marked read, even if it is not the selected one.
            foreach (EmailValue mail in Mails)
            {
                if (mail.id == (int)data)
                {
                    mail.unread = 1;
                }
            }
            if (mSelect != null && mSelect.emailValue.id == (int)data)
            {
                mList.DataProvider.UpdateItem(mSelect);
            }
            ModelManager.GetModel<GlobalModel>().CheckMailFlag();
        }

        private void OnGet()
        {
            AudioManager.PlayButtonSound();
            mModel.ResquetHasReward(mSelect.emailValue.id, mType);
        }

        private void OnGetFile(object data)
        {
            // The reply is applied to the selected mail. Setting get_file to 1 locally makes
            // ShowMail hide the claim button without a reload.
            if (!IsShown || mSelect == null)
            {
                return;
            }
            mSelect.emailValue.get_file = 1;
            LabelAlert.Show(XmlModel.GetLanguage("mail_getSuccess"));
            ShowMail();
        }

        private void OnDelete()
        {
            AudioManager.PlayButtonSound();
            EmailValue mail = mSelect.emailValue;
            // A mail with an unclaimed attachment cannot be deleted until it is claimed.
            if (mail.have_file == 1 && mail.get_file == 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("mail_getFirst"));
                return;
            }
            mModel.ResquetDelete(mail.id, mType);
        }

        private void OnDeleteRead()
        {
            AudioManager.PlayButtonSound();
            foreach (EmailValue mail in Mails)
            {
                if (mail.unread == 1)
                {
                    mModel.ResquetDeleteHasRead(mType);
                    return;
                }
            }
            LabelAlert.Show(XmlModel.GetLanguage("mail_noRead"));
        }

        private void OnDeleted(object data)
        {
            if (!IsShown)
            {
                return;
            }
            // The selection is dropped before reloading, so the deleted mail is not looked for
            // among the new rows.
            mSelect = null;
            mModel.ResquetOpenView(mType);
        }
    }
}
