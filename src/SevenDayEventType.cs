/// <summary>
/// Three string constants whose values are exactly their own constant names.
/// </summary>
public class SevenDayEventType
{
	public const string OPEN_SEVENDAY_VIEW = "OPEN_SEVENDAY_VIEW";
	public const string GET_REWARD = "GET_REWARD";
	public const string GET_REDPOINT = "GET_REDPOINT";
}
