/*
 * Handles the task module's two server commands in group 11. Command 1 loads the task list for the
 * view, and command 2 claims a reward. Each reply goes through a callback that checks the
 * ActionResult and then notifies observers with listValue.
 */
using UnityEngine;
using LitJson;

public class TaskModel : Model
{
    private SocketManager mSocketManager;
    public TaskModel()
    {
        mSocketManager = SocketManager.GetInstance();

        //注册获取界面信息
        mSocketManager.RegisterProtocol(11, 1, typeof(RresultTaskListValue));
        mSocketManager.RegisterCallback(11, 1, new SocketCallback(GetViewInfoCallBack), true);

        //注册获取奖励 
        mSocketManager.RegisterProtocol(11, 2, typeof(RresultTaskListValue));
        mSocketManager.RegisterCallback(11, 2, new SocketCallback(GetRewardCallBack), true);
    }
    #region 界面信息
    private void GetViewInfoCallBack(ASObject response, ASObject request)
    {
        RresultTaskListValue data = response["data"] as RresultTaskListValue;

        // On a failed check nothing is sent to observers.
        if (!ActionResult.Check(data.actionResult, false, true))
        {
            return;
        }
        NotifyAnObserver("GetViewInfo", data.listValue);
    }
    #endregion
    #region 请求奖励

    private void GetRewardCallBack(ASObject response, ASObject request)
    {
        RresultTaskListValue data = response["data"] as RresultTaskListValue;

        // Unlike the view callback, a failed reward claim also shows the raw message text in an
        // alert.
        if (!ActionResult.Check(data.actionResult, false, true))
        {
            LabelAlert.Show(data.actionResult.msg);
            return;
        }
        NotifyAnObserver("GetReward", data.listValue);
    }
    /// <summary>
    /// 请求发送
    /// </summary>
    /// <param name="data"></param>
    public void RequestGetReward(ASObject data)
    {
        // The caller builds the whole message, and it is pushed unchanged.
        mSocketManager.PushMessage(11, 2, data);
    }

    #endregion

    #region 请求模块信息
    public void RequestOpenView()
    {
        // Sends no payload; the reply arrives in GetViewInfoCallBack.
        mSocketManager.PushMessage(11, 1, null);
    }
    #endregion
}
