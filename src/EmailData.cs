/// <summary>
/// Pairs an EmailValue with a local isSelect flag; nothing here is serialized.
/// </summary>
public class EmailData
{
    public EmailValue emailValue;
    public bool isSelect;
}
