/*
 * Renders one XmlFamilyBossAward row. It shows award_grade, builds a nested list from the
 * '|'-separated award_1 items, and shows the background based on award_id.
 */
using System;
using UnityEngine;

public class UIFamilyBossAwardItemRenderer : UIItemRenderer
{
	private UILabel mLblTime;
	private UISprite mSprBack;
	private UIListContent mList;

	protected override void Start()
	{
		this.mLblTime = UnityHelper.GetLabel(this.transform, "Time");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		this.mList = UnityHelper.Get<UIListContent>(this.transform, "ListAward/List");
		// The nested list uses the item renderer loaded from the WorldBoss module.
		this.mList.ItemRenderer = AssetManager.LoadAtModule("WorldBossAwardItemItemRenderer", "WorldBoss");
		this.mList.DataProvider = new ListCollection();
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			XmlFamilyBossAward xmlFamilyBossAward = this.mData as XmlFamilyBossAward;
			this.mLblTime.text = xmlFamilyBossAward.award_grade;
			string[] array = xmlFamilyBossAward.award_1.Split(new char[]
			{
				'|'
			});
			// Items go into a fresh DataProvider, so data committed again to the same row
			// replaces what was there.
			this.mList.DataProvider = new ListCollection();
			for (int i = 0; i < array.Length; i++)
			{
				this.mList.DataProvider.Add(array[i]);
			}
			// An even award_id shows the background and an odd one hides it, which is the reverse
			// of the index-striped rows.
			this.mSprBack.gameObject.SetActive((xmlFamilyBossAward.award_id % 2 == 0) ? true : false);
		}
	}
}
