/*
 * Shows the player's own family, its member list and the buttons the player's post allows, and
 * turns member actions into model requests. Start asks the model for all members. The
 * "getSelfFamily" notification then fills the info labels and a sorted member list, copies the
 * player's post from that list and refreshes the buttons. Applications, store and history are
 * fetched by request and shown when their notifications arrive. Hand-over, kick, leave and impeach
 * go through Confirm, which closes the member popup and sends the request only on Yes. OnDestroy
 * removes the four observers and hides the member popup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Family tab 1 "my family": badge, name, level, leader, members, declaration and notice; the
    /// member list (a member's popup: posts, leader hand-over, kick, leave, impeach, friend, mail);
    /// buttons by post (1 leader, 2 elder, 3 member): notice (1-2), applications (1-2), settings,
    /// badge and mail to all (1), store and history (everyone).
    /// </summary>
    public class FamilySelfController
    {
        /// <summary>
        /// Promotion is refused here once this many members already hold post 2.
        /// </summary>
        public const int ELDER_MAX = 2;
        private global::FamilySelfController mView;
        private FamilyModel mModel;
        private UIListContent mList;
        private UIFamilyEM mBadge;

        public FamilySelfController(global::FamilySelfController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            InitView();
            InitEvent();
            // The labels and the member list stay unfilled until the "getSelfFamily" answer
            // arrives.
            mModel.RequestGetAllMember();
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyMemberItemRenderer", "Family");
            mList.eventHandler = OnMemberEvent;
            mBadge = UnityHelper.Get<UIFamilyEM>(mView.transform, "Info/Badge");
            foreach (string name in new[] { "Notice", "Set", "Apply", "Mail", "Icon", "Store", "History" })
            {
                UnityHelper.GetLabel(mView.transform, "Btn" + name + "/Label").text = XmlModel.GetLanguage("family_btn" + name);
            }
            // Called before any family data arrives, so the buttons follow the user's stored post
            // at once; OnSelfFamily calls it again after the post may have changed.
            RefreshButtons();
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnNotice").onClick, OnClickNotice);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnSet").onClick, OnClickSet);
            // Applications are not opened directly: the answer to this request reaches OnAllApply,
            // which opens the list popup.
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnApply").onClick, delegate { mModel.RequestGetAllApply(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnMail").onClick, delegate { FamilyMailPopup.Show(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnIcon").onClick, OnClickIcon);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnStore").onClick, delegate { mModel.RequestGetFamilyStore(); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnHistory").onClick, delegate { mModel.RequestGetFamilyHistory(); });
            mModel.AddObserver("getSelfFamily", OnSelfFamily);
            mModel.AddObserver("getAllApply", OnAllApply);
            mModel.AddObserver("getAllStore", OnAllStore);
            mModel.AddObserver("getAllHistory", OnAllHistory);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("getSelfFamily", OnSelfFamily);
            mModel.RemoveObserver("getAllApply", OnAllApply);
            mModel.RemoveObserver("getAllStore", OnAllStore);
            mModel.RemoveObserver("getAllHistory", OnAllHistory);
            FamilyMemberPopup.Hide();
        }

        private void RefreshButtons()
        {
            int place = GlobalModel.GetUser().family_place;
            // Any place other than 1 or 2 hides all five of these buttons, leaving only store and
            // history.
            UnityHelper.GetObject(mView.transform, "BtnNotice").SetActive(place == 1 || place == 2);
            UnityHelper.GetObject(mView.transform, "BtnApply").SetActive(place == 1 || place == 2);
            UnityHelper.GetObject(mView.transform, "BtnSet").SetActive(place == 1);
            UnityHelper.GetObject(mView.transform, "BtnIcon").SetActive(place == 1);
            UnityHelper.GetObject(mView.transform, "BtnMail").SetActive(place == 1);
        }

        private void OnSelfFamily(object data)
        {
            FamilyListValue value = data as FamilyListValue;
            FamilyInnerInfoValue vo = value.familyVO;
            UserValue user = GlobalModel.GetUser();
            mBadge.SetData(vo.Huid, vo.Name);
            UnityHelper.GetLabel(mView.transform, "Info/LblName").text = vo.Name;
            UnityHelper.GetLabel(mView.transform, "Info/LblLevel").text = "Lv." + vo.Level;
            UnityHelper.GetLabel(mView.transform, "Info/LblLeader").text = string.Format(XmlModel.GetLanguage("family_leader"), vo.Owner_name);
            UnityHelper.GetLabel(mView.transform, "Info/LblMember").text = string.Format(XmlModel.GetLanguage("family_memberNum"), vo.Cur_player, vo.Max_player);
            UnityHelper.GetLabel(mView.transform, "Info/LblDesc").text = vo.Desc;
            UnityHelper.GetLabel(mView.transform, "Info/LblNotice").text = string.Format(XmlModel.GetLanguage("family_notice"), vo.Inner_desc);

            List<FamilyMemberInfoData> members = new List<FamilyMemberInfoData>();
            // A null member array is treated as empty.
            foreach (FamilyMemberInfoValue member in value.listMember ?? new FamilyMemberInfoValue[0])
            {
                members.Add(new FamilyMemberInfoData { value = member });
                // A post changed here (hand-over) is the player's post from now on.
                if (member.User_id == user.id)
                {
                    user.family_place = member.Family_place;
                }
            }
            // Sorting comes before the indexes are given, so index is the zero-based position
            // after sorting.
            members.Sort(global::FamilySelfController.FamilyMemberInfoDataComparer.Instance);
            ListCollection list = new ListCollection();
            for (int i = 0; i < members.Count; i++)
            {
                members[i].index = i;
                list.Add(members[i]);
            }
            mList.DataProvider = list;
            RefreshButtons();
        }

        private void OnMemberEvent(string type, object data)
        {
            FamilyMemberInfoValue member = data as FamilyMemberInfoValue;
            switch (type)
            {
                case "clickMember":
                    // The member popup reports back to this same handler, so its choices arrive as
                    // the other cases below.
                    FamilyMemberPopup.Show(member, OnMemberEvent);
                    break;
                case "clickOut":
                // Both the list's own leave event and the popup's leave choice end in OnOut.
                case "outFamily":
                    OnOut();
                    break;
                case "changeLeader":
                    Confirm(string.Format(XmlModel.GetLanguage("family_changeLeaderTips"), member.Nickname), delegate { mModel.RequestChangeLeader(member.User_id); });
                    break;
                case "kickMember":
                    Confirm(string.Format(XmlModel.GetLanguage("family_kickTips"), member.Nickname), delegate { mModel.RequestKickMember(member.User_id); });
                    break;
                case "downMember":
                    FamilyMemberPopup.Hide();
                    // Demotion is sent at once, with no confirmation and no count check, unlike
                    // promotion below.
                    mModel.RequestChangePost(0, member.User_id);
                    break;
                case "upElder":
                    int elders = 0;
                    // Elders are counted from the model's stored member list, so the check is only
                    // as fresh as the last "getSelfFamily" answer. With two elders already
                    // present, a third promotion is refused.
                    foreach (FamilyMemberInfoValue one in mModel.selfFamilyValue.listMember)
                    {
                        if (one.Family_place == 2) elders++;
                    }
                    if (elders >= ELDER_MAX)
                    {
                        LabelAlert.Show(string.Format(XmlModel.GetLanguage("family_elderFull"), ELDER_MAX));
                        return;
                    }
                    // The popup is hidden only when the request goes out; on a refusal it stays
                    // open.
                    FamilyMemberPopup.Hide();
                    mModel.RequestChangePost(1, member.User_id);
                    break;
                case "tanHe":
                    Confirm(XmlModel.GetLanguage("family_tanHeTips"), delegate { mModel.RequestTanLeader(); });
                    break;
            }
        }

        /// <summary>A leader leaves only as the last member (the family is dissolved); others hand over first.</summary>
        private void OnOut()
        {
            // A leader in a family of 3 gets the hand-over warning and returns. A leader alone
            // (Cur_player 1) goes on to the dissolve confirmation instead.
            if (GlobalModel.GetUser().family_place == 1 && mModel.selfFamilyValue.familyVO.Cur_player > 1)
            {
                Alert.Show(XmlModel.GetLanguage("family_leaderOutTips"), string.Empty);
                return;
            }
            Confirm(XmlModel.GetLanguage(GlobalModel.GetUser().family_place == 1 ? "family_dissolveTips" : "family_outTips"), delegate { mModel.RequestGetOutFamily(); });
        }

        private void Confirm(string text, VoidEventHandler onYes)
        {
            FamilyMemberPopup.Hide();
            // Only the Yes detail runs the action; No, or any other answer, does nothing.
            Alert.Show(text, string.Empty, Alert.YES | Alert.NO, null, delegate (uint detail)
            {
                if (detail == Alert.YES) onYes();
            });
        }

        private void OnClickNotice()
        {
            AudioManager.PlayButtonSound();
            // FamilyCreatePopup is reused here as a text prompt, and its result becomes the new
            // notice through ToString.
            FamilyCreatePopup.Show(XmlModel.GetLanguage("family_changeDescTips"), delegate (object text) { mModel.RequestUpdateInnerDesc(text.ToString()); });
        }

        private void OnClickSet()
        {
            AudioManager.PlayButtonSound();
            FamilyInnerInfoValue vo = mModel.selfFamilyValue.familyVO;
            // The current settings are copied into the form so the callback can compare the result
            // with vo.
            FamilySetWinData data = new FamilySetWinData { is_check = vo.Is_check, level = vo.Check_lv, desc = vo.Desc };
            FamilySetPopup.Show(data, delegate (string type, object result)
            {
                FamilySetWinData set = result as FamilySetWinData;
                // Each change goes out as its own request, and only if it differs: changing just
                // the description sends RequestUpdateDesc alone.
                if (set.is_check != vo.Is_check || set.level != vo.Check_lv)
                {
                    mModel.RequestFamilySet(set.is_check, set.level);
                }
                if (set.desc != vo.Desc)
                {
                    mModel.RequestUpdateDesc(set.desc);
                }
            });
        }

        private void OnClickIcon()
        {
            AudioManager.PlayButtonSound();
            FamilyInnerInfoValue vo = mModel.selfFamilyValue.familyVO;
            // The badge popup gets the current badge id and the family level.
            global::FamilyChangeIconPopup.Show(vo.Huid, vo.Level);
        }

        private void OnAllApply(object data)
        {
            global::FamilyApplyListPopup.Show(data as FamilyApplyListValue);
        }

        /// <summary>The store's list came (opened, or after a purchase: then the buy popup closes).</summary>
        private void OnAllStore(object data)
        {
            // An open buy popup means this list answers a purchase, so that popup is closed with a
            // success message before the store is shown again.
            if (global::FamilyStoreBuyPopup.mInstance != null)
            {
                global::FamilyStoreBuyPopup.Hide();
                LabelAlert.Show(XmlModel.GetLanguage("family_storeBuySucceed"));
            }
            global::FamilyStorePopup.Show(data as FamilyStoreValue);
        }

        private void OnAllHistory(object data)
        {
            // The history data is passed to the popup as it came from the notification.
            FamilyHistoryPopup.Show(data as FamilyHistoryValue);
        }
    }
}
