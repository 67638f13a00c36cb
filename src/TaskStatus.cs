/// <summary>
/// Server task_status of a task row: in progress, done (reward to claim), handed in.
/// </summary>
public enum TaskStatus
{
    Enable = 0,
    Receive = 1,
    Submit = 2
}
