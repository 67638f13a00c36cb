using UnityEngine;

/// <summary>
/// Resources item value.
/// </summary>
public class ResourcesItemValue
{
	/// <summary>
	/// The resources item vo.
	/// </summary>
	public ResourceStoreItemValue[] item;
	/// <summary>
	/// The number.
	/// </summary>
	public int num;//是个计数器
}
