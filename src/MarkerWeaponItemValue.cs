/*
 * Row data for a weapon market entry: a list of weapon values and an isLight flag that defaults to
 * 0.
 */
using System.Collections.Generic;

public class MarkerWeaponItemValue
{
	public List<PweaponListValue> mItemList ;
    public int  isLight = 0;
}
