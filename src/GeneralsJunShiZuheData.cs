/// <summary>
/// Pairs a GeneralsItemValue with a zuhe string and an isLight flag.
/// </summary>
public class GeneralsJunShiZuheData
{
    public GeneralsItemValue heroValue;
    public string zuhe;
    public bool isLight;
}
