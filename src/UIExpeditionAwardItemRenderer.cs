/*
 * Renders one reward from a comma-separated string of type, id and amount. Types 7 and 21 are
 * drawn through the nested UIItemItemRenderer and open ItemDescPopup when clicked. Every other
 * type uses the plain icon sprite, resized and scaled.
 */
using UnityEngine;

public class UIExpeditionAwardItemRenderer : UIItemRenderer 
{
	private UISprite icon;
	private UILabel num;
    private UIItemItemRenderer mItem;

	protected override void Start()
	{
		icon = UnityHelper.GetSprite(transform, "Icon");
		num = UnityHelper.GetLabel(transform, "Num");
		mItem = UnityHelper.Get<UIItemItemRenderer>(transform, "ItemItemRender");
        // Hidden until CommitData finds a type 7 or 21 reward.
        mItem.gameObject.SetActive(false);

		UIEventListener.Get(gameObject).onClick = OnClickItem;
		base.Start();
	}

	private void OnClickItem(GameObject go)
	{
		string itemStr = mData as string;
		string[] str = itemStr.Split(',');
        if (str[0] == "7" || str[0] == "21")
        {
		    ItemDescPopup.Show(int.Parse(str[1]));
        }
	}

	protected override void CommitData()
	{
		if(mData != null)
		{
            string itemStr = mData as string;
            string[] str = itemStr.Split(',');
            switch (str[0])
            {
                case "7"://装备
                    XmlEquip xml = XmlModel.Get<XmlEquip>(str[1]);
                    icon.spriteName = xml.item_icon;
                    icon.gameObject.SetActive(false);
                    mItem.gameObject.SetActive(true);
                    mItem.Data = itemStr;
                    break;
                case "21"://符石
                    icon.gameObject.SetActive(false);
                    mItem.gameObject.SetActive(true);
                    // Type 21 is passed as a StoneFuInfoVOListValue holding only the id, while
                    // type 7 gets the raw string.
                    StoneFuInfoVOListValue val = new StoneFuInfoVOListValue();
                    val.itemid = int.Parse(str[1]);
                    mItem.Data = val;
                    break;
                default:
                    icon.width = 80;
                    icon.height = 80;
                    num.transform.localPosition = new Vector3(25, -3);
                    // The sprite name is a fixed prefix plus the type padded to two digits: type 5
                    // gives 35000005 and type 12 gives 35000012.
                    if (int.Parse(str[0]) >= 10)
                    {
                        icon.spriteName = "350000" + str[0];
                    }
                    else
                    {
                        icon.spriteName = "3500000" + str[0];
                    }
                    icon.gameObject.transform.localScale = new Vector3(0.6f, 0.6f);
                    // Types 16 and 17 keep their native pixel size and move the amount label
                    // further right than the default x of 25.
                    if (int.Parse(str[0]) == 16 || int.Parse(str[0]) == 17)
                    {
                        icon.MakePixelPerfect();
                        if (int.Parse(str[0]) == 17)
                        {
                            num.transform.localPosition = new Vector3(43, -3);
                        }
                        else
                        {
                            num.transform.localPosition = new Vector3(33, -3);
                        }
                    }
                    break;
            }
            // The third field is shown as written, whatever the type.
            num.text = str[2];
		}
	}
}
