using UnityEngine;


/// <summary>
/// 武将符文装备列表-套装
/// </summary>
public class GeneralsRunesEquipSuit
{
	/// <summary>
	/// 符文套装ID
	/// </summary>
	public int runesSuitId;

	/// <summary>
	/// 符文数目
	/// </summary>
	public int runesNum;
}
