/// <summary>
/// Holds a friendName string and an integer index as plain fields, with no serialization
/// attributes.
/// </summary>
public class EmailFriendData
{
    public string friendName;
    public int index;
}
