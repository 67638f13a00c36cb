/// <summary>
/// Data row: resource id and model, output type and quantity, and seize time.
/// </summary>
public class XmlPlaceOutput
{
	public int resources_id;
	public string resources_model;
	public string output_type;
	public int output_quantity;
	public int seize_time;
}
