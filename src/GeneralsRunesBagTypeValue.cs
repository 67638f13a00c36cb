using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武将符文背包数据类型
/// </summary>
public class GeneralsRunesBagTypeValue {

	/// <summary>
	/// 符文id:181006031,
	/// </summary>
	public int mRunesSuitId;
	
	/// <summary>
	/// 背包数据
	/// </summary>
	public List<StoneFuInfoVOListValue> mList;
}
