/*
 * Drives one training-slot cell and picks which of four child panels to show from the bound data:
 * a hero with a running cooldown, an empty opened slot, a slot for sale, or an unopened slot.
 * CommitData reads the GeneralsTrainingData, fills the hero's experience bar from the global hero
 * list, and starts a once-per-second countdown through UpdateManager. User actions go to the
 * parent list through eventHandler with a string tag, or to GeneralsModel. Choosing a hero sets a
 * flag, and the next hero refresh then animates the bar.
 */
using UnityEngine;

public class UIGeneralsTraningItemRenderer : UIItemRenderer
{

	private UISprite mSpNull;
	private UISprite mSpBg;
	private GameObject mHasHero;		//有英雄
	private GameObject mNull;			//空位
	private GameObject mActivite;       //购买
	private GameObject mObjTime;
	private GameObject mUnOpen;       //没开通
	private GeneralsItemValue	mCurHero;

	private UIHeroBodyItemRenderer		mBody;

	private GeneralsModel				mModel;
	private GeneralsTrainingData		mTraningValue;
	private XmlTrainup					xml;

	private GlobalModel mGlobalModel;
	private UIGrid starGrid;
	public UISprite[] stars;
	private UISlider mProgress;
	private UILabel mLblProgress;
	private UILabel mLblUnOpen;
	private UILabel mLblBuyCost;
	private UILabel mLblExp;
	private UILabel mLblTime;
	private UILabel mLblNone;
	private UIButton mBtnBuy;
	private UILabel mLblBuy;
	private UIButton mBtnUp;
	/// <summary>
	/// Remaining cooldown in seconds once StartServerTime has run, not an absolute timestamp; it is
	/// decremented after each display.
	/// </summary>
	private long mTime;                     //时间戳
	private float progressNum;			//经验进度条
	private float expNum;
	/// <summary>
	/// Set after a hero is sent to training, so that the next CommitData showing a hero animates
	/// the bar and number once; that CommitData then clears it.
	/// </summary>
	private bool isTranningSuc;
	protected override void Start()
	{
		mModel = ModelManager.GetModel<GeneralsModel>();
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
		mHasHero = UnityHelper.GetObject(transform, "body");
		mNull = UnityHelper.GetObject(transform, "null");
		mActivite = UnityHelper.GetObject(transform, "buy");
		mUnOpen = UnityHelper.GetObject(transform, "unOpen");
		mObjTime = UnityHelper.GetObject(transform, "body/times"); 
		mSpNull = UnityHelper.GetSprite(transform, "null/heroBg");
		UIEventListener.Get(mSpNull.gameObject).onClick = OpenChooseHeroView;
		 
		mLblTime = UnityHelper.GetLabel(transform, "body/times/time");
		UIEventListener.Get(mLblTime.gameObject).onClick = ClickDeleteTime;
		mLblExp = UnityHelper.GetLabel(transform, "null/exp"); 
		mLblBuyCost = UnityHelper.GetLabel(transform, "buy/openLimit");
		mLblUnOpen = UnityHelper.GetLabel(transform, "unOpen/open"); 
		mLblNone = UnityHelper.GetLabel(transform, "null/none");
		mLblNone.text = XmlModel.GetLanguage("generalsHeroPopu_selectHero");

		mBtnBuy = UnityHelper.GetButton(transform, "buy/Btn_Buy");
		EventDelegate.Add(mBtnBuy.onClick,OnClickBuy);
		UnityHelper.GetLabel(mBtnBuy, "Label").text = XmlModel.GetLanguage("generalsHeroPopu_yijihuo");
		mBtnUp = UnityHelper.GetButton(transform, "Up");
		EventDelegate.Add(mBtnUp.onClick,OnClickUp);
		mSpBg = UnityHelper.GetSprite(transform, "bg");
		mBody = UnityHelper.Get<UIHeroBodyItemRenderer>(transform, "body");		
		mLblProgress = UnityHelper.GetLabel(transform, "body/ProgressBar/numberLbl");
		mProgress = UnityHelper.Get<UISlider>(transform, "body/ProgressBar/progressBar");
		starGrid = UnityHelper.Get<UIGrid>(transform,"heroStars/Grid");
		// Starts with an empty data object so the click handlers have a value before any data is
		// committed.
		mTraningValue = new GeneralsTrainingData();
		base.Start();
	}

	protected override void CommitData ()
	{
		// Dropping any old countdown first keeps a re-bound cell from running two timers or
		// counting down another slot's time.
		UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
		if(mData != null)
		{
			mTraningValue = mData as GeneralsTrainingData;
			if(mTraningValue !=null)
			{
				// Level 4 hides the upgrade button. OnUp repeats the same check after it raises
				// the level locally.
				mBtnUp.gameObject.SetActive( ! (mTraningValue.value.level == 4));
				mBtnUp.isEnabled = true;
				if(mTraningValue.value.status == 1)             //开通
				{
					// Only a future completion time counts as a running cooldown. A zero or past
					// ctime shows the slot as empty.
					if(mTraningValue.value.ctime - TimeHelper.serverTime > 0 && mTraningValue.value.ctime != 0)
					{
						mHasHero.gameObject.SetActive(true);
						mNull.gameObject.SetActive(false);
						mActivite.gameObject.SetActive(false);
						mUnOpen.gameObject.SetActive(false);
						mObjTime.gameObject.SetActive(true);
						StartServerTime(mTraningValue.value.ctime);
					}
					else{
						mHasHero.gameObject.SetActive(false);
						mNull.gameObject.SetActive(true);
						mActivite.gameObject.SetActive(false);
						mUnOpen.gameObject.SetActive(false);
						mObjTime.gameObject.SetActive(false);
						// The bonus shown for an empty slot grows 50 points per level: level 1
						// gives 100% and level 3 gives 200%.
						mLblExp.text = (100 + (mTraningValue.value.level - 1) * 50) + "%";
					}
					// The lookup runs whenever a hero id is set, even in the empty-slot branch. If
					// no hero in the global list matches, the body and bar keep their previous
					// values.
					if(mTraningValue.value.hero_id != 0)
					{
						string tmpUpNum = string.Empty;
						for(int i = 0;i<mGlobalModel.Heros.Count;i++)
						{
							if(mGlobalModel.Heros[i].hero_id == mTraningValue.value.hero_id)
							{
								mBody.Data = mGlobalModel.Heros[i];
								
								// The fill is current exp over the total needed for the hero's
								// level and star. For example, exp 300 of 1200 gives 0.25 and the
								// label 300/1200.
								mProgress.value =(float) mGlobalModel.Heros[i].exp / mModel.AllExp(mGlobalModel.Heros[i].level,mGlobalModel.Heros[i].star);
								progressNum = (float) mGlobalModel.Heros[i].exp / mModel.AllExp(mGlobalModel.Heros[i].level,mGlobalModel.Heros[i].star);
								mLblProgress.text = mGlobalModel.Heros[i].exp + "/" + mModel.AllExp(mGlobalModel.Heros[i].level,mGlobalModel.Heros[i].star);
								
								expNum = mGlobalModel.Heros[i].exp;
								tmpUpNum = "/"+mModel.AllExp(mGlobalModel.Heros[i].level,mGlobalModel.Heros[i].star);
								break;
							}
						}

						if(isTranningSuc)
						{
							// The bar restarts from zero and tweens up to the stored ratio. The
							// label counts up to the exp value and keeps the /total suffix held in
							// tmpUpNum.
							mProgress.value = 0f;
							UITweenBar.Begin(mProgress,progressNum,1,mModel.TraningHeroUpLevel,null);
							UITweenNumber.Begin(mLblProgress,Mathf.FloorToInt(expNum),1,tmpUpNum);
							isTranningSuc = false;
							if(mModel.TraningHeroUpLevel > 0)
							{
								LevelAnimation();
							}
						}
					}
				}
				else                                                    //购买
				{
					mHasHero.gameObject.SetActive(false);
					mNull.gameObject.SetActive(false);
					mActivite.gameObject.SetActive(true);
					mUnOpen.gameObject.SetActive(false);
					mObjTime.gameObject.SetActive(false);
					mLblBuyCost.text = mTraningValue.cost.ToString();
					// Buying is enabled from the data's isEnable flag, and upgrading stays blocked
					// until the slot is opened.
					mBtnBuy.isEnabled = mTraningValue.isEnable;
					mBtnUp.isEnabled = false;
				}

				// Only the hero and empty panels get a level-specific background; the buy panel
				// uses starBg0.
				if(mHasHero.gameObject.activeSelf || mNull.gameObject.activeSelf)
				{
					mSpBg.spriteName = "starBg" + mTraningValue.value.level;
				}
				else
				{
					mSpBg.spriteName = "starBg0";
				}
			}
			else
			{
				// Data that is not a GeneralsTrainingData is cast to an integer and shows the
				// unopened panel.
				mHasHero.gameObject.SetActive(false);
				mNull.gameObject.SetActive(false);
				mActivite.gameObject.SetActive(false);
				mUnOpen.gameObject.SetActive(true);
				mObjTime.gameObject.SetActive(false);
				mLblUnOpen.text = (int)mData == 4 ? string.Format(XmlModel.GetLanguage("19_1"),20): string.Format(XmlModel.GetLanguage("19_1"),30);

				mBtnUp.isEnabled = false;
				mSpBg.spriteName = "starBg0";
			}
		}
	}

	/// <summary>
	/// 等级升级动画
	/// </summary>
	private void LevelAnimation()
	{
		// Pops the level label: it jumps to three times its size and shrinks to 0.8 in 0.3 s. A
		// one-shot finish callback then eases it back to normal size in 0.1 s.
		UILabel level = UnityHelper.GetLabel(mBody,"lbLevel");
		level.transform.localScale = new Vector3(3f,3f,0.8f);
		TweenScale tween = TweenScale.Begin(level.gameObject,0.3f,new Vector3(0.8f,0.8f,1));
		tween.method = UITweener.Method.EaseIn;

		EventDelegate.Add(tween.onFinished,()=>{
			tween = TweenScale.Begin(level.gameObject,0.1f,Vector3.one);
			tween.method = UITweener.Method.EaseOut;
		}, true);

	}

	/// <summary>
	/// 开始倒计时
	/// </summary>
	private void StartServerTime(long time)
	{
		// Converts the absolute completion time to remaining seconds. The label is shown at once
		// so it is not stale during the first second, and after that it ticks every second.
		mTime = time - TimeHelper.serverTime;
		UpdateServerTime(); 
		UpdateManager.GetInstance().AddTimerHandler(UpdataCountDownTime, 1, -1);
	}

	private void UpdataCountDownTime()
	{
		UpdateServerTime();
		// The display happens before the decrement. With mTime 2, the ticks show 00:00:02 and then
		// 00:00:01, and the second tick fires ColdTimeIsOut and unregisters, so 00:00:00 is not
		// shown here.
		if(mTime <= 0)
		{
			if(eventHandler != null)
			{
				eventHandler("ColdTimeIsOut",mTraningValue);
			}
			UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
		}		  
	}

	private void UpdateServerTime()
	{
		// Hours are not wrapped at 24: 3725 seconds shows 01:02:05, and 90000 shows 25:00:00.
		mLblTime.text = string.Format("{0:00}:{1:00}:{2:00}",
				mTime / 3600,
				(mTime % 3600 / 60),
				(mTime % 3600 % 60));
			mTime--;
	}
	/// <summary>
	/// 打开选择英雄界面
	/// </summary>
	/// <param name="go"></param>
	private void OpenChooseHeroView(GameObject go)
	{
		// The popup returns the chosen hero through ChooseHeroBack.
		GeneralsTraningHeroPopup.Show(mTraningValue,ChooseHeroBack);
	}

	/// <summary>
	/// 点击立即购买
	/// </summary>
	private void OnClickBuy()
	{
		if(eventHandler != null)
		{
			eventHandler("ActivitePosHandle",mTraningValue);
		}
	}

	/// <summary>
	/// 选择英雄
	/// </summary>
	/// <param name="type"></param>
	/// <param name="data"></param>
	private void ChooseHeroBack(string type,object data)
	{
		GeneralsItemValue tmp = data as GeneralsItemValue;
		if(tmp != null)
		{
			if(eventHandler != null)
			{
				// The parent is given this cell's local position before the training request goes
				// to the model.
				eventHandler("showChooseView",gameObject.transform.localPosition);
			}
			mCurHero = tmp;
			mModel.ChooseHeroUp(mCurHero.hero.hero_id,mTraningValue.value.pos_id,mCurHero.type);
			// The animation itself happens in a later CommitData that shows a hero.
			isTranningSuc = true;
		}
	}

	private	void SetStars(int lv)
	{
		for(int i =0;i<stars.Length;i++)
		{
			stars[i].gameObject.SetActive(false);
		}
		for(int i= 0;i<lv;i++)
		{
			stars[i].gameObject.SetActive(true);
		}

		mBtnUp.gameObject.SetActive( !(lv == 4));
		starGrid.repositionNow = true;

	}

	/// <summary>
	/// 点击升级
	/// </summary>
	private void OnClickUp()
	{
		// The cost row for the current level is kept in a field because OnUp, which may be called
		// later by the alert, reads it. OnUp therefore relies on this line having run first.
		xml = XmlModel.Get<XmlTrainup>(mTraningValue.value.level);
		if( SettingConfig.isOpenGold)
		{
			// When gold confirmation is on, OnUp runs as the alert callback; otherwise it runs at
			// once with type 1.
			Alert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_costTip"),xml.cost),null,15,null,OnUp);
		}
		else
		{
			OnUp(1);
		}
	}

	private	void OnUp(uint type)
	{
		// Only type 1 goes ahead; any other callback value does nothing.
		if(type ==1)
		{
			// Gold must be strictly above the cost, so with cost 100, exactly 100 gold is refused.
			// The level is raised locally before the parent is notified with clickUp.
			if(GlobalModel.GetUser().gold > xml.cost)
			{
				mTraningValue.value.level++;
				mBtnUp.gameObject.SetActive( ! (mTraningValue.value.level == 4));
				mSpBg.spriteName = "starBg" + mTraningValue.value.level;
				if(eventHandler != null)
				{	
					eventHandler("clickUp",mTraningValue.value.pos_id);
				}
				mLblExp.text =(100 + (mTraningValue.value.level - 1) * 50) + "%";
			}
			else
			{
				LabelAlert.Show(XmlModel.GetLanguage("5_23"),null);
			}
		}
	}

	private void ClickDeleteTime(GameObject go)
	{
		// Clearing is offered only while a countdown is running and the slot has a completion
		// time.
		if(mTime > 0 && mTraningValue.value.ctime != 0)
		{
			if(SettingConfig.isGoldTrainCD)
			{
				// The price shown counts whole ten-minute blocks of remaining time: 1250 seconds
				// gives 2, and anything under 600 seconds gives 0.
				Alert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_costTen"),Mathf.FloorToInt(mTime / 600)),null,15,null,OnDeleteTimeLImit);
			}
			else
			{
				OnDeleteTimeLImit(1);
			}
		}
	}

	private void OnDeleteTimeLImit(uint type)
	{
		if(type == 1)
		{
			// A confirmed clear is passed to the parent as deleteChooseView with this slot's data.
			eventHandler("deleteChooseView",mTraningValue);
		}
	}

	void OnDestroy()
	{
		// Unregistering stops the update manager from calling the countdown on a destroyed cell.
		UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
	}
}
