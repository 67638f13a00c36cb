/*
 * Holds a skill quality and a '|'-separated level_exp list; GetExp returns the entry at the given
 * level, or 0 past the end.
 */
using System;

public class XmlSkillLevelUp
{
	public string skill_quality;
	public int skill_quality_id;
	public string level_exp;

	public int GetExp(int level)
	{
		string[] exps = level_exp.Split('|');
		// With "0|50|120", level 1 gives 50 and level 3 gives 0; a negative level passes this
		// check and throws on the index.
		if (level < exps.Length) {
			return int.Parse(exps[level]);
		}
		return 0;
	}
}
