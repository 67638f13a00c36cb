/*
 * Runs sweeps of a beaten stage and lists what each run gave. Start runs only once, guarded by
 * mModel, and subscribes to the model's "sweepMap" notice, which OnDestroy removes. CommitData
 * reads the stage from view.mData and sets mXml, which Sweep needs, so it must run before a sweep
 * button is used. A request is sent only if the runs fit within today's attempts; the reply fills
 * the list, adds the runs to view.mData and passes the stage on as "changeBuildFightNum", so the
 * map build and an open stage popup update.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Sweep a beaten stage 1 or N times (within today's attempts) and list the loot of each run.
    /// </summary>
    public class ExpeditionSweepPopup
    {
        private global::ExpeditionSweepPopup view;
        private ExpeditionModel mModel;
        private XmlExpeditionMapPos mXml;
        private UILabel mLblName;
        private UILabel mLblTimes;
        private UIListContent mList;

        public ExpeditionSweepPopup(global::ExpeditionSweepPopup view)
        {
            this.view = view;
        }

        public void Start()
        {
            if (mModel != null) return;
            mModel = ModelManager.GetModel<ExpeditionModel>();
            mLblName = UnityHelper.GetLabel(view.transform, "Lbl_name");
            mLblTimes = UnityHelper.GetLabel(view.transform, "Lbl_times");
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("ExpeditionSweepItemRenderer", "Expedition");
            mList.DataProvider = new ListCollection();
            UnityHelper.GetLabel(view.transform, "Btn_once/Label").text = XmlModel.GetLanguage("expedition_sweepOnce");
            UnityHelper.GetLabel(view.transform, "Btn_all/Label").text = XmlModel.GetLanguage("expedition_sweepAll");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_once").onClick, () => Sweep(1));
            // Sweeping all asks for every attempt left: fight_times 5 and fight 2 give 3 runs;
            // with none left num is 0 and Sweep refuses it.
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_all").onClick, () => Sweep(mXml.fight_times - view.mData.fight));
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("sweepMap", OnSweep);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("sweepMap", OnSweep);
            if (global::ExpeditionSweepPopup.mInstance == view) global::ExpeditionSweepPopup.mInstance = null;
        }

        public void CommitData()
        {
            Start();
            mXml = XmlModel.Get<XmlExpeditionMapPos>(view.mData.npc_id);
            mLblName.text = mXml.name;
            mLblTimes.text = string.Format(XmlModel.GetLanguage("expedition_times"), Mathf.Max(0, mXml.fight_times - view.mData.fight), mXml.fight_times);
        }

        private void Sweep(int num)
        {
            // Refused for zero or negative counts and for any count that would pass fight_times,
            // e.g. fight 4 of 5 and num 2.
            if (num <= 0 || view.mData.fight + num > mXml.fight_times)
            {
                LabelAlert.Show(XmlModel.GetLanguage("expedition_noTimes"));
                return;
            }
            mModel.RequestSweep(mModel.nowMapID, view.mData.npc_id, mModel.Difficulty, num);
        }

        private void OnSweep(object data)
        {
            SweepFightMapValue val = data as SweepFightMapValue;
            // The list is cleared on each reply, so only the latest sweep is shown.
            mList.DataProvider.Clear();
            for (int i = 0; i < val.resultVO.Length; i++)
            {
                FightMapResultData row = new FightMapResultData();
                row.value = val.resultVO[i];
                row.index = i + 1;
                mList.DataProvider.Add(row);
            }
            FightMapResultData end = new FightMapResultData();
            // This closing row follows the runs, which are numbered from 1, and its value is left
            // unset.
            end.index = 10000;
            mList.DataProvider.Add(end);
            // Used attempts grow by the number of results returned, not by the number requested.
            view.mData.fight += val.resultVO.Length;
            CommitData();
            mModel.NotifyAnObserver("changeBuildFightNum", view.mData);
        }

        public void Close()
        {
            // The static instance is cleared before the popup is removed.
            global::ExpeditionSweepPopup.mInstance = null;
            PopupManager.RemovePopup(view.gameObject);
        }
    }
}
