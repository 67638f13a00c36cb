/*
 * Lists the family activities and opens the popup of the one the player taps. Start subscribes to
 * the FamilyModel notices and fills the list at once if the own family is already loaded,
 * otherwise asks for it and fills on "getSelfFamily". A tap records the activity id in mOpening
 * and sends the matching request; each reply handler opens its popup only while mOpening still
 * holds its id, then clears it, so a reply no tap asked for opens nothing. OnDestroy removes every
 * subscription Start added.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Family tab 4 "activities": the activities of XmlActivityOpen (a row below its open_lv shows the
    /// level it opens at and does nothing). A row asks the server for its activity and opens its popup
    /// when the answer comes: 1 boss, 2 Tianxia tournament, 3 temple, 4 obsidian circle, 5 banquet, 6 tasks.
    /// </summary>
    public class FamilyActivityController
    {
        private global::FamilyActivityController mView;
        private FamilyModel mModel;
        private UIListContent mList;
        /// <summary>
        /// Id of the activity whose reply is awaited, or 0 when none is.
        /// </summary>
        private int mOpening;

        public FamilyActivityController(global::FamilyActivityController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyActivityItemRenderer", "Family");
            mList.eventHandler = OnClickItem;
            mModel.AddObserver("getSelfFamily", OnSelfFamily);
            mModel.AddObserver("openBoss", OnOpenBoss);
            mModel.AddObserver("openTianxia", OnOpenTianxia);
            mModel.AddObserver("openTemple", OnOpenTemple);
            mModel.AddObserver("openCircle", OnOpenCircle);
            mModel.AddObserver("openBanquet", OnOpenBanquet);
            mModel.AddObserver("openTask", OnOpenTask);
            if (mModel.selfFamilyValue != null) OnSelfFamily(null);
            else mModel.RequestGetAllMember();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("getSelfFamily", OnSelfFamily);
            mModel.RemoveObserver("openBoss", OnOpenBoss);
            mModel.RemoveObserver("openTianxia", OnOpenTianxia);
            mModel.RemoveObserver("openTemple", OnOpenTemple);
            mModel.RemoveObserver("openCircle", OnOpenCircle);
            mModel.RemoveObserver("openBanquet", OnOpenBanquet);
            mModel.RemoveObserver("openTask", OnOpenTask);
        }

        private void OnSelfFamily(object data)
        {
            ListCollection list = new ListCollection();
            // Every XmlActivityOpen row is listed, and the list is rebuilt each time the family
            // notice arrives.
            foreach (XmlActivityOpen activity in XmlModel.GetAll<XmlActivityOpen>())
            {
                list.Add(activity);
            }
            mList.DataProvider = list;
        }

        private void OnClickItem(string type, object data)
        {
            AudioManager.PlayButtonSound();
            // The event data is an object array whose first element is the tapped row's activity.
            XmlActivityOpen activity = (data as object[])[0] as XmlActivityOpen;
            mOpening = activity.activity_id;
            // A second tap before a reply replaces mOpening, so only the latest activity's reply
            // opens a popup: tapping boss then temple ignores the boss reply.
            switch (mOpening)
            {
                case 1: mModel.RequestOpenBoss(); break;
                case 2: mModel.RequestOpenTianxia(); break;
                case 3: mModel.RequestOpenTemple(); break;
                case 4: mModel.RequestOpenCircle(); break;
                case 5: mModel.RequestOpenBanquet(); break;
                case 6: mModel.RequestOpenTask(); break;
                // An unknown id clears mOpening and shows the coming-soon message without any
                // request.
                default: mOpening = 0; LabelAlert.Show(XmlModel.GetLanguage("family_activitySoon")); break;
            }
        }

        /// <summary>True once for the activity asked by a row (later notices refresh the open popup itself).</summary>
        private bool Opening(int id)
        {
            // A match is consumed, so the same id opens its popup only once per tap.
            if (mOpening != id) return false;
            mOpening = 0;
            return true;
        }

        /// <summary>
        /// Each handler casts the notice data to the value type its popup takes.
        /// </summary>
        private void OnOpenBoss(object data) { if (Opening(1)) global::FamilyBossPopup.Show(data as BossValue); }

        private void OnOpenTianxia(object data) { if (Opening(2)) global::FamilyTianxiaPopup.Show(data as FamilyBattleTeamRankValue); }

        private void OnOpenTemple(object data) { if (Opening(3)) global::FamilyTemplePopup.Show(data as TempleValue); }

        private void OnOpenCircle(object data) { if (Opening(4)) global::FamilyCirclePopup.Show(data as FamilyCircleValue); }

        private void OnOpenBanquet(object data) { if (Opening(5)) global::FamilyBanquetPopup.Show(data as FamilyBanquetValue); }

        private void OnOpenTask(object data) { if (Opening(6)) global::FamilyTaskPopup.Show(data as FamilyTaskValue); }
    }
}
