/// <summary>
/// Six distinct string constants. GET_INFO's value differs from TownEventType.GET_INFO's in
/// underscore and letter case.
/// </summary>
public class TrainingEventType
{
	public const string GET_INFO = "GetInfo";
	public const string BUSINESS_VIEW = "businessView";
	public const string UP_BUSINESS = "UpBusiness";
	public const string TECONOOGY_VIEW = "teconologyView";
	public const string ZHENG_BING = "ZhengBing";
	public const string RESCUIT_BING = "RescuitBing";
}
