/// <summary>
/// Data row holding only a reward string.
/// </summary>
public class XmlInvideReward
{
	public string reward;
}
