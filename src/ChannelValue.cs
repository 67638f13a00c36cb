/// <summary>
/// Plain record of a channel's id, name, host and port, plus flag, state and an isSelected marker.
/// </summary>
public class ChannelValue
{
    public int id;
    public string name;
    public string host;
    public int port;

    /**
    *新手版是1，内功、资源是2，LOL、修改是3，开服活动是4
    *
    */
    public int flag;

    /**
     *0正常，1维护
    */
    public int state;

    public bool isSelected;
}
