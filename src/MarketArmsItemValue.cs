/// <summary>
/// Row data for the munitions shop; UIMarketArmsItemRender shows a row background when num is even.
/// </summary>
public class MarketArmsItemValue
{
    public PmunitionValue value;
    public bool isLight = false;
    public int num;
}
