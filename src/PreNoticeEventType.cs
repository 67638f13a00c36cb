/// <summary>
/// Three string constants, their values inlined wherever they are referenced.
/// </summary>
public class PreNoticeEventType
{
	public const string OPEN_OMM = "OpenOMM";
	public const string OPEN_FRONT = "OpenFront";
	public const string DOWNLOAD = "DownLoad";
}
