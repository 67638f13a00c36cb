/// <summary>
/// Plain holder of a hasData flag, the isNum and title integers, and three strings.
/// </summary>
public class GeneralsJunShiData
{
    public bool hasData;
    public int isNum;
    public string attribute;
    public string proportion;
    public string num;
    public int title;
}
