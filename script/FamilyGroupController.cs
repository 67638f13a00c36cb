/*
 * Lists families page by page, searches them by name, and lets the player apply to join, cancel an
 * application or create a family. Start resets the model's page and total to 1 and 0 and asks for
 * the first page. Each "getFamilyList" notification appends a page, "findFamilySucceed" replaces
 * the list with the search hits, and "changeSelectedFamilyState" refreshes the row held in
 * nowFamilyValue. Item events and the create button become model requests after local checks on
 * level, input, the leave to create and gold. The observers added in InitEvent are removed in
 * OnDestroy.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Family tab 0 "families": the list of families ten a page (a "more" row loads the next page),
    /// search by name, apply to join or cancel, and create a family (gold cost, FamilyCreatePopup).
    /// </summary>
    public class FamilyGroupController
    {
        /// <summary>
        /// Gold needed to create a family; it is compared with the user's gold before the name
        /// popup opens.
        /// </summary>
        public const int CREATE_COST = 100;
        private global::FamilyGroupController mView;
        private FamilyModel mModel;
        private UIListContent mList;
        private UIInput mInput;
        private GameObject mBtnCreate;

        public FamilyGroupController(global::FamilyGroupController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            InitView();
            InitEvent();
            // The page counter lives in the model and is reset here; a later "more" click requests
            // mModel.page as it then stands.
            mModel.page = 1;
            mModel.familyMaxNum = 0;
            mModel.RequestGetAllFamily(mModel.page);
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.DataProvider = new ListCollection();
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyItemRenderer", "Family");
            mList.eventHandler = OnItemEvent;
            mInput = UnityHelper.Get<UIInput>(mView.transform, "Search/Input");
            mInput.defaultText = XmlModel.GetLanguage("family_findTips");
            mBtnCreate = UnityHelper.GetObject(mView.transform, "BtnCreate");
            // The create button shows only for a player whose family_id is 0, that is, one in no
            // family.
            mBtnCreate.SetActive(GlobalModel.GetUser().family_id == 0);
            UnityHelper.GetLabel(mView.transform, "Search/BtnFind/Label").text = XmlModel.GetLanguage("family_find");
            UnityHelper.GetLabel(mView.transform, "BtnCreate/Label").text = XmlModel.GetLanguage("family_create");
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Search/BtnFind").onClick, OnClickFind);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnCreate").onClick, OnClickCreate);
            mModel.AddObserver("getFamilyList", OnFamilyList);
            mModel.AddObserver("findFamilySucceed", OnFindFamily);
            mModel.AddObserver("changeSelectedFamilyState", OnChangeState);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("getFamilyList", OnFamilyList);
            mModel.RemoveObserver("findFamilySucceed", OnFindFamily);
            mModel.RemoveObserver("changeSelectedFamilyState", OnChangeState);
        }

        /// <summary>A page arrived: its families are added after the ones shown, then a "more" row while the total is not reached.</summary>
        private void OnFamilyList(object data)
        {
            ListCollection list = mList.DataProvider;
            // The trailing "more" row is removed before adding, so it always stays last. With 10
            // families plus "more" shown, the next 10 get indexes 11 to 20.
            if (list.Count > 0 && (list[list.Count - 1] as AllPerFamilyData).isMore)
            {
                list.Remove(list[list.Count - 1]);
            }
            foreach (AllPerFamilyValue value in (AllPerFamilyValue[])data)
            {
                // index is one-based: it is the count before the add plus one, so the first family
                // gets 1.
                list.Add(new AllPerFamilyData { familyValue = value, index = list.Count + 1 });
            }
            // With a total of 25 and 20 families now shown, a "more" row follows; once all 25 are
            // shown, none does.
            if (list.Count < mModel.familyMaxNum)
            {
                list.Add(new AllPerFamilyData { isMore = true, index = list.Count + 1 });
            }
        }

        /// <summary>Search results replace the list; they carry no rank.</summary>
        private void OnFindFamily(object data)
        {
            AllPerFamilyValue[] values = (AllPerFamilyValue[])data;
            if (values == null || values.Length == 0)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("family_findNone"), mModel.findName));
                return;
            }
            ListCollection list = new ListCollection();
            foreach (AllPerFamilyValue value in values)
            {
                // -1 marks these rows as unranked.
                list.Add(new AllPerFamilyData { familyValue = value, index = -1 });
            }
            mList.DataProvider = list;
        }

        private void OnChangeState(object data)
        {
            // Refreshes the row stored as nowFamilyValue by the last join or cancel click, so that
            // row must belong to the list now shown.
            mList.DataProvider.UpdateItem(mModel.nowFamilyValue);
        }

        private void OnItemEvent(string type, object data)
        {
            AllPerFamilyData item = data as AllPerFamilyData;
            switch (type)
            {
                case "getFamilyMore":
                    // Requests the page held by the model; this handler does not change it.
                    mModel.RequestGetAllFamily(mModel.page);
                    break;
                case "joinFamily":
                    // A level below the family's condition is answered here, without a request.
                    if (item.familyValue.Check_lv > GlobalModel.GetUser().level)
                    {
                        LabelAlert.Show(string.Format(XmlModel.GetLanguage("family_joinLevel"), item.familyValue.Check_lv));
                        return;
                    }
                    mModel.nowFamilyValue = item;
                    mModel.RequestJoinFamily(item.familyValue.Id);
                    break;
                case "cancelJoinFamily":
                    mModel.nowFamilyValue = item;
                    mModel.RequestCancelJoin(item.familyValue.Id);
                    break;
            }
        }

        private void OnClickFind()
        {
            AudioManager.PlayButtonSound();
            // An empty search box is answered here, and no request is sent.
            if (mInput.value == string.Empty)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_none_tips"));
                return;
            }
            // findName is kept so the "none found" message can name what was searched.
            mModel.findName = mInput.value;
            mModel.RequestFindFamily(mInput.value);
        }

        /// <summary>Creating needs the server's leave (can_create) and the gold; both are checked before the popup opens.</summary>
        private void OnClickCreate()
        {
            AudioManager.PlayButtonSound();
            if (mModel.canCreateFamily == 0)
            {
                Alert.Show(XmlModel.GetLanguage("family_cannotCreate"), string.Empty);
            }
            else if (GlobalModel.GetUser().gold < CREATE_COST)
            {
                Alert.Show(XmlModel.GetLanguage("family_createNoGold"), string.Empty);
            }
            else
            {
                FamilyCreatePopup.Show(XmlModel.GetLanguage("family_createTips"), OnCreate, null, true);
            }
        }

        private void OnCreate(object data)
        {
            // The popup's result becomes the family name through ToString.
            mModel.RequestCreateFamily(data.ToString());
        }
    }
}
