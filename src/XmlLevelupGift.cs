/*
 * Per-level gift row; gift splits levelup_gift on '_' on every read, so "a_b" gives two entries.
 */
using System;

public class XmlLevelupGift
{
	public int level;
	public string levelup_gift;

	public string[] gift {
		get {
			return levelup_gift.Split('_');
		}
	}
}
