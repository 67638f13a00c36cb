/*
 * Popup that shows one task's reward. Show loads the prefab from the Task module, clones it, hands
 * the TaskListValue to the clone, registers it with PopupManager and then calls InvalidNow.
 */
using UnityEngine;

public class TaskRewardPopup : UIAutoCommitBehaviour 
{
    void OnDestroy()
    {

        base.CallMethod("OnDestroy",null);
    }

    protected override void CommitData()
    {
        base.CallMethod("CommitData",null);
    }

    void SetValue(TaskListValue value)
    {
        this.CallMethod("SetValue",value);
    }

    public static void Show(Transform parent,TaskListValue value)
    {
        GameObject a = AssetManager.LoadAtModule("TaskRewardPopup","Task");
        GameObject b = GameObject.Instantiate(a) as GameObject;
        TaskRewardPopup c = (TaskRewardPopup)b.GetComponent<TaskRewardPopup>();
        c.SetValue(value);
        PopupManager.AddPopup(b,true);
        c.InvalidNow();
    }

}
