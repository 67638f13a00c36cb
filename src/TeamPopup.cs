/*
 * Shows a battle team's details card: `Show` loads a single shared popup, hands it the team, and
 * asks the base class to refresh, which draws the fields in `CommitData`. `Start` caches the child
 * widgets first. The card then fades out on its own and closes, or closes at once when clicked.
 * `Close` clears the shared instance, so the next `Show` builds a new popup instead of reusing a
 * removed one.
 */
using UnityEngine;

public class TeamPopup : UIAutoCommitBehaviour
{
	protected Transform mView;
	protected UISprite mHead;
	protected UILabel mLbName;
	protected UILabel mLbQuality;
	protected UILabel mLbLevel;
	protected UIGrid mStarGrid;
	protected UISprite[] mStars;
	protected UIGrid mCupGrid;
	protected UISprite[] mCups;
	protected UISprite mSub;//武器或者职业
	protected UISlider mForage;
	protected UILabel mLbForage;
	protected UISlider mRages;
	protected GameObject mFire;
	protected UILabel mLbBuff;
	protected UILabel mLbSkill;

	private UIBattleTeam mTeam;
	/// <summary>
	/// The one open popup; null when none is shown, and only `Show` and `Close` change it.
	/// </summary>
	private static TeamPopup mInstance = null;

	protected override void Start ()
	{
		mView = UnityHelper.GetObject (transform, "View").transform;
		mHead = UnityHelper.GetSprite (mView, "Canvas/Head/Icon");
		mLbName = UnityHelper.GetLabel (mView, "Canvas/lbName");
		mLbQuality = UnityHelper.GetLabel (mView, "Canvas/lbQuality");
		mLbLevel = UnityHelper.GetLabel (mView, "Canvas/lbLevel");
		mStarGrid = UnityHelper.Get<UIGrid> (mView, "Canvas/Star");
		// Passing true also collects inactive star sprites, so stars that `SetStar` hid are still
		// found on later refreshes.
		mStars = mStarGrid.GetComponentsInChildren<UISprite> (true);
		mSub = UnityHelper.GetSprite (mView, "Canvas/Sub");
		mForage = UnityHelper.Get<UISlider> (mView, "Canvas/Forage");
		mLbForage = UnityHelper.GetLabel (mForage.transform, "Label");
		mRages = UnityHelper.Get<UISlider> (mView, "Canvas/Rage");
		mCupGrid = UnityHelper.Get<UIGrid> (mRages.transform, "Cup");
		mCups = mCupGrid.GetComponentsInChildren<UISprite> (true);
		mFire =	UnityHelper.GetObject(mRages, "Sprite");
		mLbBuff = UnityHelper.GetLabel (mView, "Buff/Label");
		mLbSkill = UnityHelper.GetLabel (mView, "Canvas/lbSkill");

		// A click anywhere on the popup closes it before the timed fade ends.
		UIEventListener.Get (this.gameObject).onClick = delegate(GameObject go) {
			Close ();
		};

		base.Start ();
	}

	private void Close ()
	{
		// Cleared before removal so a later `Show` loads a fresh prefab rather than reusing this
		// destroyed object.
		mInstance = null;
		PopupManager.RemovePopup (this.gameObject, true);
	}

	public void SetData (UIBattleTeam team)
	{
		mTeam = team;
		// The card stays fully visible for the 2-second delay, then fades from 1 to 0 over 0.5
		// seconds and closes; the one-shot flag keeps the handler from firing again.
		TweenAlpha tween = TweenAlpha.Begin (gameObject, 0.5f, 0);
		tween.from = 1;
		tween.delay = 2;
		EventDelegate.Add (tween.onFinished, Close, true);
	}

	protected override void CommitData ()
	{
		// The thresholds are tested from highest to lowest, so an id falls into the first range it
		// exceeds. For example, 30000001 reads `XmlNpcHero` and 26000001 reads `XmlEnemy`. Ids at
		// or below 11000000 match no branch, so the head, name, quality and sub icon keep whatever
		// they showed before.
		if (mTeam.data.heroId > 30000000) {//主角
			XmlNpcHero xml = XmlModel.Get<XmlNpcHero> (mTeam.data.heroId);
			if (xml != null) {
				mHead.spriteName = xml.head_photo_id;
				mLbName.text = xml.arms;
				mLbQuality.text = xml.quality;
				mSub.spriteName = xml.arms_id.ToString ();
			}
		} else if (mTeam.data.heroId > 26000000) {//怪物
			XmlEnemy xml = XmlModel.Get<XmlEnemy> (mTeam.data.heroId);
			if (xml != null) {
				mHead.spriteName = xml.monster_icon;
				mLbName.text = xml.enemy_name;
				mLbQuality.text = XmlHero.QUALITY [xml.hero_quality];
				mSub.spriteName = xml.job_number.ToString ();
			}
		} else if (mTeam.data.heroId > 11010000) {//npc 主角
			XmlNpcHero xml = XmlModel.Get<XmlNpcHero> (mTeam.data.heroId);
			if (xml != null) {
				mHead.spriteName = xml.head_photo_id;
				mLbName.text = xml.arms;
				mLbQuality.text = xml.quality;
				mSub.spriteName = xml.arms_id.ToString ();
			}
		} else if (mTeam.data.heroId > 11000000) {//猎人
			XmlHero xml = XmlModel.Get<XmlHero> (mTeam.data.heroId);
			if (xml != null) {
				mHead.spriteName = xml.head_photo_id;
				mLbName.text = xml.name;
				mLbQuality.text = xml.quality;
				mSub.spriteName = xml.arms_id.ToString ();
			}
		}

		// Moves the card to the team's start position, so it appears where that team is.
		mView.localPosition = mTeam.startPosition;
		mLbLevel.text = "Lv." + mTeam.data.hero_lv;
		SetStar (mTeam.data.skillIdInfoVO.skill_lv);
		SetCup (mTeam.data.skillIdInfoVO.skill_round);
		mForage.value = (float)mTeam.curHp / (float)mTeam.data.hpMax;
		mLbForage.text = mTeam.curHp + "/" + mTeam.data.hpMax;
		// `SetBuff` must run before `SetTalent`: it replaces the label text, and `SetTalent` then
		// appends talent names to it.
		SetBuff (mTeam.buffBout);
		SetRage (mTeam.curBout);
		SetSkill (mTeam.data.skillIdInfoVO);
		SetTalent (mTeam.data.talentId);
	}

	private void SetStar (int count)
	{
		for (int i = 0; i < mStars.Length; i++) {
			mStars [i].gameObject.SetActive (i < count);
		}
		mStarGrid.Reposition ();
	}

	private void SetCup (int count)
	{
		for (int i = 0; i < mCups.Length; i++) {
			// One fewer cup than `count` is shown. For example, `count` 3 lights cups 0 and 1,
			// while a `count` of 0 or 1 shows none.
			mCups [i].gameObject.SetActive (i < count - 1);
		}
		// With `count` 3 the cups are spaced 55 apart; any other count uses 40.
		mCupGrid.cellWidth = (count == 3) ? 55 : 40;
		mCupGrid.enabled = true;
		mCupGrid.Reposition ();
	}

	private void SetBuff (System.Collections.Generic.Dictionary<string, int> buffs)
	{
		// Starts empty, so each fill replaces the text left by an earlier one.
		string s = string.Empty;
		// Buff ids with no XML entry are skipped, and an empty dictionary leaves the label blank.
		foreach (string key in buffs.Keys) {
			XmlBuff xml = XmlModel.Get<XmlBuff> (key);
			if (xml != null) {
				if (s == string.Empty) {
					s = xml.name + xml.details;
				} else {
					s += "\n" + xml.name + xml.details;
				}
			}
		}
		mLbBuff.text = s;
	}

	private void SetRage (int rage)
	{
		// A zero round count would make the ratio below divide by zero, so the gauge is left as it
		// was.
		if (mTeam.data.skillIdInfoVO.skill_round == 0) {
			return;
		}
		// Fraction of the rounds already charged. For example, with `skill_round` 4, `rage` 0
		// gives 1.0 and shows the fire, while `rage` 1 gives 0.75 and hides it.
		float v = ((float)(mTeam.data.skillIdInfoVO.skill_round - rage)) / (float)mTeam.data.skillIdInfoVO.skill_round;
		mRages.value = v;
		mFire.SetActive (v > 0.9f);
	}

	private void SetSkill (SkillIdInfoValue skill)
	{
		XmlSkill xml = XmlModel.Get<XmlSkill> (skill.skill_id);
		if (xml != null) {
			mLbSkill.text = xml.name + " Lv." + (skill.skill_lv);
		}
	}

	private void SetTalent (int[] talents)
	{
		if (talents == null) {
			return;
		}
		// Builds on the buff text already in the label rather than starting empty. Talent names
		// join with spaces onto its last line.
		string s = mLbBuff.text;
		for (int i = 0, length = talents.Length; i < length; i++) {
			XmlTalent xml = XmlModel.Get<XmlTalent> (talents [i]);
			if (xml != null) {
				if (s == string.Empty) {
					s = xml.name;
				} else {
					s += " " + xml.name;
				}
			}
		}
		mLbBuff.text = s;
	}

	public static void Show (UIBattleTeam team, Transform parent)
	{
		if (mInstance == null) {
			GameObject prefab = AssetManager.LoadAtModule ("TeamPopup", "Battle");
			GameObject go = GameObject.Instantiate (prefab) as GameObject;
			// This registers the new popup under `parent`; the instance is then cached so repeated
			// calls refresh the same card.
			PopupManager.AddPopup (go, true, false, parent);
			mInstance = go.GetComponent<TeamPopup> ();
		}
		mInstance.SetData (team);
		// `SetData` must come first, because `CommitData` reads the `mTeam` that it stores.
		mInstance.InvalidNow ();
	}
}
