/// <summary>
/// Data row mapping a city id and name to an award string.
/// </summary>
public class XmlCityGain
{
	public int city_id;
	public string city_name;
	public string award;
}
