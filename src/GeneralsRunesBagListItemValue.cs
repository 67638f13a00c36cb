using UnityEngine;


/// <summary>
/// 武将符文背包数据
/// </summary>
public class GeneralsRunesBagListItemValue
{
	/// <summary>
	/// item1
	/// </summary>
	public GeneralsRunesBagTypeValue item1;
	
	/// <summary>
	/// item2
	/// </summary>
	public GeneralsRunesBagTypeValue item2;
}
