/// <summary>
/// Pairs a TraningValue with an isEnable flag and an integer cost.
/// </summary>
public class GeneralsTrainingData
{
    public TraningValue value;
    public bool isEnable;
    public int cost;
}
