/*
 * Draws one chat line in either a self or an other layout, chosen by isSelf. BuildMessage points
 * the cur fields at the active layout's widgets and fills them from a ChatValue. Setting Data
 * marks the renderer invalid so CommitData rebuilds it, and the resulting label size becomes the
 * item's actual size for layout. Clicking the other player's head reports the sender, and clicking
 * an item link opens its description.
 */
using System;
using UnityEngine;

public class UIChatMessageRender : UIActualSizeItemRenderer
{
	/// <summary>
	/// NGUI color tags indexed by channel id, paired with ChatController.FM to build the channel
	/// prefix.
	/// </summary>
	static string[] CL = new string[] { 
		"[ffffff]", 
		"[00ff00]", 
		"[0088ff]", 
		"[ff00ff]", 
		"[ff0000]", 
		"[ff0000]", 
		"[666666]", 
	};

    public GameObject other;
    public GameObject otherBG;
    public UILabel otherMsg;
    public UILabel otherName;
    public UILabel otherFM;
	public UISprite otherHead;

    public GameObject self;
    public GameObject selfBG;
    public UILabel selfMsg;
    public UILabel selfName;
    public UILabel selfFM;
	public UISprite selfHead;

    private UILabel curMsg;
    private BoxCollider curBox;
    private UILabel curName;
    private UILabel curFM;
    private GameObject curBG;
	private UISprite curHead;

    private bool isSelf;

	// 点击名字
	private void OnClickName()
	{
		// Names in system channels 4 and 5 are not clickable.
		ChatValue cv = mData as ChatValue;
		// 如果本身不是系统类型
		if (eventHandler != null && cv.channelId != 4 && cv.channelId != 5)
		{
			eventHandler("ClickName", cv.data);
		}
	}
	// 点击道具
	private void OnClickItem(GameObject go)
	{
		string url = curMsg.GetUrlAtPosition(UICamera.lastWorldPosition);
		if (url != null)
		{
			// Only links with three colon-separated parts are used, and the third part is parsed
			// as the item id.
			string[] parts = url.Split(':');
			if (parts.Length == 3)
			{
				ItemDescPopup.Show(int.Parse(parts[2]), null);
			}
		}
	}

	#region 辅助方法

	protected void BuildMessage(ChatValue value)
	{
		other.SetActive(!isSelf);
		self.SetActive(isSelf);

        if(isSelf)
        {
            curMsg = selfMsg;
            curName = selfName;
            curFM = selfFM;
            curBG = selfBG;
			curHead = selfHead;
        }
        else
        {
            curMsg = otherMsg;
            curName = otherName;
            curFM = otherFM;
            curBG = otherBG;
			curHead = otherHead;

			EventDelegate.Add(otherHead.transform.parent.GetComponent<UIButton>().onClick, OnClickName);
        }

		curBox = curMsg.GetComponent<BoxCollider>();
		UIEventListener.Get(curMsg.gameObject).onClick = OnClickItem;
		
		// Only rows with an even index show the background, which gives alternating stripes.
		curBG.SetActive(value.index % 2 == 0);
		
		if( value.data == null )
			curHead.spriteName = "h11000046";
		else
			curHead.spriteName = "h" + value.data.avatarId;

		int channel = value.channelId;
		// Both tables are bounds-checked, so an unknown channel gets no prefix.
		if (channel >= 0 && channel < CL.Length && ChatController.FM != null && channel < ChatController.FM.Length)
			curFM.text = CL[channel] + ChatController.FM[channel] + "[-]";
		else
			curFM.text = string.Empty;

		// 如果是公告和系统，不显示双方

		if( value.channelId == 4 || value.channelId == 5 )
		{
			curName.text = string.Empty;
		}
		else
		{
			string szName = string.Empty;
			// 不是自己
			if (!isSelf)
			{
				szName += NGUIText.EscapeSymbols(value.playerName);
			}
			curName.text = szName;
		}

		if (value.showinfo != null)
		{
			string[] parts = value.showinfo.Split(':');
			if (parts.Length == 3)
			{
				XmlEquip ie = XmlModel.Get<XmlEquip>(parts[2]);
				// A shared item becomes a quality-colored url link to the showinfo string, and the
				// collider is enabled so OnClickItem can fire.
				curMsg.text = ColorConfig.QulityStr[ie.quality_id] + "[url=" + value.showinfo + "][" + ie.item_name + "]"+ "[-]" + "[-]";
				curBox.enabled = true;
			}
			curMsg.MakePixelPerfect();
		}
		else
		{
			curBox.enabled = false;
			// System and notice text keeps its markup; player text is escaped.
			string msg = (value.channelId == 4 || value.channelId == 5) ? value.msg : NGUIText.EscapeSymbols(value.msg);
			curMsg.text = "[666666]" + msg + "[-]";
			curMsg.MakePixelPerfect();
			curMsg.GetComponent<UIAddSpriteAtLabel>().Refresh();
		}

        mActualWidth = curMsg.width;
		// The height adds 58 to the label height for the rest of the row.
		mActualHeight = curMsg.height + 58;
	}

	#endregion

	#region 覆盖方法

	public override object Data
	{
		get { return mData; }
		// Setting data only flags the renderer; the rebuild happens in CommitData.
		set { mData = value; mInvalidate = true; }
	}

	protected override void CommitData()
	{
		ChatValue value = mData as ChatValue;
		if (value != null)
		{
			BuildMessage(value);
		}
	}

	#endregion
}
