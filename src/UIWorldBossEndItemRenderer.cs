/*
 * Draws one end-of-battle reward from a comma-separated string of type, id and count. Equipment
 * (type 7) takes its icon and quality background from the equipment table. Runes (type 21) hide
 * the icon and show a nested item renderer with a rune-quality background. Every other type uses a
 * generic icon named after its type number. Only equipment responds to a click on the icon, which
 * opens its description popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWorldBossEndItemRenderer : UIItemRenderer
{
	private UISprite icon;

	private UILabel num;

	private UISprite border;

	private UISprite bg;

	private UIItemItemRenderer mItem;

	private static Dictionary<string, int> gu;

	/// <summary>
	/// Border, background and nested item start hidden, and CommitData turns on only what each type
	/// needs. The click handler sits on the icon, which is hidden for rune entries, so those cannot
	/// be clicked.
	/// </summary>
	protected override void Start()
	{
		this.icon = UnityHelper.GetSprite(base.transform, "Icon");
		this.num = UnityHelper.GetLabel(base.transform, "Num");
		this.border = UnityHelper.GetSprite(base.transform, "Border");
		this.bg = UnityHelper.GetSprite(base.transform, "Bg");
		this.mItem = UnityHelper.Get<UIItemItemRenderer>(base.transform, "ItemItemRender");
		this.border.gameObject.SetActive(false);
		this.bg.gameObject.SetActive(false);
		this.mItem.gameObject.SetActive(false);
		UIEventListener.Get(this.icon.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
		base.Start();
	}

	private void OnClickItem(GameObject go)
	{
		// The mData string is split again here, and only type 7 uses the id field to open
		// ItemDescPopup. Other types ignore the click.
		string text = this.mData as string;
		string[] array = text.Split(new char[]
		{
			','
		});
		if (array[0] == "7")
		{
			ItemDescPopup.Show(int.Parse(array[1]), null, 1);
		}
	}

	private void OnClickRune(string type, object data)
	{
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			string text = this.mData as string;
			string[] array = text.Split(new char[]
			{
				','
			});
			string a = array[0];
			if (a != null)
			{
				if (!(a == "7"))
				{
					if (!(a == "21"))
					{
						// Generic resources get a fixed 80x80 icon drawn at 0.6 scale, with the
						// count label placed to its left.
						this.icon.width = 80;
						this.icon.height = 80;
						this.num.transform.localPosition = new Vector3(-30f, -3f);
						// The type number is padded to eight digits: type 5 gives 35000005 and
						// type 16 gives 35000016.
						if (int.Parse(array[0]) >= 10)
						{
							this.icon.spriteName = "350000" + array[0];
						}
						else
						{
							this.icon.spriteName = "3500000" + array[0];
						}
						this.icon.gameObject.transform.localScale = new Vector3(0.6f, 0.6f);
						// For types 16 and 17, MakePixelPerfect resizes the icon to its sprite's
						// own size, overriding the 80x80 set above.
						if (int.Parse(array[0]) == 16 || int.Parse(array[0]) == 17)
						{
							this.icon.MakePixelPerfect();
							if (int.Parse(array[0]) == 17)
							{
								this.num.transform.localPosition = new Vector3(-30f, -3f);
							}
							else
							{
								this.num.transform.localPosition = new Vector3(-30f, -3f);
							}
						}
						this.border.gameObject.SetActive(false);
						this.bg.gameObject.SetActive(false);
					}
					else
					{
						this.border.gameObject.SetActive(false);
						this.icon.gameObject.SetActive(false);
						this.mItem.gameObject.SetActive(true);
						// The nested renderer takes a value object that carries only the item id.
						// The background name comes from the rune's quality_id, for example bg_3.
						StoneFuInfoVOListValue stoneFuInfoVOListValue = new StoneFuInfoVOListValue();
						stoneFuInfoVOListValue.itemid = int.Parse(array[1]);
						this.mItem.Data = stoneFuInfoVOListValue;
						this.bg.gameObject.SetActive(true);
						XmlRunesEquip xmlRunesEquip = XmlModel.Get<XmlRunesEquip>(int.Parse(array[1]));
						this.bg.spriteName = "bg_" + xmlRunesEquip.quality_id;
					}
				}
				else
				{
					// The equipment lookup here passes the id as the raw string field instead of
					// parsing it.
					XmlEquip xmlEquip = XmlModel.Get<XmlEquip>(array[1]);
					this.icon.spriteName = xmlEquip.item_icon;
					this.border.gameObject.SetActive(true);
					this.bg.gameObject.SetActive(true);
					this.bg.spriteName = "bg_" + xmlEquip.quality_id;
				}
			}
			// The count is the third field for all types.
			this.num.text = array[2];
		}
	}
}
