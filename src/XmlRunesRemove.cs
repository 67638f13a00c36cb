/// <summary>
/// Data row: rune start value, its weight and a removal cost string.
/// </summary>
public class XmlRunesRemove
{
	public int runes_start;
	public int start_weight;
	public string remove_cost;
}
