/*
 * Builds the item detail panel from whatever payload a caller hands in. SetData sorts the payload
 * (an int id, an ItemValue or a CommonRewardValue) into an XmlEquip record or a bare int id,
 * stores the button mode, and calls InvalidNow. CommitData then sets the buttons and stacks
 * description rows into the scroll view; every AddLabel overload feeds one row builder that shares
 * mHeight as a running offset. RefreshScrollList and OnStopScroll show or hide the up and down
 * arrows from the content height and the view height. Button clicks go to eventHandler as a
 * command string plus the stored data, except in mode 1, which closes the popup.
 */
using UnityEngine;

public class ItemDescView : UIAutoCommitBehaviour
{
	public TypeEventHandler eventHandler;
	/// <summary>
	/// Indexed by property idx in CommitData, so idx must lie in 0..4. Index 0 holds an empty
	/// string, so an entry with idx 0 gives a row with no type text. The language lookups run once,
	/// when each component instance is created.
	/// </summary>
	protected readonly string[] EQUIP_NATURE = new string[] {"", XmlModel.GetLanguage("bag_miss"), XmlModel.GetLanguage("bag_hit"), XmlModel.GetLanguage("bag_crit"), XmlModel.GetLanguage("bag_cat")};
	protected UILabel mLbName;
	protected UILabel mLbLevel;
	protected UILabel mLbQuality;
	protected UIScrollView mDescPanel;
	protected UILabel mLbPrice;
	protected UIGrid mGrid;
	protected UIButton mBtnUse;
	protected UIButton mBtnSell;
	protected UILabel mLbUse;
	protected GameObject mUpArrow, mDownArrow;
	/// <summary>
	/// Button mode, 0 to 4, set by SetData. CommitData and OnUse both branch on it. Any other value
	/// leaves the buttons as they were.
	/// </summary>
	protected int mType;
	/// <summary>
	/// Payload passed to eventHandler. SetData may replace a rune reward with its int id.
	/// </summary>
	protected object mData;
	protected GameObject mDescPrefab;
	/// <summary>
	/// Y offset where the next row goes. Each row adds to it and ClearDesc resets it to 0.
	/// </summary>
	protected float mHeight;
	/// <summary>
	/// Null when the payload resolves to no equip record. CommitData then tries the rune branch or
	/// blanks the panel.
	/// </summary>
	protected XmlEquip mXml;
	
	/// <summary>
	/// Panel position at Start. ClearDesc springs back to it and OnStopScroll treats it as the
	/// scroll top.
	/// </summary>
	private Vector3 mStartPosition;
	/// <summary>
	/// Content height measured at the last RefreshScrollList, used for the bottom test in
	/// OnStopScroll.
	/// </summary>
	private float mListHeight;
	/// <summary>
	/// Visible height of the panel, read once in Start.
	/// </summary>
	private float mPanelHeight;
	
	protected override void Start()
	{
		mDescPrefab = AssetManager.LoadAtControls("ItemDescLabel");
		
		mLbName = UnityHelper.GetLabel(transform, "lbName");
		mLbLevel = UnityHelper.GetLabel(transform, "lbLevel");
		mLbQuality = UnityHelper.GetLabel(transform, "lbQuality");
		
		mDescPanel = UnityHelper.Get<UIScrollView>(transform, "Desc");
		// Re-evaluates the arrows every time a drag or spring comes to rest.
		mDescPanel.onStoppedMoving = OnStopScroll;
		// Must be read before any scrolling moves the panel, because it serves as the top
		// reference.
		mStartPosition = mDescPanel.transform.localPosition;
		mPanelHeight = mDescPanel.GetComponent<UIPanel>().GetViewSize().y;
		mUpArrow = UnityHelper.GetObject(transform, "up");
		mDownArrow = UnityHelper.GetObject(transform, "down");
		
		mLbPrice = UnityHelper.GetLabel(transform, "lbPrice");
		mGrid = UnityHelper.Get<UIGrid>(transform, "Grid");
		mBtnUse = UnityHelper.GetButton(mGrid.transform, "btnUse");
		mLbUse = UnityHelper.GetLabel(mBtnUse.transform, "Label");
		EventDelegate.Add(mBtnUse.onClick, OnUse);
		mBtnSell = UnityHelper.GetButton(mGrid.transform, "btnSell");
		// The Sell caption is fixed here, while the Use caption changes per mode in CommitData.
		UnityHelper.GetLabel(mBtnSell.transform, "Label").text = XmlModel.GetLanguage("bag_sell");
		EventDelegate.Add(mBtnSell.onClick, OnSell);
		// CommitData relies on the widgets and the row prefab looked up above, so base.Start comes
		// last.
		base.Start();
	}

	protected override void CommitData()
	{
		// Mode table: 0 shows no buttons; 1 shows Use only, captioned bag_close; 2 shows Use and
		// Sell, captioned bag_use; 3 shows Use and Sell, captioned bag_get; 4 shows Use only,
		// captioned bag_down. Reposition re-lays the grid so a hidden button leaves no gap.
		if(mType == 0)
			{
			mBtnUse.gameObject.SetActive(false);
			mBtnSell.gameObject.SetActive(false);
		}
		else if(mType == 1)
		{
			mBtnUse.gameObject.SetActive(true);
			mBtnSell.gameObject.SetActive(false);
			mGrid.Reposition();
			mLbUse.text = XmlModel.GetLanguage("bag_close");
		}
		else if(mType == 2)
		{
			mBtnUse.gameObject.SetActive(true);
			mBtnSell.gameObject.SetActive(true);
			mGrid.Reposition();
			mLbUse.text = XmlModel.GetLanguage("bag_use");
		}
		else if(mType == 3)
		{
			mBtnUse.gameObject.SetActive(true);
			mBtnSell.gameObject.SetActive(true);
			mGrid.Reposition();
			mLbUse.text = XmlModel.GetLanguage("bag_get");
		}
		else if(mType == 4)
		{
			mBtnUse.gameObject.SetActive(true);
			mBtnSell.gameObject.SetActive(false);
			mGrid.Reposition();
			mLbUse.text = XmlModel.GetLanguage("bag_down");
		}
		
		// Removes the previous rows and zeroes mHeight, so the new rows start at the top.
		ClearDesc();
		
		// This is null for int and CommonRewardValue payloads; the equip branch then falls back to
		// the static XML values.
		ItemValue itemValue = mData as ItemValue;
		if(mXml != null)
		{
			// QulityStr, indexed by quality_id, opens a colour tag, and "[-]" closes it.
			string name = ColorConfig.QulityStr[mXml.quality_id] + mXml.item_name + "[-]";
			mLbName.text = name;
			mLbQuality.text = ColorConfig.QulityStr[mXml.quality_id] + mXml.quality + "[-]";
			mLbLevel.text = string.Empty;
			
			// Any other item_type adds no rows, but the name, quality and grid are still shown.
			switch(mXml.item_type)
			{
			case 0:
				//item_type=0 物品类型
				AddDescLabel(XmlModel.GetLanguage("bag_wupinmiaoshu") + mXml.description, "[220e05]", 22, 3f);
				break;
			case 1:
				//item_type=1 装备类型
				if(itemValue != null)
				{
					// The level label appears only for a concrete item instance; every other
					// branch leaves it empty.
					mLbLevel.text = "[ffff00]Lv." + itemValue.intensifyLv + "[-]";
					// Strengthen data is keyed by the same item_id. It supplies the per-level
					// increment applied to each base stat below.
					XmlStrengthen xmlStrengthen = XmlModel.Get<XmlStrengthen>(itemValue.item_id);
					AddLabel(XmlModel.GetLanguage("bag_dengjixianzhi"), mXml.limit_lv, "[ffffff]", 22, 3f);
					AddLabel(XmlModel.GetLanguage("bag_zhiyexianzhi"), CheckCareer(mXml.careers), "[ffffff]", 22, 3f);
					AddTitleLabel(XmlModel.GetLanguage("bag_zhuyaoshuxing"), "[faf196]", 24, 3f);
					// A stat row appears only when the item's base value is positive. The shown
					// value is increment × intensifyLv + base; for example, base 100, increment 12
					// and level 3 give 136.
					if(itemValue.equip_phy_att > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_phy_att"), xmlStrengthen.equip_phy_att * itemValue.intensifyLv + itemValue.equip_phy_att, "[ff6600]", 22, 3f);
					}
					if(itemValue.equip_phy_def > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_phy_def"), xmlStrengthen.equip_phy_def * itemValue.intensifyLv + itemValue.equip_phy_def, "[ff6600]", 22, 3f);
					}
					if(itemValue.equip_magic_att > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_magic_att"), xmlStrengthen.equip_magic_att * itemValue.intensifyLv + itemValue.equip_magic_att, "[ff6600]", 22, 3f);
					}
					if(itemValue.equip_magic_def > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_magic_def"), xmlStrengthen.equip_magic_def * itemValue.intensifyLv + itemValue.equip_magic_def, "[ff6600]", 22, 3f);
					}
					if(itemValue.equip_hp > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_hp"), xmlStrengthen.equip_hp * itemValue.intensifyLv + itemValue.equip_hp, "[ff6600]", 22, 3f);
					}
					// One row per random property, labelled through EQUIP_NATURE and showing the
					// raw number.
					for(int i = 0;i < itemValue.property.Length; i++)
					{
						AddLabel(EQUIP_NATURE[itemValue.property[i].idx], itemValue.property[i].num, "[ffffff]", 22, 3f);
					}
					// Extra attributes from wash_finall get a title row when the array exists,
					// even if it is empty.
					if(itemValue.wash_finall != null)
					{
						AddTitleLabel(XmlModel.GetLanguage("bag_ewaishuxing"),"[faf196]",24,3f);
						for(int i = 0;i < itemValue.wash_finall.Length; i++)
						{
							// cv 2 looks up XmlEnchantSkill and multiplies the parsed value by 10,
							// so "25" shows 250. cv 1 looks up XmlEnchant and uses integer
							// division by 10 with a percent sign, so "25" shows 2%. Other cv
							// values add nothing. The value must parse as an int.
							if(itemValue.wash_finall[i].cv == 2)
							{
								XmlEnchantSkill xmlSkill = XmlModel.Get<XmlEnchantSkill>(itemValue.wash_finall[i].type);
								AddLabel(xmlSkill.description, int.Parse(itemValue.wash_finall[i].value)*10, "[0088ff]", 22, 3f);
							}
							else if(itemValue.wash_finall[i].cv == 1)
							{
								XmlEnchant xmlSkill = XmlModel.Get<XmlEnchant>(itemValue.wash_finall[i].type);
								AddLabel(xmlSkill.description, int.Parse(itemValue.wash_finall[i].value)/10+"%", "[0088ff]", 22, 3f);
							}
						}
					}
				} 
				else
				{
					// Without an instance, only the XML base stats are shown, with no
					// strengthening and no level.
					AddLabel(XmlModel.GetLanguage("bag_dengjixianzhi"), mXml.limit_lv, "[ffffff]", 22, 3f);
					AddLabel(XmlModel.GetLanguage("bag_zhiyexianzhi"), CheckCareer(mXml.careers), "[ffffff]", 22, 3f);
					AddTitleLabel(XmlModel.GetLanguage("bag_zhuyaoshuxing"), "[faf196]", 24, 3f);
					if(mXml.equip_phy_att > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_phy_att"), mXml.equip_phy_att, "[ff6600]", 22, 3f);
					}
					if(mXml.equip_phy_def > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_phy_def"), mXml.equip_phy_def, "[ff6600]", 22, 3f);
					}
					if(mXml.equip_magic_att > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_magic_att"), mXml.equip_magic_att, "[ff6600]", 22, 3f);
					}
					if(mXml.equip_magic_def > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_magic_def"), mXml.equip_magic_def, "[ff6600]", 22, 3f);
					}
					if(mXml.equip_hp > 0)
					{
						AddLabel(XmlModel.GetLanguage("bag_hp"), mXml.equip_hp, "[ff6600]", 22, 3f);
					}
				}
				break;
			case 2:
				//item_type=2 将领类型
				AddLabel(XmlModel.GetLanguage("bag_pinzhixianzhi"), ColorConfig.QulityStr[mXml.general_quality_id]+string.Format(XmlModel.GetLanguage("bag_wujiangji"), mXml.general_quality)+"[-]", "[ffffff]", 22, 3f);
				AddLabel(XmlModel.GetLanguage("bag_zhiyexianzhi"), CheckCareer(mXml.careers), "[ffffff]", 22, 3f);
				AddDescLabel(XmlModel.GetLanguage("bag_jinengmiaoshu")+mXml.description, "[220e05]", 22, 3f);
				break;
			case 3:
				//item_type=3 书类
				if (itemValue != null)
					AddLabel(XmlModel.GetLanguage("bag_shuliang"), itemValue.num.ToString(), "[ffffff]", 22, 3f);
				AddDescLabel(XmlModel.GetLanguage("bag_wupinmiaoshu") + mXml.description, "[220e05]", 22, 3f);
				break;
			case 4:
				//item_type=4 资源类型
				if (itemValue != null)
					AddLabel(XmlModel.GetLanguage("bag_shuliang"), itemValue.num.ToString(), "[ffffff]", 22, 3f);
				AddDescLabel(XmlModel.GetLanguage("bag_wupinmiaoshu") + mXml.description, "[220e05]", 22, 3f);
				break;
			}	
			// Re-enables the grid, which the fallback branch below may have hidden on an earlier
			// call.
			mGrid.gameObject.SetActive(true);
		}
		else if(mData is int && (int)mData > 37000000)
		{
			XmlRunesEquip runesEquip = XmlModel.Get("XmlRunesEquip", (int)mData) as XmlRunesEquip;
			string name = ColorConfig.QulityStr[runesEquip.quality_id] + runesEquip.item_name + "[-]";
			mLbName.text = name;
			mLbQuality.text = ColorConfig.QulityStr[runesEquip.quality_id] + runesEquip.quality + "[-]";
			mLbLevel.text = string.Empty;
			// The suit comes from the rune's belong_suit and yields two rows: the suit name and
			// the suit description.
			XmlRunesSuit runesSuit = XmlModel.Get("XmlRunesSuit", runesEquip.belong_suit) as XmlRunesSuit;
			AddDescLabel(XmlModel.GetLanguage("generalsHeroPopu_runes_suit") + runesSuit.suit_name, "[220e05]", 22, 3f);
			AddDescLabel(XmlModel.GetLanguage("generalsHeroPopu_runes_suit_info") + runesSuit.suit_describe, "[220e05]", 22, 3f);
		}
		else
		{
			mLbName.text = string.Empty;
			mLbQuality.text = string.Empty;
			mLbLevel.text = string.Empty;
			mLbPrice.gameObject.SetActive(false);
			mGrid.gameObject.SetActive(false);
		}
		// Runs after the rows are added, so the bounds include the new content.
		RefreshScrollList();
	}

	/// <summary>
	/// Builds the career text. In sprite mode each entry is wrapped as " #x# " and appended, so
	/// ["1","3"] gives " #1#  #3# ". The test reads careers[0] on every pass, so an empty first
	/// entry returns Arms(90) at once. Otherwise entries are joined by ", " through XmlHero.Arms.
	/// An empty array returns Arms(90) in both modes.
	/// </summary>
	protected string CheckCareer(string[] careers, bool isSprite = true)
	{
		if(isSprite)
		{
			if(careers.Length > 0)
			{
				string name = string.Empty;
				for(int i = 0; i < careers.Length; i++)
				{
					if(careers[0] != string.Empty)
					{
						name += " #" +careers[i] + "# ";
					}
					else
					{
						return XmlHero.Arms(90);
					}
				}
				return name;
			}
		}
		else
		{
			if(careers.Length > 0)
			{
				string name = XmlHero.Arms(careers[0]);
				for(int i = 1; i < careers.Length; i++)
				{
					name += ", " + XmlHero.Arms(careers[i]);
				}
				return name;
			}
		}
		return XmlHero.Arms(90);
	}
	
	
	/// <summary>
	/// A title-only row: the type, value and desc slots are empty strings, but each still gets its
	/// colour wrapper.
	/// </summary>
	protected void AddTitleLabel(string title, string typeColor = "[faf196]", int fontSize = 24, float padding = 3f)
	{
		AddLabel(string.Empty,  string.Empty, title, string.Empty, typeColor, fontSize, padding);
	}
	
	/// <summary>
	/// A description-only row, built the same way with only desc filled.
	/// </summary>
	protected void AddDescLabel(string desc, string typeColor = "[220e05]", int fontSize = 22, float padding = 3f)
	{
		AddLabel(string.Empty,  string.Empty, string.Empty, desc, typeColor, fontSize, padding);
	}

	protected void AddLabel(string type, int value, string typeColor = "[ffffff]", int fontSize = 22, float padding = 3f)
	{
		AddLabel(type, value.ToString(), string.Empty, string.Empty, typeColor, fontSize, padding);
	}
	
	protected void AddLabel(string type, string value, string typeColor = "[ffffff]", int fontSize = 22, float padding = 3f)
	{
		AddLabel(type, value, string.Empty, string.Empty, typeColor, fontSize, padding);
	}
	
	/// <summary>
	/// The single row builder behind every overload. It parents a prefab copy to the scroll panel
	/// at y = -mHeight, so rows stack downward in call order. The type text is always coloured
	/// [220e05]; value, title and desc use typeColor. After SetData sizes the row, mHeight grows by
	/// its height plus padding: a 30-high first row with padding 3 puts the next row at y -33.
	/// </summary>
	protected void AddLabel(string type, string value, string title, string desc, string typeColor, int fontSize, float padding)
	{
		GameObject go = Instantiate<GameObject>(mDescPrefab);
		go.transform.parent = mDescPanel.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(0f, -mHeight);
		UIItemDescLabel itemDescLabel = go.GetComponent<UIItemDescLabel>();
		itemDescLabel.SetData("[220e05]" + type + "[-]", typeColor + value + "[-]", typeColor + title + "[-]", typeColor + desc + "[-]", fontSize);
		mHeight += itemDescLabel.size.y + padding;
	}
	
	protected void ClearDesc()
	{
		// The true argument includes inactive rows, so hidden rows are removed as well.
		UIItemDescLabel[] allLabels = mDescPanel.GetComponentsInChildren<UIItemDescLabel>(true);
		foreach(UIItemDescLabel label in allLabels)
		{
			Destroy(label.gameObject);
		}
		
		mHeight = 0f;
		
		// Springs the panel back to its start position, so a fresh list is not left scrolled.
		SpringPanel.Begin(mDescPanel.gameObject, mStartPosition, 10f);
	}
	
	void RefreshScrollList()
	{
		// The panel is reset before measuring, so the bounds describe the whole list. The down
		// arrow appears only when the content is taller than the view; the up arrow is off because
		// the list sits at the top.
		mDescPanel.ResetPosition();
		mListHeight = mDescPanel.bounds.size.y;
		if(mListHeight > mPanelHeight)
		{
			mDownArrow.SetActive(true);
		}
		else
		{
			mDownArrow.SetActive(false);
		}
		mUpArrow.SetActive(false);
	}
	
	/// <summary>
	/// At or below the start y counts as the top. At or above start y + mListHeight − mPanelHeight
	/// counts as the bottom; for example, with start 0, list 500 and view 300, the bottom is y ≥
	/// 200. Anything in between shows both arrows.
	/// </summary>
	void OnStopScroll()
	{
		if(mDescPanel.transform.localPosition.y <= mStartPosition.y)
		{
			mUpArrow.SetActive(false);
			mDownArrow.SetActive(true);
		}
		else if(mDescPanel.transform.localPosition.y >= mListHeight - mPanelHeight + mStartPosition.y)
		{
			mUpArrow.SetActive(true);
			mDownArrow.SetActive(false);
		}
		else
		{
			mUpArrow.SetActive(true);
			mDownArrow.SetActive(true);
		}
	}
	
	/// <summary>
	/// Mode 1 only closes the popup. Modes 2, 3 and 4 send UseItem, GetItem or TurnDownItem with
	/// mData. Mode 0, or a missing handler, does nothing.
	/// </summary>
	void OnUse()
	{
		if(mType == 1)
		{
			PopupManager.RemovePopup(gameObject, true);
		}
		else if(eventHandler != null)
		{
			if(mType == 2)
			{
				eventHandler("UseItem", mData);
			}
			else if (mType == 3)
			{
				eventHandler("GetItem", mData);
			}
			else if (mType == 4)
			{
				eventHandler("TurnDownItem", mData);
			}
		}
	}
	
	void OnShow()
	{
		if(eventHandler != null)
		{
			eventHandler("ShowItem", mData);
		}
	}
	
	/// <summary>
	/// The Sell button is visible only in modes 2 and 3.
	/// </summary>
	void OnSell()
	{
		if(eventHandler != null)
		{
			eventHandler("SellItem", mData);
		}
	}

	/// <summary>
	/// An int above 0 is read as an equip id. An ItemValue is looked up by item_id, but only when
	/// tid &gt; 0. A reward uses id when bid is 7 and bid otherwise. A bid-7 reward with an id
	/// above 37000000 drops the equip record and becomes its int id, so CommitData takes the rune
	/// branch and eventHandler receives the int.
	/// </summary>
	public void SetData(object data = null, int type = 0)
	{
		mType = type;
		mData = data;
		mXml = null;
		if(mData is int && (int)mData > 0)
		{
			mXml = XmlModel.Get<XmlEquip>((int)mData);
		}
		else if(mData is ItemValue)
		{
			ItemValue item = mData as ItemValue;
			if(item.tid > 0)
			{
				mXml = XmlModel.Get<XmlEquip>(item.item_id);
			}
		}
		else if(mData is CommonRewardValue)
		{
			CommonRewardValue reward = mData as CommonRewardValue;
			mXml = XmlModel.Get<XmlEquip>(reward.bid == 7 ? reward.id : reward.bid);
			if(reward.bid == 7 && reward.id > 37000000)
			{
				mXml = null;
				mData = reward.id;
			}
		}
		
		InvalidNow();
	}
}
