/*
 * Shows the task list and claims rewards. Start requests the list, and both the list reply and the
 * reward reply arrive through model observers that rebuild the list. When a row asks for its
 * reward, the task is held in mClaimed until the reward reply comes back; it is then shown in a
 * reward popup and cleared. Observers are added in InitEvent and removed in OnDestroy.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Task window: main tasks, then daily ones; a row's Go opens the task's screen, a done task's
    /// button claims its reward (TaskRewardPopup shows it) and the list comes back from the server.
    /// </summary>
    public class TaskController
    {
        private global::TaskController mView;
        private TaskModel mModel;
        private UIListContent mList;
        /// <summary>
        /// The task whose reward request is pending. It is set in OnItemEvent and cleared once its
        /// popup is shown.
        /// </summary>
        private TaskListValue mClaimed;

        public TaskController(global::TaskController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<TaskModel>();
            mView.AddView(XmlModel.GetLanguage("task_title"), "menu_renwu", null);
            InitView();
            InitEvent();
            // Requested after InitEvent, so the list reply has its observer in place.
            mModel.RequestOpenView();

            // During the guide, this tells the guide model that the task window was opened.
            if (GlobalModel.GetUser().isGuide)
            {
                ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenTask");
            }
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("TaskItemRenderer", "Task");
            mList.eventHandler = OnItemEvent;
        }

        private void InitEvent()
        {
            mModel.AddObserver("GetViewInfo", OnTaskList);
            mModel.AddObserver("GetReward", OnReward);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("GetViewInfo", OnTaskList);
            mModel.RemoveObserver("GetReward", OnReward);
        }

        /// <summary>
        /// Main tasks (mission_type 1) come first, then the daily ones.
        /// </summary>
        private void OnTaskList(object data)
        {
            TaskListValue[] tasks = data as TaskListValue[];
            ListCollection list = new ListCollection();
            // Two passes over the tasks, first mission_type 1 and then 2. Tasks of any other type
            // are dropped, and tasks with no XmlMission row count as type 1. A null reply gives an
            // empty list.
            for (int type = 1; type <= 2; type++)
            {
                foreach (TaskListValue task in tasks ?? new TaskListValue[0])
                {
                    XmlMission mission = XmlModel.Get<XmlMission>(task.task_id);
                    if ((mission == null ? 1 : mission.mission_type) == type)
                    {
                        list.Add(task);
                    }
                }
            }
            mList.DataProvider = list;
        }

        private void OnReward(object data)
        {
            if (mClaimed != null)
            {
                global::TaskRewardPopup.Show(mView.transform, mClaimed);
                mClaimed = null;
            }
            ModelManager.GetModel<GlobalModel>().CheckTaskFlag();
            // The reward reply's data is drawn the same way as a list reply.
            OnTaskList(data);
        }

        private void OnItemEvent(string type, object data)
        {
            switch (type)
            {
                case "RequstGetReward":
                    // The row renderer is passed as the event data, and its Data is the task.
                    mClaimed = (data as UITaskItemRenderer).Data as TaskListValue;
                    ASObject request = new ASObject();
                    request["id"] = mClaimed.id;
                    request["task_id"] = mClaimed.task_id;
                    mModel.RequestGetReward(request);
                    break;
                case "CloseView":
                    ModuleManager.Hide();
                    break;
                case "DeleteNull":
                    // Removes the row's data from the shown collection directly, with no server
                    // request.
                    mList.DataProvider.Remove(data);
                    break;
            }
        }
    }
}
