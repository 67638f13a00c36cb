/// <summary>
/// Result codes of login replies; the same values as ActionResult.OK / FAIL.
/// </summary>
public class ActionType
{
    public const int ERROR = 0;
    public const int SUCCEED = 1;
}
