/*
 * Draws one world boss ranking entry from a BossTopListValue: rank, name, level, family name,
 * avatar, family emblem, and a background on even ranks. The formation button copies the entry and
 * its heroes into a DefianterValue and passes it to the owner's eventHandler under "openPlayer".
 */
using UnityEngine;

public class UIWorldBossRankItemRenderer : UIItemRenderer
{
	private UISprite mSprBack;

	private UISprite mSprRank;

	private UISprite mSprHead;

	private UILabel mLblRank;

	private UILabel mLblName;

	private UILabel mLblLevel;

	private UILabel mLblFamilyName;

	private UILabel mLblArmy;

	private UIFamilyEM mFamilyEm;

	private UIButton mBtnArmy;

	protected override void Start()
	{
		this.mSprBack = UnityHelper.GetSprite(base.transform, "BackGround");
		this.mSprRank = UnityHelper.GetSprite(base.transform, "Rank");
		this.mSprHead = UnityHelper.GetSprite(base.transform, "Head");
		this.mLblRank = UnityHelper.GetLabel(base.transform, "RankNum");
		this.mLblName = UnityHelper.GetLabel(base.transform, "Name");
		this.mLblLevel = UnityHelper.GetLabel(base.transform, "Level");
		this.mLblFamilyName = UnityHelper.GetLabel(base.transform, "FamilyName");
		this.mLblArmy = UnityHelper.GetLabel(base.transform, "Btn_army/Label");
		// The button caption is set once from the language table, not on each data commit.
		this.mLblArmy.text = XmlModel.GetLanguage("family_bossRankFormation");
		this.mFamilyEm = UnityHelper.Get<UIFamilyEM>(base.transform, "Icon");
		this.mBtnArmy = UnityHelper.GetButton(base.transform, "Btn_army");
		EventDelegate.Add(this.mBtnArmy.onClick, new EventDelegate.Callback(this.OnClickArmy));
		base.Start();
	}

	private void OnClickArmy()
	{
		AudioManager.PlayButtonSound();
		// Each hero becomes a new DeheroValue in an array of the same length as Hero_list; the
		// source field qua is copied into quality.
		BossTopListValue bossTopListValue = this.mData as BossTopListValue;
		DefianterValue defianterValue = new DefianterValue();
		defianterValue.hero_info = new DeheroValue[bossTopListValue.Hero_list.Length];
		for (int i = 0; i < bossTopListValue.Hero_list.Length; i++)
		{
			defianterValue.hero_info[i] = new DeheroValue();
			defianterValue.hero_info[i].hero_id = bossTopListValue.Hero_list[i].hero_id;
			defianterValue.hero_info[i].hero_lv = bossTopListValue.Hero_list[i].hero_lv;
			defianterValue.hero_info[i].quality = bossTopListValue.Hero_list[i].qua;
		}
		defianterValue.familyname = string.Empty;
		defianterValue.level = bossTopListValue.Level;
		defianterValue.nickname = bossTopListValue.Nickname;
		defianterValue.order_num = bossTopListValue.Order_num;
		defianterValue.pic = bossTopListValue.AvatarID;
		defianterValue.power = bossTopListValue.Battle_num;
		defianterValue.user_id = bossTopListValue.User_id;
		// mData must be a BossTopListValue when the button is pressed, because the cast result is
		// used without a null check.
		this.eventHandler("openPlayer", defianterValue);
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			BossTopListValue bossTopListValue = this.mData as BossTopListValue;
			// Ranks above 3 show a number label. Ranks 1 to 3 show the 1st, 2nd or 3rd sprite. A
			// rank of 0 or below takes the sprite branch but matches no case, so the sprite keeps
			// its previous name.
			if (bossTopListValue.Order_num > 3)
			{
				this.mLblRank.text = bossTopListValue.Order_num.ToString();
				this.mLblRank.gameObject.SetActive(true);
				this.mSprRank.gameObject.SetActive(false);
			}
			else
			{
				this.mLblRank.gameObject.SetActive(false);
				this.mSprRank.gameObject.SetActive(true);
				switch (bossTopListValue.Order_num)
				{
				case 1:
					this.mSprRank.spriteName = "1st";
					break;
				case 2:
					this.mSprRank.spriteName = "2nd";
					break;
				case 3:
					this.mSprRank.spriteName = "3rd";
					break;
				}
			}
			this.mLblName.text = bossTopListValue.Nickname;
			this.mLblLevel.text = "Lv." + bossTopListValue.Level.ToString();
			this.mLblFamilyName.text = bossTopListValue.Family_name;
			// Avatar sprites are named h plus the id, so AvatarID 12 gives h12.
			this.mSprHead.spriteName = "h" + bossTopListValue.AvatarID.ToString();
			// Even ranks show the background and odd ranks hide it, so rows alternate in shade.
			if (bossTopListValue.Order_num % 2 == 0)
			{
				this.mSprBack.gameObject.SetActive(true);
			}
			else
			{
				this.mSprBack.gameObject.SetActive(false);
			}
			// An empty Huid hides the emblem. Any other value is passed to the emblem with an
			// empty second argument.
			if (bossTopListValue.Huid != string.Empty)
			{
				this.mFamilyEm.gameObject.SetActive(true);
				this.mFamilyEm.SetData(bossTopListValue.Huid, string.Empty);
			}
			else
			{
				this.mFamilyEm.gameObject.SetActive(false);
			}
		}
	}
}
