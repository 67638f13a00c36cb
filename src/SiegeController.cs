/*
 * Runs a timed siege mini-game in which each tap fires a projectile at the tapped point and each
 * hit that lands takes 10 from a wall HP read from XmlExpeditionMapPos for the model's current
 * NPC. Start loads that HP and the time limit and registers a countdown tick; Update turns a
 * finished touch into OnClickMap, which schedules OnFinishAnimate for when the shot arrives.
 * Whichever comes first, HP reaching 0 or time running out, stops the timer, shows a win or lose
 * popup and sets isFinish.
 */
using System;
using UnityEngine;

/// <summary>
/// Siege controller.
/// 攻城战
/// </summary>
public class SiegeController : Controller
{
	private ExpeditionModel mModel;
	private UIProgressBar mProgress;		// Bar进度条
	private UISprite mSprProBack;				// Bar背景
	private UISprite mSprProFore;				// Bar图片
	private UILabel mLblHP;									
	private UILabel mLblTime;

	private UILabel mLblHint;									// 提示
	private UILabel mLblName;									

	private GameObject TopRight;						// 右上，城墙Icon

	private BattleShaker mShaker;
	
	private int time;											// 当前时间	
	private int hp;												// 当前hp			
	private int maxHp;										// Hp总值
	/// <summary>
	/// Once set, OnClickMap ignores taps and a second win popup cannot be shown.
	/// </summary>
	private bool isFinish;									// 已经结束

	protected override void Start()
	{
		mModel = ModelManager.GetModel<ExpeditionModel>();

		mProgress = UnityHelper.Get<UIProgressBar> (transform, "ProgressBar");
		mSprProBack = UnityHelper.GetSprite(transform,"ProgressBar/Background");
		mSprProBack.SetDimensions((int)(Config.RealWidth - 116), 30);
		mSprProFore = UnityHelper.GetSprite(transform, "ProgressBar/Foreground");
		mSprProFore.SetDimensions((int)(Config.RealWidth - 120), 30);
		mLblHP = UnityHelper.GetLabel(transform, "HP");
		mLblTime = UnityHelper.GetLabel(transform, "Time");

		mLblHint = UnityHelper.GetLabel(transform, "Hint");
		mLblName = UnityHelper.GetLabel(transform, "TopRight/Name");

		mLblHint.text = XmlModel.GetLanguage("expedition_siegeHint");
		mLblName.text = XmlModel.GetLanguage("expedition_siegeName");

		TopRight = UnityHelper.GetObject(transform, "TopRight");
		TopRight.transform.localPosition = new Vector3(Config.RealWidth / 2 - 80, 280);

		mShaker = UnityHelper.Get<BattleShaker>(transform, "BackGround");

		XmlExpeditionMapPos xmlMap = XmlModel.Get<XmlExpeditionMapPos>(mModel.nowNpcValue.npc_id);
		hp = maxHp = xmlMap.wall_hp;
		time = xmlMap.limit_time;

		mShaker.enabled = false;

		// Removing before adding keeps UpdateStartTimer from being registered twice.
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateStartTimer);
		UpdateManager.GetInstance().AddTimerHandler(UpdateStartTimer, 1 , -1);

		ChangePro();

		AudioManager.GetInstance().PlayMusic("battle", false, true);
		base.Start();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateStartTimer);

		AudioManager.GetInstance().PlayMusic("city", true, true);
	}

	protected  void Update()
	{
		// Taps stop being read as soon as HP or time reaches 0, even before the next tick shows
		// the lose popup.
		if (hp <= 0 || time <= 0) {
			return;
		}

		if (Input.touchCount > 0)
		{
			Touch nowTouch = Input.GetTouch(0);
			if (nowTouch.phase == TouchPhase.Ended)
			{
				OnClickMap(null);

			}
		}

	}

	/// <summary>
	/// Raises the click map event.
	/// 开火
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnClickMap(GameObject Go)
	{	
		if (isFinish)
		{
			return;
		}

		// Scales screen pixels to UI units, then moves the origin to the screen centre; with
		// RealWidth equal to the resolution width the rate is 1, so a tap at x 960 on a 1280-wide
		// screen gives mouseX 320.
		float rateWidth = Config.RealWidth / Screen.currentResolution.width;
		float rateHeight = Config.RealHeight / Screen.currentResolution.height;

		float mouseX = Input.mousePosition.x * rateWidth - Config.RealWidth / 2;
		float mouseY = Input.mousePosition.y * rateHeight - Config.RealHeight / 2;

		GameObject flyAni = AssetManager.LoadAttackEffect("32020046", "Fly");

		UIParticleSystem ps = flyAni.GetComponent<UIParticleSystem>();
		ps.gameObject.SetActive(false);

		flyAni.transform.parent = transform;
		flyAni.transform.localScale = Vector3.one * 360;
		Vector3 pos = new Vector3(UnityEngine.Random.Range(-500f, 500f), -430);
		flyAni.transform.localPosition = pos;

		ps.gameObject.SetActive(true);
		ps.Move(1800, new Vector3(mouseX, mouseY), false);
		// Flight time is distance divided by the speed of 1800 given to Move, so the hit callback
		// and the shrink to scale 120 end together; from (0,-430) to (0,290) the distance is 720,
		// giving 0.4 seconds.
		UpdateManager.GetInstance().DelayCall(OnFinishAnimate, Vector3.Distance(pos, new Vector3(mouseX, mouseY))/ 1800, new Vector3(mouseX, mouseY));

		TweenScale.Begin(flyAni, Vector3.Distance(pos, new Vector3(mouseX, mouseY)) / 1800, new Vector3(120, 120));
	}

	/// <summary>
	/// Raises the finish animate event.
	/// </summary>
	private void OnFinishAnimate(object data)
	{
		// Each landed shot removes 10 HP, so a wall_hp of 100 falls after 10 hits.
		hp -= 10;
		if (hp <= 0 && !isFinish)
		{
			hp = 0;
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateStartTimer);

			// The first-clear reward joins first_rewards_1 and, when not empty, first_rewards_2
			// with "|".
			XmlExpeditionMapPos xmlMap = XmlModel.Get<XmlExpeditionMapPos>(mModel.nowNpcValue.npc_id);
			string firstReward = string.Empty;
			firstReward += xmlMap.first_rewards_1;
			if (xmlMap.first_rewards_2 != string.Empty)
			{
				firstReward += "|" + xmlMap.first_rewards_2;
			}
			BattleWinPopup.Show(firstReward, WinClose);
			isFinish = true;
		}
		else
		{
			mShaker.Shake(0.4f, BattleShaker.Type.Horizontal);
				
			if (data != null)
			{
				Vector3 pos = (Vector3)data;
				GameObject go = UnityEngine.Object.Instantiate(AssetManager.LoadAtModule("Animation", "Siege")) as GameObject;
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = pos;
			}
		}

		ChangePro();
	}

	/// <summary>
	/// Wins the close.
	/// </summary>
	/// <param name="data">Data.</param>
	private void WinClose(object data)
	{
		// Only a result of 1 from the win popup requests the city fight; the module is hidden
		// either way.
		if ((int)data == 1)
		{
			mModel.RequestFightCity();
		}

		ModuleManager.Hide();
	}

	/// <summary>
	/// Loses the close.
	/// </summary>
	/// <param name="data">Data.</param>
	private void LoseClose(object data)
	{
		if ((int)data == 1)
		{
			ModuleManager.Hide();
		}
	}

	/// <summary>
	/// Changes the PRO.
	/// </summary>
	private void ChangePro()
	{
		// Example: hp 70 of maxHp 100 gives a bar value of 0.7 and the label "70/100".
		mProgress.value = (float)hp / (float)maxHp;
		mLblHP.text = hp.ToString() + "/" + maxHp.ToString();
	}

	/// <summary>
	/// Updates the start timer.
	/// 心跳更新
	/// </summary>
	private void UpdateStartTimer()
	{
		// Each tick lowers time by one and redraws it; with limit_time 60 the 60th tick reaches 0
		// and the 61st shows the lose popup.
		if (time <= 0)
		{
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateStartTimer);

			BattleLosePopup.Show(new BattleMapResultValue(), LoseClose, false);
			isFinish = true;
		}
		else
		{
			time --;
			mLblTime.text = TimeHelper.GetString(time);
		}
	}
}
