/// <summary>
/// Holds a spriteName string plus five independent bool flags, with no serialization.
/// </summary>
public class GeneralsTalentHeadData
{
    public string spriteName;
    public bool isLight;
    public bool isSelect;
    public bool isLock;
    public bool isNull;
    public bool isZuHe;
}
