/*
 * Shows the award list from the view's FamilyBattleTeamAwardValue and lets a row ask to give a
 * package. CommitData builds one indexed row per member and shows the packages left. OnClickGive,
 * the list's event handler, checks the post and the packages locally, asks for confirmation, then
 * sends the member's user id. The package count shown only changes when new data is committed.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The tournament rewards (FamilyBattleTeamAwardValue): the members by cities taken and the family's packages
    /// left; the leader gives a package to a member (after a confirm, while packages are left).
    /// </summary>
    public class FamilyTianxiaAwardPopup
    {
        private global::FamilyTianxiaAwardPopup mView;
        private UIListContent mList;

        public FamilyTianxiaAwardPopup(global::FamilyTianxiaAwardPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTianxiaAwardItemRenderer", "Family");
            mList.eventHandler = OnClickGive;
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_tianxiaBtnAward");
            UnityHelper.GetLabel(mView.transform, "LblName").text = XmlModel.GetLanguage("family_tianxiaNickName");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            // Without data, the list and the package label keep their previous content.
            if (mView.mData == null) return;
            ListCollection list = new ListCollection();
            foreach (BattleTeamAwardListValue member in mView.mData.listVO ?? new BattleTeamAwardListValue[0])
            {
                // index is the member's 0-based position in listVO.
                list.Add(new BattleTeamAwardListData { value = member, index = list.Count });
            }
            mList.DataProvider = list;
            // The count is appended directly after the language text, with no format placeholder.
            UnityHelper.GetLabel(mView.transform, "LblPackage").text = XmlModel.GetLanguage("family_tianxiaPackageNum") + mView.mData.Award_num;
        }

        private void OnClickGive(string type, object data)
        {
            BattleTeamAwardListValue member = data as BattleTeamAwardListValue;
            // The post is checked first, so any post but 1 gets the post tip even with packages
            // left; otherwise zero or fewer packages get the no-package tip.
            string tip = GlobalModel.GetUser().family_place != 1 ? "family_tianxiaGivePost" : mView.mData.Award_num <= 0 ? "family_tianxiaNoPackage" : null;
            if (tip != null)
            {
                LabelAlert.Show(XmlModel.GetLanguage(tip));
                return;
            }
            Alert.Show(string.Format(XmlModel.GetLanguage("family_tianxiaGiveConfirm"), member.Nickname), XmlModel.GetLanguage("family_hint"), 3u, null, delegate (uint detail)
            {
                // The member is captured, and the request is sent only on YES.
                if (detail == Alert.YES) ModelManager.GetModel<FamilyModel>().RequestGiveTianxiaAward(member.userid);
            });
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyTianxiaAwardPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            if (global::FamilyTianxiaAwardPopup.mInstance == mView) global::FamilyTianxiaAwardPopup.mInstance = null;
        }
    }
}
