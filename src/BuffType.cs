/// <summary>
/// Which buff table a buff icon reads (UIBuffItemRenderer.SetData).
/// </summary>
public enum BuffType
{
    CITY = 0,
    EQUIP = 1,
    WAR = 2
}
