/// <summary>
/// Holds a cityId and a page number together with an isSelected flag.
/// </summary>
public class PlacePageData
{
    public int cityId;
    public int page;
    public bool isSelected;
}
