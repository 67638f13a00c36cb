/*
 * Renders one RankingValue row with its nickname and Num, and stripes the background by Order.
 */
using UnityEngine;

public class UIFamilyBanquetItemRenderer : UIItemRenderer
{
	private UILabel mLblName;
	private UILabel mLblNum;
	private UISprite mSprBack;

	protected override void Start()
	{
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mLblNum = UnityHelper.GetLabel(this.transform, "Num");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			RankingValue rankingValue = this.mData as RankingValue;
			this.mLblName.text = rankingValue.Nickname;
			this.mLblNum.text = rankingValue.Num.ToString();
			// An even Order hides the background and an odd one shows it, so Order 1 is shaded and
			// Order 2 is plain.
			if (rankingValue.Order % 2 == 0)
			{
				this.mSprBack.gameObject.SetActive(false);
			}
			else
			{
				this.mSprBack.gameObject.SetActive(true);
			}
		}
	}
}
