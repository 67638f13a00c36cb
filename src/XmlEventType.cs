/// <summary>
/// A single string constant, inlined at compile time wherever it is referenced.
/// </summary>
public class XmlEventType
{
	public const string READ_COMPLETE = "ReadComplete";
}
