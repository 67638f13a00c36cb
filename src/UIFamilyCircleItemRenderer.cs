/*
 * Renders one RankingValue slot as a head sprite and a name, or hides both.
 */
using UnityEngine;

public class UIFamilyCircleItemRenderer : UIItemRenderer
{
	private UISprite mSprHead;
	private UILabel mLblName;

	protected override void Start()
	{
		this.mSprHead = UnityHelper.GetSprite(this.transform, "Head");
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			RankingValue rankingValue = this.mData as RankingValue;
			// A UserId of 0 hides both parts. A positive id uses "h" plus AvatarID, and a negative
			// id uses a fixed head sprite.
			if (rankingValue.UserId != 0)
			{
				this.mSprHead.gameObject.SetActive(true);
				this.mLblName.gameObject.SetActive(true);
				if (rankingValue.UserId > 0)
				{
					this.mSprHead.spriteName = "h" + rankingValue.AvatarID.ToString();
				}
				else
				{
					this.mSprHead.spriteName = "h27000001";
				}
				this.mLblName.text = rankingValue.Nickname;
			}
			else
			{
				this.mSprHead.gameObject.SetActive(false);
				this.mLblName.gameObject.SetActive(false);
			}
		}
	}
}
