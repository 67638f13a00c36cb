/// <summary>
/// Holds a type and a userId, both as strings, with no serialization attributes.
/// </summary>
public class NoticeValue
{
    public string type;
    public string userId;
}
