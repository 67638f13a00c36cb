/*
 * Shows the player's formation beside a stage's enemy formation and starts the stage fight from
 * there. Start runs only once, guarded by mOwnList, and CommitData calls it first, so data can be
 * committed before Unity calls Start; both lists use the same item renderer prefab. CommitData
 * fills nine own slots, as strings, from the GlobalModel formation, or nine zeros when there is
 * none, and fills the enemy slots from the stage's '|'-separated formation. The fight button
 * closes the popup, then checks attempts and army before requesting a map battle for the model's
 * current stage.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Line-up before a stage fight: the player's current formation (9 slots) beside the stage's enemy
    /// formation (XmlExpeditionMapPos.formation); the formation is changed in Generals, fight from here.
    /// </summary>
    public class ExpeditionFormationPopup
    {
        private global::ExpeditionFormationPopup view;
        private UIListContent mOwnList;
        private UIListContent mEnemyList;
        private UILabel mLblName;

        public ExpeditionFormationPopup(global::ExpeditionFormationPopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            if (mOwnList != null) return;
            GameObject item = AssetManager.LoadAtModule("ExpeditionFormationItemRenderer", "Expedition");
            mOwnList = UnityHelper.Get<UIListContent>(view.transform, "OwnList");
            mOwnList.ItemRenderer = item;
            mEnemyList = UnityHelper.Get<UIListContent>(view.transform, "EnemyList");
            mEnemyList.ItemRenderer = item;
            mLblName = UnityHelper.GetLabel(view.transform, "Lbl_name");
            UnityHelper.GetLabel(view.transform, "Btn_fight/Label").text = XmlModel.GetLanguage("expedition_fight");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_close").onClick, view.Close);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_fight").onClick, OnClickFight);
        }

        public void OnDestroy()
        {
            // The static instance is cleared only while it still points at this view, so a newer
            // popup's instance is left alone.
            if (global::ExpeditionFormationPopup.mInstance == view) global::ExpeditionFormationPopup.mInstance = null;
        }

        public void CommitData()
        {
            Start();
            // With id 0 nothing is filled in and the lists keep what they showed before.
            if (view.id == 0) return;
            XmlExpeditionMapPos xml = XmlModel.Get<XmlExpeditionMapPos>(view.id);
            mLblName.text = xml.name;
            ListCollection own = new ListCollection();
            FormValue form = ModelManager.GetModel<GlobalModel>().isOnFormValue;
            int[] pos = form == null ? new int[9] : new[] { form.pos1, form.pos2, form.pos3, form.pos4, form.pos5, form.pos6, form.pos7, form.pos8, form.pos9 };
            foreach (int id in pos) own.Add(id.ToString());
            mOwnList.DataProvider = own;
            ListCollection enemy = new ListCollection();
            foreach (string id in xml.formation.Split('|')) enemy.Add(id);
            mEnemyList.DataProvider = enemy;
        }

        private void OnClickFight()
        {
            ExpeditionModel model = ModelManager.GetModel<ExpeditionModel>();
            NpcListValue npc = model.nowNpcValue;
            // The popup closes before the checks, so a refused fight leaves only the alert or the
            // army popup.
            view.Close();
            if (npc.fight >= XmlModel.Get<XmlExpeditionMapPos>(npc.npc_id).fight_times)
            {
                LabelAlert.Show(XmlModel.GetLanguage("expedition_noTimes"));
                return;
            }
            if (!model.CheckArmy())
            {
                ExpeditionArmyLessPopup.Show();
                return;
            }
            // The last argument is false only for a stage with show 1 that has not been beaten
            // yet; every other stage passes true.
            ModelManager.GetModel<BattleModel>().RequestBattleFight(BattleType.BATTLE_MAP, model.nowMapID, npc.npc_id, model.Difficulty, !(npc.show == 1 && npc.is_beat == 0));
        }
    }
}
