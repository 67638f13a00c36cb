/*
 * Drives the collect tab of ProcessController: grain and gold levies, recruiting and salary. Start
 * subscribes to city, training and global model events and slides the panel in only on the
 * window's first visit. It then fills the amounts from home buildings and wires the buttons. It
 * uses the cached levy info or requests it. A one-per-step UpdateManager timer counts the recruit
 * cooldown held in time down. OnDestroy unsubscribes, stops the timer and sets isReturn so a late
 * collect reply does not schedule button re-enabling.
 */
using UnityEngine;

public class ProcessCollectController : TabView
{
	private CityModel mCityModel;
	private TrainingModel mTrainModel;
	private GlobalModel mGlobalModel;
	
	private UIButton mBtnZheng;
	private UIButton mBtnZhan;
	private UIButton mBtnZhao;
	private UIButton mBtnGet;
	private UILabel mLblZhao;//一键招募
		private UILabel mLblLeng;//招募CD
		/// <summary>
		/// Remaining recruit cooldown in seconds. It is shown and then lowered by one on each timer
		/// tick.
		/// </summary>
		private int time;

	private UILabel mLblLeave;//剩余次数
	private UILabel mLblLing;//领俸禄

	private UILabel mLblLiangNum;
	private UILabel mLblGoldNum;
	private int curBuildId;
	/// <summary>
	/// Set in OnDestroy so that a collect reply arriving after destruction skips the delayed
	/// re-enable.
	/// </summary>
	private bool isReturn;

	private GameObject mTweenObj;
	
	protected override void Start()
	{
		
		mCityModel = ModelManager.GetModel<CityModel>();
		mCityModel.AddObserver("CollectionProc",CollectCallBack);
		mCityModel.AddObserver("GetOfficePaid",GetPaidCallBack);
		
		mTrainModel = ModelManager.GetModel<TrainingModel>();
		mTrainModel.AddObserver("RescuitBing",recuitCallBack);
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
		mGlobalModel.AddObserver("GetInfo",openViewCallBack);

		//弹出动作
		mTweenObj = UnityHelper.GetObject(transform, "All");
		// Clearing the flag right after means that switching back to this tab in the same window
		// does not replay the slide-in.
		if ((mTabData.window as ProcessController).isFirstCollect)
		{
			mTweenObj.transform.localPosition = new Vector3(0, -Config.RealHeight, 0);
			TweenPosition tp = TweenPosition.Begin(mTweenObj, 0.25f, Vector3.zero);
			tp.RemoveOnFinished(null);
		}
		(mTabData.window as ProcessController).isFirstCollect = false;

		//剩余次数
		mLblLeng = UnityHelper.GetLabel(transform,"All/zhao/leng");
		mLblLeave = UnityHelper.GetLabel(transform,"All/zhao/leave");
		mLblLing = UnityHelper.GetLabel(transform,"All/get/leave");
		// Once paid, shows a red "0 / 1". Otherwise shows a white "1 / 1".
		mLblLing.text = (mCityModel.isPaid?"[ff0000]0":"[ffffff]1") + " / 1[-]";


		//征收量
		mLblLiangNum = UnityHelper.GetLabel(transform, "All/zhengLiang/num");
		// Floors the farm's stored amount, so 123.7 shows as 123.
		mLblLiangNum.text = Mathf.FloorToInt(HomeController.GetBuildByName("Farm").curNum).ToString();

		//征收钱
		mLblGoldNum = UnityHelper.GetLabel(transform, "All/zhengGold/num");
		// Sums the four houses before flooring, so four houses at 10.4 show 41.
		float goldAll = Mathf.FloorToInt(HomeController.GetBuildByName("House").curNum + HomeController.GetBuildByName("House1").curNum +
		                                 HomeController.GetBuildByName("House2").curNum + HomeController.GetBuildByName("House3").curNum);
		mLblGoldNum.text = goldAll.ToString();
		
		mBtnZheng = UnityHelper.GetButton(transform,"All/zhengLiang");
		EventDelegate.Add(mBtnZheng.onClick,OnClickZhengLiang);
		UnityHelper.GetLabel(mBtnZheng.transform,"Label").text = XmlModel.GetLanguage("camp_zhengLiang");
		
		mBtnZhan = UnityHelper.GetButton(transform,"All/zhengGold");
		EventDelegate.Add(mBtnZhan.onClick,OnClickZhengGold);
		UnityHelper.GetLabel(mBtnZhan.transform,"Label").text = XmlModel.GetLanguage("camp_zheng");	
		
		mBtnZhao = UnityHelper.GetButton(transform,"All/zhao");
		EventDelegate.Add(mBtnZhao.onClick,OnClickZhao);
		mLblZhao = UnityHelper.GetLabel(mBtnZhao,"Label");
		mLblZhao.text = XmlModel.GetLanguage("arena_yibing");
		
		mBtnGet = UnityHelper.GetButton(transform,"All/get");
		EventDelegate.Add(mBtnGet.onClick,OnClickGet);
		UnityHelper.GetLabel(mBtnGet.transform,"Label").text = XmlModel.GetLanguage("town_ling");	
		isReturn = false;
		// With no cached levy info, the reply comes back through the "GetInfo" observer into
		// openViewCallBack. Otherwise the cached value is applied at once.
		if (mGlobalModel.ZhengValue == null) {
			mGlobalModel.RequestLevyInfo();
		} else {
			openViewCallBack(mGlobalModel.ZhengValue);
		}

		base.Start();
	}
	protected override void OnDestroy ()
	{
		if(mCityModel!=null)
		{
			mCityModel.RemoveObserver("CollectionProc",CollectCallBack);
			mCityModel.RemoveObserver("GetOfficePaid",GetPaidCallBack);
		}
		if(mTrainModel!=null)
		{
			mTrainModel.RemoveObserver("RescuitBing",recuitCallBack);
		}
		if(mGlobalModel!=null)
		{
			mGlobalModel.RemoveObserver("GetInfo",openViewCallBack);
		}

		
		// Without this, the countdown handler would keep firing after the view is gone.
		UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
		isReturn = true;
		
	}


	private void openViewCallBack(object data)
	{
		ResultCollectionArmyValue xml = data as ResultCollectionArmyValue;
		time = xml.coldtime;
		StartServerTime(time);
		XmlBuild build1=XmlModel.Get<XmlBuild>(22000008);
		XmlBuild build2=XmlModel.Get<XmlBuild>(22000005);
		// Each button shows only once the town level reaches its building's open_point.
		mBtnZheng.gameObject.SetActive(mCityModel.townLevel < build1.open_point ? false : true);
		mBtnZhao.gameObject.SetActive(mCityModel.townLevel < build2.open_point ? false : true);
		// Shows 8 minus proc_num, white while proc_num is above 0 and red at 0. For example,
		// proc_num 3 gives "5/8".
		mLblLeave.text = (xml.proc_num > 0?"[ffffff]":"[ff0000]") + (8-xml.proc_num) + "/8[-]";
	}

	private void GetPaidCallBack(object data)
	{
		mLblLing.text = "[ff0000]0 / 1[-]";
	}

	private void OnClickZhengLiang()
	{
		// Remembered so the reply handler and SetButtonsState know which levy was collected. The
		// second argument is 0 here and 1 for gold.
		curBuildId = 22000008;
		mCityModel.RequestCollectionProc(curBuildId,0);
	}
	
	private void OnClickZhengGold()
	{
		curBuildId = 22000004;
		mCityModel.RequestCollectionProc(curBuildId,1);
	}

		private void CollectCallBack(object data)
		{
			LabelAlert.Show(XmlModel.GetLanguage("camp_show"));
			// The clicked button stays disabled until the delayed call 3 units later turns it back
			// on.
			SetButtonsState(false);
			if(curBuildId == 22000008)
			{
				mLblLiangNum.text = "0";
				HomeController.GetBuildByName("Farm").ClearFlag(0);
			}else
			{
				mLblGoldNum.text = "0";
				HomeController.GetBuildByName("House").ClearFlag(0);
				HomeController.GetBuildByName("House1").ClearFlag(0);
				HomeController.GetBuildByName("House2").ClearFlag(0);
				HomeController.GetBuildByName("House3").ClearFlag(0);
			}
			if(isReturn)
			{
				return ;
			}
			UpdateManager.GetInstance().DelayCall(delegate {
				SetButtonsState(true);
			},3);
		}

	private void SetButtonsState(bool isEnable)
	{
		if (curBuildId == 22000004)
		{
			// A destroyed Unity object tests false here, so a button already torn down is skipped.
			if (mBtnZhan)
				mBtnZhan.enabled = isEnable;
		}
		else if (curBuildId == 22000008)
		{
			if (mBtnZheng)
				mBtnZheng.enabled = isEnable;
		}
	}
	
	private void StartServerTime(long time)
	{
		if (time > 0) {
			UpdateServerTime();
			// Removing before adding keeps a single handler when a new cooldown restarts the
			// countdown.
			UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
			UpdateManager.GetInstance().AddTimerHandler(UpdataCountDownTime, 1, -1);
		} else {
			mLblLeng.text = XmlModel.GetLanguage("arena_leng")+"00:00";
		}
	}
	private void UpdataCountDownTime()
	{
		UpdateServerTime();
		// Stops after 00:00 has been drawn. From time 2, the first call draws 00:02, the ticks
		// draw 00:01 and then 00:00, and time ends at -1.
		if (time < 0) {
			UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
		}
	}
	
	private void UpdateServerTime()
	{
		// Hours are dropped, so 3725 seconds gives 125 after the modulo and draws 02:05.
		mLblLeng.text = XmlModel.GetLanguage("arena_leng")+string.Format("{0:00}:{1:00}", time%3600/60, time%3600%60);
		time--;
	}


	private void recuitCallBack(object data)
	{
		ResultCollectionArmyValue xml = data as ResultCollectionArmyValue;
		LabelAlert.Show(XmlModel.GetLanguage("city_zheng"));
		time = xml.coldtime;
		StartServerTime(time);
		mLblLeave.text =( xml.proc_num > 0?"[ffffff]":"[ff0000]") + (8-xml.proc_num) + "/8[-]";
		// Caching the result in GlobalModel lets the next Start use it without a new request.
		mGlobalModel.ZhengValue = xml;
		mGlobalModel.SetZhengTime();
	}
	
	private void OnClickZhao()
	{
		// While the cooldown runs, an alert is shown instead of sending a recruit request.
		if (time > 0) {
			LabelAlert.Show(XmlModel.GetLanguage("8_11"));
		}else {
			mTrainModel.requestRescuit();
		}
	}

		private void OnClickGet()
		{
			mCityModel.RequestGetOfficePaid();
		}


}
