using UnityEngine;

public class ActTabData : TabData
{
    public int id;//活动id
    /// <summary>
    /// Start and end times are kept as raw strings; nothing here parses them.
    /// </summary>
    public string stime;//活动开启时间
    public string etime;//活动结束时间
    public string desc;//活动描述
}
