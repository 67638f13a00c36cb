/// <summary>
/// Pairs a BusinessValue with an isSelect flag; neither member is serialized here.
/// </summary>
public class BusinessViewData
{
   public BusinessValue busValue;
   public bool isSelect;
}
