/*
 * Drives the family task popup from FamilyModel events: Start wires the lists and buttons and
 * subscribes three events, and each of them stores the incoming FamilyTaskValue on the view and
 * redraws through CommitData. The button handlers check the stored data locally and only then ask
 * the model to refresh, activate or finish; the answer comes back as another event. The task being
 * finished is held in mFinishing between the finish request and the next update, so the completion
 * notice can name it. OnDestroy must remove the same three observers that Start added.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Family tasks: the three offered tasks (XmlFamilyTask by FamilyTaskValue.Info.Task_array), the task
    /// taken (Task_id, its taker and progress against ratio), the ranking; refresh the offer, take a task
    /// (only when none is taken and its cost is at hand), finish it (only when its progress is full).
    /// </summary>
    public class FamilyTaskPopup
    {
        private global::FamilyTaskPopup mView;
        private FamilyModel mModel;
        private UIListContent mList;
        private UIListContent mRankList;
        /// <summary>
        /// Set only when a finish request is sent; the next task update consumes and clears it.
        /// </summary>
        private XmlFamilyTask mFinishing;

        public FamilyTaskPopup(global::FamilyTaskPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTaskItemRenderer", "Family");
            mList.eventHandler = OnClickRelease;
            mRankList = UnityHelper.Get<UIListContent>(mView.transform, "Rank/List");
            mRankList.ItemRenderer = AssetManager.LoadAtModule("FamilyTaskRankItemRenderer", "Family");
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_taskTitle");
            UnityHelper.GetLabel(mView.transform, "BtnRefresh/Label").text = XmlModel.GetLanguage("family_taskRefresh");
            UnityHelper.GetLabel(mView.transform, "BtnFinish/Label").text = XmlModel.GetLanguage("family_taskFinish");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnRefresh").onClick, OnClickRefresh);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnFinish").onClick, OnClickFinish);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("openTask", OnTask);
            mModel.AddObserver("refreshTaskList", OnTask);
            mModel.AddObserver("getTaskSucceed", OnTaskTaken);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openTask", OnTask);
            mModel.RemoveObserver("refreshTaskList", OnTask);
            mModel.RemoveObserver("getTaskSucceed", OnTaskTaken);
            // Clears the shared instance only if it still points at this view, so a popup opened
            // since then keeps its reference.
            if (global::FamilyTaskPopup.mInstance == mView) global::FamilyTaskPopup.mInstance = null;
        }

        public void CommitData()
        {
            TaskValue info = mView.mData == null ? null : mView.mData.Info;
            if (info == null) return;
            ListCollection list = new ListCollection();
            // A null Task_array gives an empty list, and ids with no XmlFamilyTask row are
            // skipped, so fewer rows than ids can show.
            foreach (int id in info.Task_array ?? new int[0])
            {
                XmlFamilyTask task = XmlModel.Get<XmlFamilyTask>(id);
                if (task == null) continue;
                // Marks only the row whose id equals Task_id; with Task_id 0 no row is marked.
                task.isNowTask = id == info.Task_id;
                list.Add(task);
            }
            mList.DataProvider = list;
            XmlFamilyTask now = Now(info);
            // The arguments go in this order: task text, the taker's nickname, progress, then the
            // required ratio, e.g. progress 4 against ratio 10.
            UnityHelper.GetLabel(mView.transform, "LblNow").text = now == null ? XmlModel.GetLanguage("family_taskNone")
                : string.Format(XmlModel.GetLanguage("family_taskNow"), now.task_content, info.Activate_nickname, info.Progress, now.ratio);
            ListCollection ranks = new ListCollection();
            foreach (RankingValue rank in mView.mData.RankInfo ?? new RankingValue[0])
            {
                ranks.Add(rank);
            }
            mRankList.DataProvider = ranks;
        }

        private static XmlFamilyTask Now(TaskValue info)
        {
            // Task_id 0 means no task is taken; an id with no XML row also yields null.
            return info.Task_id == 0 ? null : XmlModel.Get<XmlFamilyTask>(info.Task_id);
        }

        private void OnTask(object data)
        {
            mView.mData = data as FamilyTaskValue;
            CommitData();
            // Whichever of the three events arrives first after a finish request shows this
            // notice, and only once.
            if (mFinishing != null)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("family_taskFinished"), mFinishing.task_content));
                mFinishing = null;
            }
        }

        private void OnTaskTaken(object data)
        {
            // Redraws first, so the list already shows the taken task when the notice appears.
            OnTask(data);
            LabelAlert.Show(XmlModel.GetLanguage("family_taskTaken"));
        }

        private void OnClickRefresh()
        {
            AudioManager.PlayButtonSound();
            // Refreshing is refused while a task is taken.
            if (mView.mData.Info.Task_id != 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_taskBusy"));
                return;
            }
            mModel.RequestRefreshTask();
        }

        /// <summary>A row's release button, after its confirm: cost_silver is type_0_amount (1 gold, 2 silver).</summary>
        private void OnClickRelease(string type, object data)
        {
            XmlFamilyTask task = data as XmlFamilyTask;
            // Example: cost_silver "2_0_300" splits into {"2","0","300"}, and type "2" compares
            // the user's silver with 300.
            string[] cost = task.cost_silver.Split('_');
            UserValue user = GlobalModel.GetUser();
            int have = cost[0] == "1" ? user.gold : user.silver;
            // The busy check comes before the cost check, so a player with a taken task is told it
            // is busy even when funds are also short.
            if (mView.mData.Info.Task_id != 0)
                LabelAlert.Show(XmlModel.GetLanguage("family_taskBusy"));
            else if (have < int.Parse(cost[2]))
                LabelAlert.Show(XmlModel.GetLanguage(cost[0] == "1" ? "family_taskLessGold" : "family_taskLessSilver"));
            else
                mModel.RequestActivateTask(task.task_id);
        }

        private void OnClickFinish()
        {
            AudioManager.PlayButtonSound();
            TaskValue info = mView.mData.Info;
            XmlFamilyTask now = Now(info);
            if (now == null)
                LabelAlert.Show(XmlModel.GetLanguage("family_taskNone"));
            else if (info.Progress < now.ratio)
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("family_taskNotDone"), info.Progress, now.ratio));
            else
            {
                // Stored before the request so that the update answering it can name the finished
                // task.
                mFinishing = now;
                mModel.RequestFinishTask();
            }
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            // Cleared unconditionally here, unlike in OnDestroy, because this view is the one
            // being removed.
            global::FamilyTaskPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
