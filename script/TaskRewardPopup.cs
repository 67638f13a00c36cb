/*
 * Builds the reward popup for one claimed task. SetValue must come before CommitData, which reads
 * the mission row for the title and the rewards and wires the confirm button. Confirm removes the
 * popup, and OnDestroy drops the held task.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The rewards of a claimed task: one cell per drop_1 entry of its mission, and an OK button.
    /// </summary>
    public class TaskRewardPopup
    {
        private global::TaskRewardPopup mView;
        private TaskListValue mValue;

        public TaskRewardPopup(global::TaskRewardPopup view)
        {
            mView = view;
        }

        public void SetValue(TaskListValue value)
        {
            mValue = value;
        }

        public void CommitData()
        {
            XmlMission mission = XmlModel.Get<XmlMission>(mValue.task_id);
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("task_reward_title") + ": " + mission.mission_name;
            UIListContent list = UnityHelper.Get<UIListContent>(mView.transform, "Grid/ListContent");
            list.ItemRenderer = AssetManager.LoadAtModule("TaskRewardItemRenderer", "Task");
            ListCollection rewards = new ListCollection();
            // drop_1 is a '|'-separated list, and each piece goes as a raw string to the reward
            // renderer. For example, "a|b|c" gives three cells.
            foreach (string drop in mission.drop_1.Split('|'))
            {
                rewards.Add(drop);
            }
            list.DataProvider = rewards;
            UIButton btnConfirm = UnityHelper.GetButton(mView.transform, "btnConfirm");
            UnityHelper.GetLabel(btnConfirm.transform, "Label").text = XmlModel.GetLanguage("com_confirm");
            UIEventListener.Get(btnConfirm.gameObject).onClick = OnConfirm;
        }

        private void OnConfirm(GameObject go)
        {
            AudioManager.PlayCloseSound();
            PopupManager.RemovePopup(mView.gameObject);
        }

        public void OnDestroy()
        {
            mValue = null;
        }
    }
}
