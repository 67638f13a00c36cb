/*
 * Runs the Expedition map screen. Start caches the models and scene parts, subscribes to
 * ExpeditionModel and BattleModel notices, then asks the model to change to its current map. Each
 * "openMap" notice replaces the stage builds with one per NPC of the chapter, keyed by npc_id in
 * mItems, so later star and attempt notices reach the right build. Clicking a build stores its
 * stage as the model's nowNpcValue and opens the shared popup, whose "close" events come back
 * through OnPopupEvent. A won map fight against that stage moves the model on and can raise the
 * user's map id. OnDestroy removes every model subscription Start added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The Expedition map: one stage build per NPC of the open chapter (BackGround/builds/buildN), the
    /// chapter picker, the stage popup; after a won map fight the next stage opens (ExpeditionModel.ChangeNpc).
    /// </summary>
    public class ExpeditionController
    {
        private global::ExpeditionController view;
        private ExpeditionModel mModel;
        private BattleModel mBattleModel;
        private Transform mBuilds;
        private GameObject mBuildPrefab;
        private UILabel mLblChapter;
        private global::ExpeditionPopup mPopup;
        /// <summary>
        /// Maps npc_id to its build so a notice carrying an NpcListValue updates only that build;
        /// it is emptied and refilled on every openMap.
        /// </summary>
        private Dictionary<int, UIExpeditionItemRenderer> mItems = new Dictionary<int, UIExpeditionItemRenderer>();

        public ExpeditionController(global::ExpeditionController view)
        {
            this.view = view;
        }

        public void Start()
        {
            InitView();
            InitEvent();
            // The flag stays set while this screen exists and is cleared again in OnDestroy.
            mModel.isNeedCheckGoNext = true;
            // InitEvent has already registered the observers, so any notice the model raises for
            // this request reaches the handlers below.
            mModel.ChangeMap(mModel.nowMapID);
        }

        private void InitView()
        {
            mModel = ModelManager.GetModel<ExpeditionModel>();
            mBattleModel = ModelManager.GetModel<BattleModel>();
            mBuilds = UnityHelper.GetObject(view.transform, "BackGround/builds").transform;
            // Loaded once here and instantiated once per stage in OnOpenMap.
            mBuildPrefab = AssetManager.LoadAtModule("ExpeditionItemRenderer", "Expedition");
            mLblChapter = UnityHelper.GetLabel(view.transform, "Top/Lbl_chapter");
            mPopup = UnityHelper.Get<global::ExpeditionPopup>(view.transform, "ExpeditionPopup");
            // The popup reports its events through this handler; only "close" is acted on.
            mPopup.Handler = OnPopupEvent;
            UnityHelper.GetLabel(view.transform, "Top/Btn_chapter/Label").text = XmlModel.GetLanguage("expedition_chapter");
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Top/Btn_chapter").onClick, OnClickChapter);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Top/Btn_back").onClick, () => ModuleManager.Show("Home"));
            mModel.AddObserver("openMap", OnOpenMap);
            mModel.AddObserver("changeBuildStar", OnChangeStar);
            mModel.AddObserver("changeBuildFightNum", OnChangeFightNum);
            mModel.AddObserver("buyTimesSuccess", OnBuyTimes);
            mModel.AddObserver("showTalk", OnShowTalk);
            mBattleModel.AddObserver("Close", OnBattleClose);
        }

        public void OnDestroy()
        {
            mModel.isNeedCheckGoNext = false;
            mModel.RemoveObserver("openMap", OnOpenMap);
            mModel.RemoveObserver("changeBuildStar", OnChangeStar);
            mModel.RemoveObserver("changeBuildFightNum", OnChangeFightNum);
            mModel.RemoveObserver("buyTimesSuccess", OnBuyTimes);
            mModel.RemoveObserver("showTalk", OnShowTalk);
            mBattleModel.RemoveObserver("Close", OnBattleClose);
        }

        private void OnOpenMap(object data)
        {
            OpenMapListValue val = data as OpenMapListValue;
            mLblChapter.text = XmlModel.Get<XmlExpeditionChapter>(val.listVO.map_id).name;
            // Builds of the previous chapter are destroyed and forgotten before the new ones are
            // made, so no old build stays clickable or receives notices.
            foreach (UIExpeditionItemRenderer item in mItems.Values) GameObject.Destroy(item.gameObject);
            mItems.Clear();
            for (int i = 0; i < val.listVO.npc_info.Length; i++)
            {
                NpcListValue npc = val.listVO.npc_info[i];
                // Each stage's position comes from its XmlExpeditionMapPos row, looked up by
                // npc_id.
                XmlExpeditionMapPos xml = XmlModel.Get<XmlExpeditionMapPos>(npc.npc_id);
                GameObject go = GameObject.Instantiate(mBuildPrefab) as GameObject;
                go.name = "build" + i;
                go.transform.parent = mBuilds;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(xml.xPos, xml.yPos);
                UIExpeditionItemRenderer item = go.GetComponent<UIExpeditionItemRenderer>();
                item.eventHandler = OnClickItem;
                item.Data = npc;
                mItems[npc.npc_id] = item;
            }
        }

        private void OnChangeStar(object data)
        {
            NpcListValue npc = data as NpcListValue;
            // Notices for a stage that has no build on the shown chapter are ignored.
            if (mItems.ContainsKey(npc.npc_id)) mItems[npc.npc_id].addStar(npc);
        }

        private void OnChangeFightNum(object data)
        {
            NpcListValue npc = data as NpcListValue;
            if (mItems.ContainsKey(npc.npc_id)) mItems[npc.npc_id].Data = npc;
            // The popup is refreshed only if it is open on this same stage; a sweep of one stage
            // leaves a popup showing another untouched.
            if (mPopup.gameObject.activeSelf && mModel.nowNpcValue.npc_id == npc.npc_id) mPopup.SetBtnState();
        }

        private void OnBuyTimes(object data)
        {
            // The popup resets the stage's used attempts and redraws its counts.
            mPopup.buyTimesSuccess();
        }

        /// <summary>
        /// A chapter's opening talk (XmlExpeditionChapter.talk, lines "n,speaker,0,text" split by '|'),
        /// one line a tap.
        /// </summary>
        private void OnShowTalk(object data)
        {
            string talk = XmlModel.Get<XmlExpeditionChapter>(mModel.nowMapID).talk;
            if (string.IsNullOrEmpty(talk)) return;
            // The talk state lives on the model, and isNpcTalk stays true until the last line is
            // tapped away.
            mModel.talk = talk.Split('|');
            mModel.talkNum = mModel.talk.Length;
            mModel.talkIndex = 0;
            mModel.isNpcTalk = true;
            GameObject go = GameObject.Instantiate(AssetManager.LoadAtModule("ExpeditionTalkItemRenderer", "Expedition")) as GameObject;
            go.name = "Talk";
            go.transform.parent = view.transform;
            go.transform.localScale = Vector3.one;
            UIExpeditionTalkItemRenderer item = go.GetComponent<UIExpeditionTalkItemRenderer>();
            item.Data = mModel.talk[0].Split(',');
            UIEventListener.Get(go).onClick = obj =>
            {
                if (++mModel.talkIndex < mModel.talkNum) item.Data = mModel.talk[mModel.talkIndex].Split(',');
                else
                {
                    mModel.isNpcTalk = false;
                    GameObject.Destroy(go);
                }
            };
        }

        private void OnClickItem(string type, object data)
        {
            // Only events of type "clickMapItem" open the popup.
            if (type != "clickMapItem") return;
            // The popup, the formation popup and OnBattleClose all read the selected stage from
            // the model.
            mModel.nowNpcValue = data as NpcListValue;
            mPopup.gameObject.SetActive(true);
            mPopup.SetData(mModel.nowNpcValue);
        }

        private void OnPopupEvent(string type, object data)
        {
            if (type == "close") mPopup.gameObject.SetActive(false);
        }

        private void OnClickChapter()
        {
            ExpeditionChapterPopup.Show(data =>
            {
                // Any open popup is closed first, so it never shows a stage of the chapter being
                // left.
                mPopup.gameObject.SetActive(false);
                mModel.ChangeMap((data as XmlExpeditionChapter).id);
            });
        }

        /// <summary>
        /// After a won map fight against the shown stage the next stage opens (ChangeNpc); the map stays after
        /// its last stage, whose win adds the next chapter to the picker (a breached city, 4/4, moves on itself).
        /// </summary>
        private void OnBattleClose(object data)
        {
            // Goes on only when the boxed result is true, the fight was a map battle, and it was
            // fought against the stage currently selected.
            if ((bool)data && mBattleModel.battleType == BattleType.BATTLE_MAP && mBattleModel.lastNpc == mModel.nowNpcValue.npc_id)
            {
                mPopup.gameObject.SetActive(false);
                mModel.ChangeNpc();
                // The unlock check reads nowNpcValue as it is after ChangeNpc; the user's map_id
                // is raised only if that stage has isLast 1, map_id is below the next chapter and
                // that chapter has a row. Example: nowMapID 3, map_id 3: chapter 4 is unlocked if
                // XmlExpeditionChapter 4 exists.
                int next = mModel.nowMapID + 1;
                if (XmlModel.Get<XmlExpeditionMapPos>(mModel.nowNpcValue.npc_id).isLast == 1 && GlobalModel.GetUser().map_id < next
                    && XmlModel.Get<XmlExpeditionChapter>(next) != null)
                {
                    ModelManager.GetModel<GlobalModel>().ChangeMapID(next);
                }
            }
        }
    }
}
