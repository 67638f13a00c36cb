/// <summary>
/// Data row of strings: city id, explanation and place.
/// </summary>
public class XmlPlaceResource
{
	public string city_id;
	public string city_explain;
	public string place;
}
