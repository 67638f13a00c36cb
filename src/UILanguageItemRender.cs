/*
 * Draws one language choice. The flag and the selection marker stay hidden until data arrives, and
 * a click is reported as Select with the language's XML entry rather than the item's
 * LanguageValue.
 */
using UnityEngine;

public class UILanguageItemRender : UIItemRenderer 
{
	private UISprite mFlag;
	private UISprite mSelect;
	protected override void Start()
	{		
		mFlag = gameObject.GetComponent<UISprite>();
		mFlag.enabled = false;
		mSelect = UnityHelper.GetSprite(transform, "select");
		mSelect.enabled = false;
		base.Start();
	}

	protected override void CommitData()
	{
		if (mData != null)
		{
			LanguageValue value = mData as LanguageValue;
			mFlag.spriteName = value.xml.img;
			mFlag.enabled = true;
			mSelect.enabled = value.isSelect;
			UnityHelper.GetLabel(transform, "name").text = value.xml.name;
		}
	}

	private void OnClick()
	{
		if (eventHandler != null)
		{
			eventHandler("Select", (mData as LanguageValue).xml);
		}
	}
}
