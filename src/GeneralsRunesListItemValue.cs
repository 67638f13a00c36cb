using UnityEngine;


/// <summary>
/// 武将符文背包单元数据
/// </summary>
public class GeneralsRunesListItemValue
{
	/// <summary>
	/// item1
	/// </summary>
	public StoneFuInfoVOListValue item1;
	
	/// <summary>
	/// item2
	/// </summary>
	public StoneFuInfoVOListValue item2;
}
