/*
 * Describes one world city from its XmlBuild entry and its WorldCityValue: icon, name, a place
 * tier, loss percentage and current buff. Each Show creates a new instance. SetData must run
 * before InvalidNow, because CommitData reads mXml and mData without null checks. A click anywhere
 * on the popup removes it through PopupManager.
 */
using System;
using UnityEngine;

public class WorldDescPopup : UIAutoCommitBehaviour
{
	private UISprite mIcon;

	private UILabel mLbName;

	private UILabel mLbPlace;

	private UILabel mLbBuff;

	private UIBuffItemRenderer mBuff;

	/// <summary>
	/// Not read or written by any code in this class.
	/// </summary>
	private int mColdTime;

	private WorldCityValue mData;

	private XmlBuild mXml;

	protected override void Start()
	{
		this.mIcon = UnityHelper.GetSprite(base.transform, "Icon");
		this.mLbName = UnityHelper.GetLabel(base.transform, "lbName");
		this.mLbPlace = UnityHelper.GetLabel(base.transform, "lbPlace");
		this.mLbBuff = UnityHelper.GetLabel(base.transform, "lbBuff");
		this.mBuff = UnityHelper.Get<UIBuffItemRenderer>(base.transform, "BuffItemRender");
		UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.Close);
		base.Start();
	}

	protected override void CommitData()
	{
		this.mIcon.spriteName = this.mXml.skin;
		Vector3 localPosition = UnityHelper.GetObject(base.transform, "Icon").transform.localPosition;
		// This subtracts title_y from the icon's current position rather than from a fixed base,
		// so a second commit would move the icon down again.
		UnityHelper.GetObject(base.transform, "Icon").transform.localPosition = new Vector3(localPosition.x, localPosition.y - this.mXml.title_y, localPosition.z);
		this.mLbName.text = this.mXml.name;
		int num;
		// open_point maps to tiers 0 to 3 at thresholds 30, 60 and 80. For example, 65 gives tier
		// 2 and the text key place_city2.
		if (this.mXml.open_point >= 80)
		{
			num = 3;
		}
		else if (this.mXml.open_point >= 60)
		{
			num = 2;
		}
		else if (this.mXml.open_point >= 30)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		this.mLbPlace.text = string.Concat(new object[]
		{
			XmlModel.GetLanguage("place_city" + num),
			"\n",
			XmlModel.GetLanguage("place_binglisunhao"),
			this.mXml.loss,
			"%"
		});
		// buff_id is a string key for the buff table. A non-empty value is also parsed as an int
		// for the buff icon, so it must be numeric.
		if (!string.IsNullOrEmpty(this.mData.buff_id))
		{
			XmlCityBuff xmlCityBuff = XmlModel.Get<XmlCityBuff>(this.mData.buff_id);
			this.mLbBuff.text = xmlCityBuff.effect_name + "\n" + xmlCityBuff.effect_explain;
			EquipBuffValue equipBuffValue = new EquipBuffValue();
			equipBuffValue.buff_id = int.Parse(this.mData.buff_id);
			equipBuffValue.ctime = this.mData.buff_time;
			this.mBuff.SetData(equipBuffValue, BuffType.CITY);
		}
		else
		{
			// With no buff, the buff icon is hidden and the label shows the no-buff text instead.
			this.mBuff.gameObject.SetActive(false);
			this.mLbBuff.text = XmlModel.GetLanguage("place_nonebuff");
		}
	}

	public void Close(GameObject go = null)
	{
		PopupManager.RemovePopup(base.gameObject, true);
	}

	public void SetData(XmlBuild xml, WorldCityValue data)
	{
		this.mData = data;
		this.mXml = xml;
	}

	public static void Show(XmlBuild xml, WorldCityValue data)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(AssetManager.LoadAtModule("WorldDescPopup", "World"));
		// The third argument is false here, while the world boss popups pass true.
		PopupManager.AddPopup(gameObject, true, false, null);
		WorldDescPopup component = gameObject.GetComponent<WorldDescPopup>();
		component.SetData(xml, data);
		component.InvalidNow();
	}
}
