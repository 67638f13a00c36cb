/// <summary>
/// Wraps a HeroValue with several bool flags and a type. The constructor sets isChangeHead, isDrag
/// and isTraning to false.
/// </summary>
public class GeneralsItemValue
{
    public HeroValue hero;
    public bool isSelected;
    public bool isOn;
    public bool isChangeHead;
    public bool isDrag;
    public int type;
    public bool isTraning;
    public GeneralsItemValue() 
    {
        isChangeHead = false;
        isDrag = false;
        isTraning = false;
    }
}
