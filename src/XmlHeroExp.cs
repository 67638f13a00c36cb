/*
 * Per-level row whose GetExp reads exp_star as '|'-separated numbers, with star 3 mapped to the
 * first entry.
 */
using System;

public class XmlHeroExp
{
	public int lv;
	public string exp_star;

	public int GetExp(int star)
	{
		string[] exps = exp_star.Split('|');
		// With "10|20|30", star 4 gives 20, star 7 reuses the last value 30, and star 2 gives
		// index -1 and throws.
		if (star - 3 < exps.Length) {
			return int.Parse(exps[star - 3]);
		}
		return int.Parse(exps[exps.Length - 1]);
	}
}
