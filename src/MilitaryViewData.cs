/// <summary>
/// Pairs a MilitaryValue with an isSelect flag; the flag itself is not serialized.
/// </summary>
public class MilitaryViewData
{
   public MilitaryValue militaryValue;
   public bool isSelect;
}
