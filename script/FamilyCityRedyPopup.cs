/*
 * Shows the two sign-up lines of a city war and lets the player join one or withdraw. Start wires
 * the shared item renderer, localized labels and buttons once. CommitData then reads the view's
 * mData and fills both lists and the countdown, returning early while no data is set. Join and
 * cancel both scan mData through Joined, so they need CommitData's data to be present, and both
 * send their request for the model's current city id. Close and OnDestroy both clear the view's
 * static mInstance; OnDestroy does so only when it still points at this view.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The city war line-up (BattleCityApplyInfoListValue): the main force and the supply line (UIFamilyCityRedyItemRenderer)
    /// and the time left; join either (once) or leave.
    /// </summary>
    public class FamilyCityRedyPopup
    {
        private global::FamilyCityRedyPopup mView;
        private FamilyModel mModel;

        public FamilyCityRedyPopup(global::FamilyCityRedyPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            // One renderer prefab, loaded once, serves both the main-force list and the
            // supply-line list.
            GameObject item = AssetManager.LoadAtModule("FamilyCityRedyItemRenderer", "Family");
            UnityHelper.Get<UIListContent>(mView.transform, "Main/List").ItemRenderer = item;
            UnityHelper.Get<UIListContent>(mView.transform, "Food/List").ItemRenderer = item;
            foreach (string name in new[] { "BtnJoinMain", "BtnJoinFood", "BtnCancel" })
            {
                // Button label keys are built from the child name: "BtnJoinMain" reads the
                // language entry "family_cityBtnJoinMain".
                UnityHelper.GetLabel(mView.transform, name + "/Label").text = XmlModel.GetLanguage("family_city" + name);
            }
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_cityBtnRedy");
            // The line number is 1 for the main force and 2 for the supply line, and it is passed
            // to RequestJoinCityWar unchanged.
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnJoinMain").onClick, delegate { OnClickJoin(1); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnJoinFood").onClick, delegate { OnClickJoin(2); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnCancel").onClick, OnClickCancel);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
        }

        public void CommitData()
        {
            if (mView.mData == null) return;
            Fill("Main/List", mView.mData.FirstBattleList);
            Fill("Food/List", mView.mData.TwoBattleList);
            UnityHelper.GetLabel(mView.transform, "LblTime").text = string.Format(XmlModel.GetLanguage("family_cityRedyTime"), TimeHelper.GetString(mView.mData.DownTime));
        }

        private void Fill(string path, BattleCityApplyInfoBaseValue[] members)
        {
            ListCollection list = new ListCollection();
            // A null line is treated as empty, so the list is reset to no rows rather than keeping
            // old ones.
            foreach (BattleCityApplyInfoBaseValue member in members ?? new BattleCityApplyInfoBaseValue[0])
            {
                // index is the zero-based row position, read from the count before the add, so the
                // third member gets 2.
                list.Add(new BattleCityApplyInfoBaseData { value = member, index = list.Count });
            }
            UnityHelper.Get<UIListContent>(mView.transform, path).DataProvider = list;
        }

        private bool Joined()
        {
            // Matches by user id across both lines, so standing in either line counts as joined.
            int self = GlobalModel.GetUser().id;
            foreach (BattleCityApplyInfoBaseValue[] line in new[] { mView.mData.FirstBattleList, mView.mData.TwoBattleList })
            {
                foreach (BattleCityApplyInfoBaseValue member in line ?? new BattleCityApplyInfoBaseValue[0])
                {
                    if (member.Userid == self) return true;
                }
            }
            return false;
        }

        private void OnClickJoin(int mainload)
        {
            AudioManager.PlayButtonSound();
            // Joining is refused here when the player already stands in either line, which keeps a
            // player to one line.
            if (Joined())
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_cityJoined"));
                return;
            }
            mModel.RequestJoinCityWar(mModel.nowCityID, mainload);
        }

        private void OnClickCancel()
        {
            AudioManager.PlayButtonSound();
            // Withdrawing is refused here when the player is in neither line, so no cancel request
            // is sent then.
            if (!Joined())
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_cityNotJoined"));
                return;
            }
            mModel.RequestCancelJoinCityWar(mModel.nowCityID);
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyCityRedyPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }

        public void OnDestroy()
        {
            // A newer instance that has replaced mInstance is left registered.
            if (global::FamilyCityRedyPopup.mInstance == mView) global::FamilyCityRedyPopup.mInstance = null;
        }
    }
}
