/*
 * Data row for a building, with map and title coordinates, menu and skin strings, and open, guide
 * and chapter settings. GetSpriteByLevel reads the skin string to pick the sprite name for a given
 * level, falling back to a fixed default.
 */
using System;

public class XmlBuild
{
	public int id;
	public string key;
	public int x;
	public int y;
	public int title_x;
	public int title_y;
	public int loss;
	public string name;
	public string skin;
	public string menu_skin;
	public string menu;
	public int open_type;
	public int open_point;
	public int guide_step;
	public string desc;
	public int chapter;
	public int chapter_last;
	public int index;
	public int level;

	/// <summary>
	/// Skin is a comma-separated list of level|sprite pairs; the last pair whose level is at most
	/// the given level wins. Example: skin "1|a,5|b,10|c" with level 7 returns "b", and level 0
	/// returns the default.
	/// </summary>
	public string GetSpriteByLevel(int level)
	{
		string str = "building";
		if (skin != string.Empty) {
			string[] skins = skin.Split(',');
			for (int i = 0; i < skins.Length; i++) {
				// Skips empty entries, such as the one a trailing comma leaves.
				if (skins[i] == string.Empty) {
					continue;
				}
				string[] subs = skins[i].Split('|');
				// int.Parse throws if the level part is not a number, and subs[1] throws if an
				// entry has no '|'.
				if (level >= int.Parse(subs[0])) {
					str = subs[1];
				} else {
					// Stops at the first higher threshold, so pairs must be listed in ascending
					// level order or later ones are never reached.
					break;
				}
			}
		}
		return str;
	}
}
