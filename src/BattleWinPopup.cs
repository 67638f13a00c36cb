/*
 * Victory popup. Show instantiates the prefab, registers it and calls SetData, which looks up the
 * widgets once through Invalidate and then builds the display in CommitData. For map results it
 * fills the item and hero lists, starts the experience bar at BattleModel's pre-fight snapshot and
 * schedules tweens. After 2 seconds come the buttons, the "ShowWin" notice and any skill alerts;
 * OnUpdate then animates the bar up to the user's current level and exp. A string payload becomes
 * a '|'-separated item list, and null data shows only the banner and buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleWinPopup : Script
{
	public EventHandler eventHandler;

	/// <summary>
	/// Static, so every instance shares it. It turns on in the 2-second delayed call, gates
	/// OnUpdate, and turns off in OnDestroy.
	/// </summary>
	public static bool isPlay = false;

	private object mData;

	private GameObject mVictory;
	private UILabel mLbLevel;
	private UISlider mExpBar;
	private UILabel mLbExp;
	private GameObject mRewardPanel;
	private UIListContent mItemList;
	private UIListContent mHeroList;
	private GameObject mButtons;
	private UIButton mBtnConfirm;
	private UIButton mBtnAgain;

	private bool mIsUpGrade;
	private float mCurValue;
	private float mMaxValue;
	private UserValue mUser;

	private BattleModel mBattleModel;

	/// <summary>
	/// Lets Invalidate run once whichever comes first. Show calls SetData right after
	/// instantiation, before Start runs.
	/// </summary>
	private bool mInvalidate;

	protected override void Start()
	{
		AudioManager.GetInstance().PlayMusic("battle_victory", false, false);
		if (!mInvalidate) Invalidate();
	}

	private void Invalidate()
	{
		mVictory = UnityHelper.GetObject(transform, "Victory/Sprite");
		mExpBar = UnityHelper.Get<UISlider>(transform, "ExpBar");
		mLbLevel = UnityHelper.GetLabel(mExpBar, "Level/Label");
		mLbExp = UnityHelper.GetLabel(mExpBar, "Label");
		mRewardPanel = UnityHelper.GetObject(transform, "Reward");
		mItemList = UnityHelper.Get<UIListContent>(transform, "Reward/ItemScrollView/ListContent");
		mItemList.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
		mHeroList = UnityHelper.Get<UIListContent>(transform, "Reward/HeroScrollView/ListContent");
		mHeroList.ItemRenderer = AssetManager.LoadAtControls("HeroExpItemRender");
		mButtons = UnityHelper.GetObject(transform, "Buttons");
		mBtnConfirm = UnityHelper.GetButton(transform, "Buttons/btnConfirm");
		EventDelegate.Add(mBtnConfirm.onClick, () =>
		{
			AudioManager.PlayButtonSound();
			Close(1);
		});
		UnityHelper.GetLabel(mBtnConfirm.transform, "Label").text = XmlModel.GetLanguage("com_confirm");
		mBtnAgain = UnityHelper.GetButton(transform, "Buttons/btnAgain");
		EventDelegate.Add(mBtnAgain.onClick, () =>
		{
			AudioManager.PlayButtonSound();
			Close(2);
		});
		UnityHelper.GetLabel(mBtnAgain.transform, "Label").text = XmlModel.GetLanguage("battle_replay");
		mBattleModel = ModelManager.GetModel<BattleModel>();
		mInvalidate = true;
	}

	protected void OnDestroy()
	{
		UpdateManager.GetInstance().RemoveUpdateHandler(OnUpdate);
		isPlay = false;
	}

	private void CommitData()
	{
		if (mData != null)
		{
			ListCollection items = new ListCollection();
			ListCollection heros = new ListCollection();
			List<HeroValue> upSkillHeros = new List<HeroValue>();
			if (mData is BattleMapResultValue)
			{
				BattleMapResultValue data = mData as BattleMapResultValue;
				mUser = GlobalModel.GetUser();
				mLbLevel.text = mBattleModel.lastLevel.ToString();
				mIsUpGrade = mUser.level > mBattleModel.lastLevel;
				// Both values are fractions of a level's exp. lastExp 30 of lastMaxExp 120 starts
				// the bar at 0.25 and shows "25%". A zero max gives Infinity or NaN rather than an
				// exception.
				mMaxValue = (float)mUser.exp / (float)mUser.max_exp;
				mCurValue = (float)mBattleModel.lastExp / (float)mBattleModel.lastMaxExp;
				mExpBar.value = mCurValue;
				mLbExp.text = (int)(mCurValue * 100) + "%";

				if (data.rewardinfo != null)
				{
					for (int i = 0; i < data.rewardinfo.Length; i++)
					{
						// Entries with bid 16, 17 or 18 are left out of the item list.
						if (data.rewardinfo[i].bid > 15 && data.rewardinfo[i].bid < 19) continue;
						items.Add(data.rewardinfo[i]);
					}
				}
				if (data.extrewardinfo != null)
				{
					for (int i = 0; i < data.extrewardinfo.Length; i++)
					{
						if (data.extrewardinfo[i].bid > 15 && data.extrewardinfo[i].bid < 19) continue;
						items.Add(data.extrewardinfo[i]);
					}
				}
				mItemList.DataProvider = items;

				if (data.herolist != null)
				{
					for (int i = 0; i < data.herolist.Length; i++)
					{
						heros.Add(data.herolist[i]);
						HeroValue old = mBattleModel.GetOldHeroData(data.herolist[i].hero_id);
						// old is the object held in lastHeros, so raising its skill_lv keeps a
						// later pass over the same data from queueing the alert again.
						if (old != null && data.herolist[i].skill_lv > old.skill_lv)
						{
							upSkillHeros.Add(old);
							old.skill_lv = data.herolist[i].skill_lv;
						}
					}
				}
				mHeroList.DataProvider = heros;
			}
			else if (mData is string)
			{
				mBtnAgain.gameObject.SetActive(false);
				// Each '|'-separated part becomes one item entry, and the replay button is hidden.
				string[] str = mData.ToString().Split('|');
				for (int i = 0; i < str.Length; i++)
				{
					items.Add(str[i]);
				}
				mItemList.DataProvider = items;
			}
			// Only map battles slide the exp bar to (-180, 100), over 0.3 seconds after a
			// 1.2-second delay.
			if (mBattleModel.battleType == BattleType.BATTLE_MAP)
			{
				float start = -180.0f;
				TweenPosition tween = TweenPosition.Begin(mExpBar.gameObject, 0.3f, new Vector3(start, 100));
				tween.method = UITweener.Method.EaseOut;
				tween.delay = 1.2f;
			}
			// The reward panel slides in after 1.5 seconds, and only when there are items or
			// heroes to show.
			if (items.Count > 0 || heros.Count > 0)
			{
				TweenPosition tween = TweenPosition.Begin(mRewardPanel, 0.5f, new Vector3(0, -80));
				tween.method = UITweener.Method.EaseOut;
				tween.delay = 1.5f;
			}
			UpdateManager.GetInstance().DelayCall(() =>
			{
				mButtons.SetActive(true);
				mBattleModel.NotifyAnObserver("ShowWin", null);
				isPlay = true;
				for (int i = 0; i < upSkillHeros.Count; i++)
				{
					// Hero i's alert fires i * 1.2 seconds after the 2-second mark, so three
					// heroes appear at 0, 1.2 and 2.4 seconds.
					UpdateManager.GetInstance().DelayCall((data) =>
					 {
						 SkillAlert.Show(data);
					 }, i * 1.2f, upSkillHeros[i]);
				}
			}, 2);
			UpdateManager.GetInstance().DelayCall(() =>
			{
				TweenPosition.Begin(mVictory.transform.parent.gameObject, 0.5f, new Vector3(0, 260, 0));
			}, 1);
			// The handler is registered now but does nothing until isPlay turns on.
			UpdateManager.GetInstance().AddUpdateHandler(OnUpdate);
		}
		else
		{
			// Without data, the banner is placed directly and only the buttons are shown.
			mVictory.transform.parent.transform.localScale = Vector3.one;
			mVictory.transform.parent.transform.localPosition = new Vector3(0, 200, 0);
			mExpBar.gameObject.SetActive(false);
			mRewardPanel.gameObject.SetActive(false);
			mButtons.SetActive(true);
		}
	}

	private void OnUpdate(float deltaTime)
	{
		if (isPlay)
		{
			if (mIsUpGrade)
			{
				// The rate uses the remaining level gap, which shrinks as lastLevel rises. From 5
				// to 7 starting at 0.25, the bar fills at 2 per second and wraps after 0.375
				// seconds, then continues at 1 per second. lastLevel is written back into the
				// shared BattleModel.
				mCurValue += deltaTime * (mUser.level - mBattleModel.lastLevel);
				if (mCurValue >= 1)
				{
					mCurValue--;
					mBattleModel.lastLevel++;
					mIsUpGrade = mUser.level > mBattleModel.lastLevel;
					mLbLevel.text = mBattleModel.lastLevel.ToString();
					// Each wrap passes the user's final level, not the intermediate one.
					LevelUpPopup.Show(mUser.level, mUser.orders);
				}
			}
			else
			{
				// The last phase grows by mMaxValue per second, so 0.25 to 0.6 takes about 0.58
				// seconds. A start already at or past the target snaps to it on the first frame.
				mCurValue += deltaTime * mMaxValue;
				if (mCurValue >= mMaxValue)
				{
					mExpBar.value = mMaxValue;
					mLbExp.text = (int)(mMaxValue * 100) + "%";
					// Unregistering stops the animation. OnDestroy also removes the handler if the
					// popup closes first.
					UpdateManager.GetInstance().RemoveUpdateHandler(OnUpdate);
					return;
				}
			}
			mExpBar.value = mCurValue;
			mLbExp.text = (int)(mCurValue * 100) + "%";
		}
	}

	////////////////////////////////////////////////////////////////////////////////////

	public void SetData(object data)
	{
		mData = data;
		if (!mInvalidate) Invalidate();
		CommitData();
	}

	private void Close(int type)
	{
		// Type 1 is confirm and 2 is replay.
		if (eventHandler != null) eventHandler(type);
		PopupManager.RemovePopup(gameObject);
		AudioManager.PlayCloseSound();
	}

	///////////////////////////////////////////////////////////////////////////////////

	public static void Show(object data, EventHandler eventHandler = null) 
	{
		GameObject original = AssetManager.LoadAtModule("BattleWinPopup", "Battle");
		GameObject panel = (GameObject)GameObject.Instantiate(original);
		PopupManager.AddPopup(panel);

		BattleWinPopup dialog = panel.GetComponent<BattleWinPopup>();
		dialog.SetData(data);
		dialog.eventHandler = eventHandler;
	}
}
