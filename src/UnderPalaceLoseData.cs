/// <summary>
/// Plain data holder; lose starts empty and rewardValue null until assigned.
/// </summary>
public class UnderPalaceLoseData
{
    public string lose = string.Empty;
    public int mausoleum_id;
    public CommonRewardValue[] rewardValue;
    public UnderPalaceLoseData() { }

}
