/// <summary>
/// Data row for an NPC hero: id, level, arms, star, quality and image ids.
/// </summary>
public class XmlNpcHero
{
	public int id;
	public int level;
	public string arms;
	public int arms_id;
	public int star;
	public string quality;
	public int quality_id;
	public string head_photo_id;
	public string model_id;
}
