/*
 * Protobuf-net contract for the task list response: an ActionResult plus an array of task rows,
 * each with ids, status, type and progress as cur_num against max_num.
 */
using ProtoBuf;

[ProtoContract]
public class RresultTaskListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public TaskListValue[] listValue;
}

[ProtoContract]
public class TaskListValue
{
    [ProtoMember(1)]
    public int id;

    [ProtoMember(2)]
    public int task_id;

    [ProtoMember(3)]
    public int task_status;

    [ProtoMember(4)]
    public int task_type;

    /// <summary>
    /// 当前完成量
    /// </summary>
    [ProtoMember(5)]
    public int cur_num;

    /// <summary>
    /// 最大完成量(只用于每日任务或成就)
    /// </summary>
    [ProtoMember(6)]
    public int max_num;
}
