/// <summary>
/// Combines a level, an XmlFormation and two flags, is0n and isSelecte, with no serialization.
/// </summary>
public class FormationData
{
    public int level;
    public XmlFormation formation;
    public bool is0n;
    public bool isSelecte;
}
