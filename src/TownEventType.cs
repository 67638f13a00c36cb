/// <summary>
/// A single string constant, different from TrainingEventType.GET_INFO's value.
/// </summary>
public class TownEventType
{
	public const string GET_INFO = "Get_Info";
}
