/*
 * Controls the temple popup. Start labels and wires the buttons and subscribes three FamilyModel
 * events. The temple event stores its TempleValue on the view and redraws through CommitData,
 * while the rank and war events open their own popups with the data they carry. The buttons only
 * send requests, some after a local check or a confirm, so new data arrives through events.
 * OnDestroy removes the same three observers.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The family temple: its level and construction, the boxes, the raid log (UIFamilyTempleMessageItemRenderer);
    /// sacrifice (type 1 silver, 2 gold, after a confirm), the reputation ranking (FamilyTempleRankPopup) and the
    /// families that war can be declared on (FamilyTempleWarPopup; only the leader and elders declare war).
    /// </summary>
    public class FamilyTemplePopup
    {
        private global::FamilyTemplePopup mView;
        private FamilyModel mModel;
        private UIListContent mList;

        public FamilyTemplePopup(global::FamilyTemplePopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTempleMessageItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_templeTitle");
            // Each button name is also the language key suffix, e.g. BtnRank reads
            // family_templeBtnRank.
            foreach (string name in new[] { "BtnGive1", "BtnGive2", "BtnRank", "BtnWar" })
            {
                UnityHelper.GetLabel(mView.transform, name + "/Label").text = XmlModel.GetLanguage("family_temple" + name);
            }
            // The type, 1 or 2, picks both the confirm text key and the value sent with the
            // sacrifice.
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnGive1").onClick, delegate { OnClickGive(1); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnGive2").onClick, delegate { OnClickGive(2); });
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnRank").onClick, OnClickRank);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnWar").onClick, OnClickWar);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("openTemple", OnTemple);
            mModel.AddObserver("openTempleRank", OnRank);
            mModel.AddObserver("openTempleWar", OnWarList);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openTemple", OnTemple);
            mModel.RemoveObserver("openTempleRank", OnRank);
            mModel.RemoveObserver("openTempleWar", OnWarList);
            if (global::FamilyTemplePopup.mInstance == mView) global::FamilyTemplePopup.mInstance = null;
        }

        public void CommitData()
        {
            TempleValue temple = mView.mData;
            // Without data or its Info, the labels and the log keep their previous content.
            if (temple == null || temple.Info == null) return;
            UnityHelper.GetLabel(mView.transform, "LblLevel").text = string.Format(XmlModel.GetLanguage("family_templeLevel"), temple.Info.Lv);
            UnityHelper.GetLabel(mView.transform, "LblExp").text = string.Format(XmlModel.GetLanguage("family_templeExp"), temple.Info.Exp);
            UnityHelper.GetLabel(mView.transform, "LblBox").text = string.Format(XmlModel.GetLanguage("family_templeBox"), temple.FamilyBoxNum, temple.BoxNum);
            ListCollection list = new ListCollection();
            foreach (TempleEventLogValue log in temple.EventLogList ?? new TempleEventLogValue[0])
            {
                // index is the entry's 0-based position in the log.
                list.Add(new TempleEventLogData { value = log, index = list.Count });
            }
            mList.DataProvider = list;
        }

        private void OnTemple(object data)
        {
            mView.mData = data as TempleValue;
            CommitData();
        }

        private void OnClickGive(int type)
        {
            AudioManager.PlayButtonSound();
            Alert.Show(XmlModel.GetLanguage("family_templeGiveCost" + type), XmlModel.GetLanguage("family_hint"), 3u, null, delegate (uint detail)
            {
                // Nothing is sent unless the confirm returns YES.
                if (detail == Alert.YES) mModel.RequestTempleGive(type);
            });
        }

        private void OnClickRank()
        {
            AudioManager.PlayButtonSound();
            mModel.RequestOpenTempleRank();
        }

        private void OnClickWar()
        {
            AudioManager.PlayButtonSound();
            int post = GlobalModel.GetUser().family_place;
            // Any post other than 1 or 2 is refused locally and no request is sent.
            if (post != 1 && post != 2)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_templeWarPost"));
                return;
            }
            mModel.RequestOpenTempleWar();
        }

        private void OnRank(object data)
        {
            // Opened with the ranking the event carries; data of another type arrives as null.
            global::FamilyTempleRankPopup.Show(data as FamilyRankingValue);
        }

        private void OnWarList(object data)
        {
            global::FamilyTempleWarPopup.Show(data as FamilyTempleCanWarFamilyListValue);
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            // Cleared unconditionally because this view is being removed; OnDestroy clears it only
            // while the instance still points here.
            global::FamilyTemplePopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
