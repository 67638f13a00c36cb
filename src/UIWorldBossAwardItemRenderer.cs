/*
 * Shows one row of the world boss reward table. It derives the rank text from the reward id and
 * shades even rows. It splits award_1 on '|' and puts the pieces into a nested list, whose items
 * are drawn by the WorldBossAwardItemItemRenderer prefab loaded in Start.
 */
using System;
using UnityEngine;

public class UIWorldBossAwardItemRenderer : UIItemRenderer
{
	private UILabel mLblRank;

	private UISprite mSprBack;

	private UIListContent mList;

	protected override void Start()
	{
		this.mLblRank = UnityHelper.GetLabel(base.transform, "Lbl_rank");
		this.mSprBack = UnityHelper.GetSprite(base.transform, "BackGround");
		this.mList = UnityHelper.Get<UIListContent>(base.transform, "ListAward/List");
		this.mList.ItemRenderer = AssetManager.LoadAtModule("WorldBossAwardItemItemRenderer", "WorldBoss");
		this.mList.DataProvider = new ListCollection();
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			XmlWorldBossReward xmlWorldBossReward = this.mData as XmlWorldBossReward;
			// Ids 10, 20, 30 and 40 show rank 10, and any other id shows id % 10. For example, id
			// 23 shows rank 3.
			if (xmlWorldBossReward.id == 10 || xmlWorldBossReward.id == 20 || xmlWorldBossReward.id == 30 || xmlWorldBossReward.id == 40)
			{
				this.mLblRank.text = string.Format(XmlModel.GetLanguage("worldboss_rank"), "10");
			}
			else
			{
				this.mLblRank.text = string.Format(XmlModel.GetLanguage("worldboss_rank"), (xmlWorldBossReward.id % 10).ToString());
			}
			this.mSprBack.gameObject.SetActive((xmlWorldBossReward.id % 2 == 0) ? true : false);
			string[] array = xmlWorldBossReward.award_1.Split(new char[]
			{
				'|'
			});
			// The list is cleared before adding, so a second commit does not append to the entries
			// of the first.
			this.mList.DataProvider.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				this.mList.DataProvider.Add(array[i]);
			}
		}
	}
}
