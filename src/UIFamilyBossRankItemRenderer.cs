/*
 * Renders one boss ranking row from BossTopListValue. Ranks 1 to 3 get sprite badges, the
 * logged-in user's row is highlighted, and the row has an army button. A click on that button
 * copies the row into a new DefianterValue and sends it to eventHandler as openPlayer.
 */
using UnityEngine;

public class UIFamilyBossRankItemRenderer : UIItemRenderer
{
	private UISprite mSprBack;
	private UISprite mSprSelfBack;
	private UISprite mSprHurtBack;
	private UISprite mSprRank;
	private UILabel mLblRank;
	private UILabel mLblName;
	private UILabel mLblPower;
	private UILabel mLblHurt;
	private UILabel mLblArmy;
	private UIButton mBtnArmy;

	protected override void Start()
	{
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		this.mSprSelfBack = UnityHelper.GetSprite(this.transform, "SelfBack");
		this.mSprHurtBack = UnityHelper.GetSprite(this.transform, "HurtBack");
		this.mSprRank = UnityHelper.GetSprite(this.transform, "Rank");
		this.mLblRank = UnityHelper.GetLabel(this.transform, "RankNum");
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mLblPower = UnityHelper.GetLabel(this.transform, "Power");
		this.mLblHurt = UnityHelper.GetLabel(this.transform, "Hurt");
		this.mLblArmy = UnityHelper.GetLabel(this.transform, "Btn_army/Label");
		this.mLblArmy.text = XmlModel.GetLanguage("family_bossRankFormation");
		this.mBtnArmy = UnityHelper.GetButton(this.transform, "Btn_army");
		EventDelegate.Add(this.mBtnArmy.onClick, new EventDelegate.Callback(this.OnClickArmy));
		base.Start();
	}

	private void OnClickArmy()
	{
		AudioManager.PlayButtonSound();
		BossTopListValue bossTopListValue = this.mData as BossTopListValue;
		DefianterValue defianterValue = new DefianterValue();
		// hero_info has one entry per Hero_list item, and each entry copies the hero id, level and
		// qua, which is stored as quality.
		defianterValue.hero_info = new DeheroValue[bossTopListValue.Hero_list.Length];
		for (int i = 0; i < bossTopListValue.Hero_list.Length; i++)
		{
			defianterValue.hero_info[i] = new DeheroValue();
			defianterValue.hero_info[i].hero_id = bossTopListValue.Hero_list[i].hero_id;
			defianterValue.hero_info[i].hero_lv = bossTopListValue.Hero_list[i].hero_lv;
			defianterValue.hero_info[i].quality = bossTopListValue.Hero_list[i].qua;
		}
		// The remaining fields map one to one, except that AvatarID becomes pic and Battle_num
		// becomes power.
		defianterValue.familyname = bossTopListValue.Family_name;
		defianterValue.level = bossTopListValue.Level;
		defianterValue.nickname = bossTopListValue.Nickname;
		defianterValue.order_num = bossTopListValue.Order_num;
		defianterValue.pic = bossTopListValue.AvatarID;
		defianterValue.power = bossTopListValue.Battle_num;
		defianterValue.user_id = bossTopListValue.User_id;
		this.eventHandler("openPlayer", new object[]
		{
			defianterValue
		});
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			BossTopListValue bossTopListValue = this.mData as BossTopListValue;
			// Ranks above 3 show the number label. All other ranks, including 0 or below, hide it
			// and show sprites named by rank instead; rank 2 uses "rank2" and "title2".
			if (bossTopListValue.Order_num > 3)
			{
				this.mLblRank.text = bossTopListValue.Order_num.ToString();
				this.mLblRank.gameObject.SetActive(true);
				this.mSprRank.gameObject.SetActive(false);
				this.mSprHurtBack.gameObject.SetActive(false);
			}
			else
			{
				this.mLblRank.gameObject.SetActive(false);
				this.mSprRank.gameObject.SetActive(true);
				this.mSprHurtBack.gameObject.SetActive(true);
				this.mSprRank.spriteName = "rank" + bossTopListValue.Order_num.ToString();
				// MakePixelPerfect resizes the widget to the native size of the sprite just
				// assigned.
				this.mSprRank.MakePixelPerfect();
				this.mSprHurtBack.spriteName = "title" + bossTopListValue.Order_num.ToString();
			}
			this.mLblName.text = bossTopListValue.Nickname;
			// Odd ranks show the background and even ranks hide it.
			if (bossTopListValue.Order_num % 2 == 0)
			{
				this.mSprBack.gameObject.SetActive(false);
			}
			else
			{
				this.mSprBack.gameObject.SetActive(true);
			}
			// SelfBack is shown only on the row whose User_id matches the current user.
			if (bossTopListValue.User_id == GlobalModel.GetUser().id)
			{
				this.mSprSelfBack.gameObject.SetActive(true);
			}
			else
			{
				this.mSprSelfBack.gameObject.SetActive(false);
			}
			this.mLblHurt.text = bossTopListValue.Hurt_hp.ToString();
			this.mLblPower.text = bossTopListValue.Battle_num.ToString();
		}
	}
}
