/// <summary>
/// Data row for one point: its id with layer and dungeon ids, coordinates as a string and as x and
/// y ints, three unlock_ ids, an army id, rewards, scene and music names, npc images, a last flag,
/// a name and a layer number.
/// </summary>
public class XmlMausoleumStrong
{
	public int id;
	public int layer_id;
	public int mausoleum_id;
	public string coordinate;
	public int xPos;
	public int yPos;
	public int unlock_id;
	public int unlock_layer_id;
	public int unlock_mausoleum_id;
	public int army_ids_simple;
	public string rewards;
	public string fire_scene;
	public string fire_music;
	public string npcImg;
	public int isLast;
	public string name;
	public int npcheadimg;
	public int layer_num_client;
}
