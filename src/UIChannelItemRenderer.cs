/*
 * Draws one channel row from its ChannelValue, and reports a click as Selected only for channels
 * whose state is above zero.
 */
using UnityEngine;

public class UIChannelItemRenderer : UIItemRenderer
{
    /// <summary>
    /// Indexed by flag: 0 shows no text, and 1 and 2 show the two coloured tags.
    /// </summary>
    public static string[] FLAG = new string[] {string.Empty,"[88ffff]New[-]","[ffff00]Hot[-]"};
    public GameObject select;
    public UILabel label;
    public UILabel lbFlag;
    public UISprite normal;   
    public UISprite state;


    private void OnClick()
    {
        if (val.state > 0 && eventHandler != null)
        {
            eventHandler("Selected",mData);
        }
    }

    public ChannelValue val
    {
        get { return mData as ChannelValue; }
    }

    protected override void CommitData()
    {
        if (val != null)
        {
            state.spriteName = "c_" + val.state;

            label.text = val.name;

            // The tag is hidden for unavailable channels and for flag 0.
            lbFlag.transform.parent.gameObject.SetActive(val.state > 0 && val.flag > 0);
            lbFlag.text = FLAG[val.flag];

            // Background sprite "a" marks an available channel and "b" an unavailable one.
            normal.spriteName = val.state > 0 ? "a" : "b";
        }
    }
}
