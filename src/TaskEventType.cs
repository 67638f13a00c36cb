/// <summary>
/// Five distinct string constants. GET_REWARD's value differs from SevenDayEventType.GET_REWARD's,
/// so the two never compare equal.
/// </summary>
public class TaskEventType
{
	public const string GET_VIEW_INFO = "GetViewInfo";
	public const string CLOSE_VIEW = "CloseView";
	public const string REQUEST_REWARD = "RequstGetReward";
	public const string GET_REWARD = "GetReward";
	public const string DELETE_NULL = "DeleteNull";
}
