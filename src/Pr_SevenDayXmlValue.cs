public class DayBtnValue
{
    /// <summary>
    /// Marks an index or page that has not been set.
    /// </summary>
    public const int NIL = -1;

    /// <summary>
    /// 第几张
    /// </summary>
    public int index;

    public int page;

    public bool isSelect;

    public bool isRedPoint;

    /// <summary>
    /// true 可以点击  false 无法点击
    /// </summary>
    public bool isEnable;

    /// <summary>
    /// A new button starts unselected, with no red point, and clickable.
    /// </summary>
    public DayBtnValue(int index = NIL, int page = NIL)
    {
        this.index = index;
        this.page = page;

        this.isSelect = false;
        this.isRedPoint = false;
        this.isEnable = true;
    }
}

/// <summary>
/// 判断是否是红点
/// </summary>
public class RewardValue
{
    /// <summary>
    /// 倍率
    /// </summary>
    public int ratio;

    /// <summary>
    /// >1时红点
    /// </summary>
    public int finish;

    public bool isEnable;

    public XmlSevenTasks xml;

    /// <summary>
    /// isEnable defaults to true; ratio and finish start at 0 until they are set.
    /// </summary>
    public RewardValue(XmlSevenTasks xml, bool isEnable = true)
    {
        this.xml = xml;
        this.isEnable = isEnable;
    }
}
