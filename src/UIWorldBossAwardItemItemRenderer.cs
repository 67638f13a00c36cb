/*
 * Draws one reward entry from an underscore-separated string of type, id and count. Type 7 takes
 * its icon from the equipment table by id, every other type builds an icon name from its type
 * number, and the third field is shown as the count.
 */
using System;
using UnityEngine;

public class UIWorldBossAwardItemItemRenderer : UIItemRenderer
{
	private UISprite mSprIcon;

	private UILabel mLblNum;

	protected override void Start()
	{
		this.mSprIcon = UnityHelper.GetSprite(base.transform, "icon");
		this.mLblNum = UnityHelper.GetLabel(base.transform, "Num");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			string text = this.mData.ToString();
			string[] array = text.Split(new char[]
			{
				'_'
			});
			if (int.Parse(array[0]) == 7)
			{
				this.mSprIcon.spriteName = XmlModel.Get<XmlEquip>(int.Parse(array[1])).item_icon.ToString();
			}
			else if (int.Parse(array[0]) < 10)
			{
				this.mSprIcon.spriteName = "3500000" + array[0];
			}
			else
			{
				this.mSprIcon.spriteName = "350000" + array[0];
			}
			this.mLblNum.text = array[2];
		}
	}
}
