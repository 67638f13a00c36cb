/*
 * Renders one achievement row. Start looks up the widgets and hooks up the receive button and the
 * row click. CommitData reads the bound AchievementValue, and ItemType fills the row from the
 * matching XmlAchievement. Status 0 shows progress, status 1 shows the receive button, and status
 * 2 shows the completed label with the rewards hidden. Stars are sized and placed by SetStar. A
 * clicked row reports Complete or Select, together with the bound value, to eventHandler.
 */
using UnityEngine;

public class UIAchievementItemRender : UIItemRenderer
{
	private AchievementModel mModel;
	private UISprite mSprIcon;
	private UILabel mLblName;
	private UILabel mLblInfo;
	private UIButton mBtnReceive;
	private UILabel mLblBtnReceive;
	private UIProgressBar mSlider;
	private UILabel mLblSlider;
	private UILabel mLblComplete;
	private UILabel mLblReward;
	UIItemItemRenderer[] mEquipItem;
	UILabel[] mLblEquipNum;
	UISprite[] Star;
	private UISprite mStarEffect;
	private AchievementValue mValue;
	
	/// <summary>
	/// These are fixed x positions for the stars when an achievement has 5, 4, 3 or 2 stars.
	/// SetStar picks the array by the star total.
	/// </summary>
	private readonly int[] NumX5 ={ -426, -388, -340, -292, -253 };
	private readonly int[] NumX4 ={ -424, -377, -323, -274 };
	private readonly int[] NumX3 ={ -423, -375, -327 };
	private readonly int[] NumX2 ={ -423, -370 };
	/// <summary>
	/// Width and height of each star sprite, indexed by the size number in the sprite name. For up
	/// to five stars that number runs from 1 to 5.
	/// </summary>
	private readonly UnityEngine.Vector2[] STAR ={ new UnityEngine.Vector2(000f,000f),
																		new UnityEngine.Vector2(045f,046f),
																		new UnityEngine.Vector2(057f,059f),
																		new UnityEngine.Vector2(060f,061f),
																		new UnityEngine.Vector2(056f,058f),
																		new UnityEngine.Vector2(045f,046f) };

	
	protected override void Start()
	{
		mModel = ModelManager.GetModel<AchievementModel>();
		mSprIcon = UnityHelper.GetSprite(transform, "Icon");
		mLblName = UnityHelper.GetLabel(transform, "LblName");
		mLblInfo = UnityHelper.GetLabel(transform, "LblInfo");
		mBtnReceive = UnityHelper.GetButton(transform, "BtnReceive");
		EventDelegate.Add(mBtnReceive.onClick, OnBtnReceive);
		mLblBtnReceive = UnityHelper.GetLabel(mBtnReceive.transform, "Lbl");
		mLblBtnReceive.text = XmlModel.GetLanguage("achievement_receive");
		mSlider = UnityHelper.Get<UIProgressBar>(transform, "ProgressBar");
		mLblSlider = UnityHelper.GetLabel(mSlider.transform, "Lbl");
		mLblReward = UnityHelper.GetLabel(transform, "LblReward");
		mLblReward.text = XmlModel.GetLanguage("achievement_reward");
		mLblComplete = UnityHelper.GetLabel(transform, "LblComplete");
		mLblComplete.text = XmlModel.GetLanguage("achievement_complete");
		
		mEquipItem = new UIItemItemRenderer[2];
		mLblEquipNum = new UILabel[2];
		Star = new UISprite[5];
		// All five star sprites are fetched, but only the first two passes also fetch reward
		// slots, which matches the two-element reward arrays.
		for (int i = 0; i < 5; i++)
		{
			Star[i] = UnityHelper.GetSprite(transform, "Panel/Star" + (i + 1));
			if (i > 1)
				continue;

			mEquipItem[i] = UnityHelper.Get<UIItemItemRenderer>(transform, "Reward" + (i + 1) + "/ItemItemRender");
			mLblEquipNum[i] = UnityHelper.GetLabel(transform, "Reward" + (i + 1) + "/Lbl");
		}
		UIEventListener.Get(gameObject).onClick = OnClickItem;
		base.Start();
	}
	protected override void CommitData()
	{
		if (mData != null)
		{
			mValue = mData as AchievementValue;
			ItemType(mValue.status, mValue.aid);
		}
	}
	private void ItemType(int type, int id)
	{
		XmlAchievement achItem = XmlModel.Get<XmlAchievement>(id);
		mLblName.text = achItem.mission_name;
		mLblInfo.text = achItem.description;
		mLblInfo.gameObject.SetActive(true);
		if (type == 0)
		{
			// For mission icon 33000044 the goal counts as reached when num is at or below the
			// target, and for other icons when it is at or above. For example, with a target of 10
			// and num of 12, only the other icons reach it.
			if (achItem.mission_icon == 33000044)
			{
				if (achItem.number >= mValue.num)
					type = 1;
			}
			else
			{
				if (achItem.number <= mValue.num)
					type = 1;
			}
			mBtnReceive.gameObject.SetActive(false);
			mSlider.gameObject.SetActive(true);
			SetSlider(mValue.num, achItem.number);
			SetReward(achItem.drop);
			mLblReward.gameObject.SetActive(true);
			mLblComplete.gameObject.SetActive(false);
		}
		// Type may have been raised to 1 above, in which case this block also runs and replaces
		// the slider with the receive button.
		if (type == 1)
		{
			mBtnReceive.gameObject.SetActive(true);
			mSlider.gameObject.SetActive(false);
			SetSlider(mValue.num, achItem.number);
			SetReward(achItem.drop);
			mLblReward.gameObject.SetActive(true);
			mLblComplete.gameObject.SetActive(false);
		}
		if (type == 2)
		{
			mLblInfo.gameObject.SetActive(false);
			mBtnReceive.gameObject.SetActive(false);
			mSlider.gameObject.SetActive(false);
			SetSlider(mValue.num, achItem.number);
			mLblReward.gameObject.SetActive(false);
			mLblComplete.gameObject.SetActive(true);
			mEquipItem[0].gameObject.SetActive(false);
			mLblEquipNum[0].gameObject.SetActive(false);
			mEquipItem[1].gameObject.SetActive(false);
			mLblEquipNum[1].gameObject.SetActive(false);
			// Sets star_now to the total so that every star is drawn lit.
			achItem.star_now = achItem.star_total;
		}
		
		SetStar(achItem.star_now, achItem.star_total);
		// The effect targets the last lit star, so star_now must be at least 1. Clearing isEffect
		// stops a rebind of the same value from playing it again.
		if (mValue.isEffect)
		{
			mModel.StarEffect(Star[achItem.star_now - 1]);
			mValue.isEffect = false;
		}
	}

	private void SetStar(int num, int num_max)
	{
		// This is half the star total rounded up: 5 gives 3 and 4 gives 2. It is the number of
		// steps that place stars outward from the middle.
		int ceil = num_max % 2 > 0 ? (num_max / 2 + 1) : (num_max / 2);
		// Size number 3 is the middle star. A star i steps out uses size number 3-i or 3+i, so
		// sizes follow STAR outward from the centre.
		int front = 3;
		int X = 0;
		for (int i = 0; i < ceil; i++)
		{

			if (i == 0 && num_max % 2 == 1)
			{
				SetStarValue(ceil - 1, front, num > ceil - 1 ? "1" : "0");
				X = (int)mSprIcon.transform.localPosition.x - 30;
				Star[ceil - 1].transform.localPosition = new Vector3(X, Star[ceil - 1].transform.localPosition.y, 0);
			}
			else if (i == 0)
			{
				SetStarValue(ceil - 1, front, num > ceil - 1 ? "1" : "0");
				SetStarValue(ceil, front, num > ceil ? "1" : "0");
				X = (int)mSprIcon.transform.localPosition.x - 30;
				Star[ceil - 1].transform.localPosition = new Vector3(X - STAR[front].x / 2, Star[ceil - 1].transform.localPosition.y, 0);
				Star[ceil].transform.localPosition = new Vector3(X + STAR[front].x / 2, Star[ceil - 1].transform.localPosition.y, 0);
			}
			else if (num_max % 2 == 1)
			{
				// Each later step fills the pair i places on either side of the middle. Star k is
				// lit when num exceeds k, so num 3 of 5 lights Star[0] to Star[2].
				SetStarValue(ceil - 1 - i, front - i, num > ceil - 1 - i ? "1" : "0");
				SetStarValue(ceil - 1 + i, front + i, num > ceil - 1 + i ? "1" : "0");
			}
			else
			{
				SetStarValue(ceil - 1 - i, front - i, num > ceil - 1 - i ? "1" : "0");
				SetStarValue(ceil + i, front + i, num > ceil + i ? "1" : "0");
			}
		}
		// This pass overwrites the x positions set above with the fixed NumX values and hides any
		// star past the total. Totals other than 5, 4 or 3 use NumX2.
		for (int i = 0; i < Star.Length; i++)
		{
			if (i < num_max)
				Star[i].transform.localPosition = new Vector3(num_max == 5 ? NumX5[i] : num_max == 4 ? NumX4[i] : num_max == 3 ? NumX3[i] : NumX2[i], Star[i].transform.localPosition.y, 0);
			else
				Star[i].gameObject.SetActive(false);
		}

	}

	private void SetStarValue(int StarNum, int StarSprNameNum, string num)
	{
		// The name is Star, then the size number, then 1 for lit or 0 for unlit. For example,
		// Star31 is a lit middle star.
		Star[StarNum].spriteName = "Star" + StarSprNameNum.ToString() + num;
		Star[StarNum].gameObject.SetActive(true);
		Star[StarNum].SetDimensions((int)STAR[StarSprNameNum].x, (int)STAR[StarSprNameNum].y);
	}

	private void SetReward(string reward)
	{
		// Entries are separated by pipes and split on underscores. The second part goes into the
		// item data and the third is shown as the count, so x_501_3 gives data 7,501,1 and the
		// label x3. Only two entries are shown, and empty slots are hidden.
		string[] rewardArr = reward.Split('|');
		for (int i = 0; i < 2; i++)
		{
			if (i < rewardArr.Length)
			{
				string[] tempArr = rewardArr[i].Split('_');
				mEquipItem[i].Data = "7," + tempArr[1] + ",1";
				mLblEquipNum[i].text = "x" + tempArr[2];
				mEquipItem[i].gameObject.SetActive(true);
				mLblEquipNum[i].gameObject.SetActive(true);
			}
			else
			{
				mEquipItem[i].gameObject.SetActive(false);
				mLblEquipNum[i].gameObject.SetActive(false);
			}
		}
	}

	private void SetSlider(int num, int num_Max)
	{
		// Float division gives the fill fraction, so 3 of 10 gives 0.3 and the label 3/10.
		mSlider.value = (float)num / (float)num_Max;
		mLblSlider.text = num + "/" + num_Max;
	}
	
	private void OnBtnReceive()
	{
		AudioManager.PlayButtonSound();
		if (eventHandler != null)
		{
			eventHandler("Complete", mValue);
		}
	}
	private void OnClickItem(GameObject go)
	{
		if (eventHandler != null)
		{
			eventHandler("Select", mValue);
		}
	}
}
