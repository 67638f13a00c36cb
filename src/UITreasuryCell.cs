/*
 * Draws one treasury map cell. The data setter either reveals the cell or covers it with fog, and
 * the xml setter picks an icon from the element table. ChangeIcon then swaps the icon and fog
 * objects, sets the icon's height and sets its sprite name.
 */
using UnityEngine;

public class UITreasuryCell : MonoBehaviour
{
    public UISprite mIcon;
    public UISprite mFloor;
    public GameObject mFog;
    public bool isHide = false;

    protected XmlTreasuryElement mXml;
    protected TreasuryMapDataValue mData;

    public TreasuryMapDataValue data
    {
        get { return mData; }
        set
        {
            // A cell with cop 1, or with etype 5 or 6, is revealed at once; any other cell is
            // covered with the fog sprite "18".
            mData = value;
            //显示图标
            if (mData.cop == 1 || mData.etype == 5 || mData.etype == 6)
                ClearFog();
            else
                ChangeIcon(18);//迷雾
        }
    }

    public XmlTreasuryElement xml
    {
        get { return mXml; }
        set
        {
            mXml = value;
            if (mXml != null)
            {
                // Types 7 and 9 take their sprite from element_id, and types 1, 2, 3, 10, 11 and
                // 12 from the type number itself; any other type, or a null xml, leaves the icon
                // as it was.
                if (xml.element_type == 7 ||
                    xml.element_type == 9)
                    ChangeIcon(mXml.element_id);
                else if (xml.element_type == 1 || xml.element_type == 2 || xml.element_type == 3 ||
                        xml.element_type == 10 ||
                        xml.element_type == 11 ||
                        xml.element_type == 12)
                    ChangeIcon(mXml.element_type);
            }
        }
    }

    /// <summary>
    /// 清空物品
    /// </summary>
    public void ClearItem()
    {
        mData.Clear();
        ChangeIcon(mData.etype);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void ClearFog()
    {
        // Marks the cell revealed so later checks see cop 1. For example, etype 7 with eid 12 and
        // gdoor 2 shows sprite "12_1", and with any other gdoor it shows "12".
        mData.cop = 1;
        if (mData.etype == 7)//传送门
        {
            ChangeIcon(mData.eid + (mData.gdoor == 2 ? "_1" : string.Empty));
        }
        else if (mData.etype == 8)//加倍奖励
            ChangeIcon(mData.eid);
        else
            ChangeIcon(mData.etype);
    }

    public void ChangeIcon(int type)
    {
        ChangeIcon(type.ToString());
    }

    public void ChangeIcon(string type)
    {
        // "18" is the fog case, which hides the icon and shows mFog; any other name does the
        // reverse.
        if (type == "18")
        {
            mIcon.gameObject.SetActive(false);
            mFog.SetActive(true);
        }
        else
        {
            mIcon.gameObject.SetActive(true);
            mFog.SetActive(false);
        }

        // Sprites "2", "5" and "16" sit at height 40; all others sit at 20.
        if (type == "2" || type == "5" || type == "16")//精英怪处理
            mIcon.transform.localPosition = new Vector3(0, 40);
        else
            mIcon.transform.localPosition = new Vector3(0, 20);

        mIcon.spriteName = type;
        mIcon.MakePixelPerfect();
    }
}
