// @RootType Model

using UnityEngine;
using System;

public class TavernModel : Model {
	/// <summary>
	/// Socket singleton. The constructor registers a response type and callback for each (2, n)
	/// message, so replies reach this model's handlers only after construction.
	/// </summary>
	public SocketManager mSocketManager;
	public bool isHasRecuit = true;				/// <是否有求贤令>
    /// <summary>
    /// Stays null until a 2/14, 2/15, 2/16 or 2/17 reply succeeds. OpenHolyWaterView and
    /// TavernHolyWaterController.UpdataCrystalNum both test it for null before use.
    /// </summary>
    public CrystalValue mCrystalValue;			/// 水晶馆数据

	public TavernModel() {
		mSocketManager = SocketManager.GetInstance();

		// Message (2, 11) decodes as ResultConscribeValue; messages 14 through 18 all decode as
		// ResultCrystalValue.
		mSocketManager.RegisterProtocol(2, 11, typeof(ResultConscribeValue));
		mSocketManager.RegisterCallback(2, 11, GetSummonViewInfo,true);

		mSocketManager.RegisterProtocol (2, 14, typeof(ResultCrystalValue));
		mSocketManager.RegisterCallback (2, 14, GetHolyWaterViewInfo,true);

		mSocketManager.RegisterProtocol (2, 15, typeof(ResultCrystalValue));
		mSocketManager.RegisterCallback (2, 15, GetActivationCrystalInfo,true);

		mSocketManager.RegisterProtocol (2, 16, typeof(ResultCrystalValue));
		mSocketManager.RegisterCallback (2, 16, GetUpdateCrystalNumInfo,true);

		mSocketManager.RegisterProtocol (2, 17, typeof(ResultCrystalValue));
		mSocketManager.RegisterCallback (2, 17, GetCollectCrystalInfo,true);

		mSocketManager.RegisterProtocol (2, 18, typeof(ResultCrystalValue));
		mSocketManager.RegisterCallback (2, 18, GetExchangeCrystalInfo,true);
	}

    /// <summary>
    /// Passes on only the arguments given. A null obj drops obj2 as well, so a call with obj null
    /// and obj2 set sends no arguments.
    /// </summary>
    public void ModelCallMethod(string text, object obj = null, object obj2 = null)
    {
        if (obj == null)
        {
            CallMethod(text);
        }
        else if (obj2 == null)
        {
            CallMethod(text, obj );
        }
        else
        {
            CallMethod(text, obj , obj2);
        }
    }
	
	
	#region 征召界面
	/// <summary>
	/// 打开征召界面
	/// </summary>
	public void OpenSummonView (int id) {
		ASObject aso = new ASObject();
		aso["hero_id"] = id;
		mSocketManager.PushMessage(2, 11, aso);		
	}
	
	private void GetSummonViewInfo (ASObject response, ASObject request) {
		ResultConscribeValue conscribeValue = response["data"] as ResultConscribeValue;
		// This handler and the update, collect and exchange handlers pass true as Check's third
		// argument and do nothing on failure. The view and activation handlers pass false and show
		// or route failure messages themselves.
		if (ActionResult.Check(conscribeValue.actionResult, false, true)) {
			NotifyAnObserver("HeroController",conscribeValue);
		}
	}
	#endregion
	
	#region 水晶馆
	/// <summary>
	/// 打开水晶馆
	/// </summary>
	public void OpenHolyWaterView() {
		// Uses the cached value when present, so the server is queried only while mCrystalValue is
		// null. The reply handler then raises the same Update_crystal_view notification.
		if (mCrystalValue != null) {
			NotifyAnObserver("Update_crystal_view",mCrystalValue);
		}else{
			ASObject aso = new ASObject();
			aso["user_id"] = GlobalModel.GetUser().id;
			mSocketManager.PushMessage(2, 14, aso);
		}
		
	}
	
	private void GetHolyWaterViewInfo (ASObject response, ASObject request) {
		ResultCrystalValue resultValue = response["data"] as ResultCrystalValue;
		if (ActionResult.Check (resultValue.actionResult, false, false)) {
			mCrystalValue = resultValue.crystal;
			NotifyAnObserver("Update_crystal_view",mCrystalValue);
		}else if (resultValue.actionResult.msg.Equals("2_25")) {
			NotifyAnObserver("open_shop",null);
		}else{
			LabelAlert.Show(XmlModel.GetLanguage(resultValue.actionResult.msg));
		}
	}
	
	/// <summary>
	/// 火祭晶石
	/// type 类型（10：紫水晶，11：橙水晶）
	/// </summary>
	public void ActivationCrystal(int type)
	{
		ASObject aso = new ASObject();
		aso["user_id"] = GlobalModel.GetUser().id;
		aso["type"] = type;
        mSocketManager.PushMessage(2, 15, aso);
	}
	
	private void GetActivationCrystalInfo (ASObject response, ASObject request)
	{
		ResultCrystalValue resultValue = response["data"] as ResultCrystalValue;
		if (ActionResult.Check (resultValue.actionResult, false, false)) {
			mCrystalValue=resultValue.crystal;
			// Both activation and UpdateCrystalNum replies raise Activation_crystal, so observers
			// cannot tell them apart by name.
			NotifyAnObserver("Activation_crystal",resultValue.crystal);
		}else if (resultValue.actionResult.msg.Equals("2_25")) {		//水晶不足
			NotifyAnObserver("open_shop",null);
		}else if(resultValue.actionResult.msg.Equals("2_26")){			//元宝不足
			NotifyAnObserver("open_gem_shop",null);
		}else{
			LabelAlert.Show(XmlModel.GetLanguage(resultValue.actionResult.msg));
		}
	}
	
	/// <summary>
	/// 更新晶石
	/// type 类型（10：紫水晶，11：橙水晶）
	/// </summary>
	public void UpdateCrystalNum(int type)
	{
		ASObject aso = new ASObject();
		aso["user_id"] = GlobalModel.GetUser().id;
		aso["type"] = type;
        mSocketManager.PushMessage(2, 16, aso);
	}
	
	private void GetUpdateCrystalNumInfo (ASObject response, ASObject request) {
		ResultCrystalValue resultValue = response["data"] as ResultCrystalValue;
		if (ActionResult.Check (resultValue.actionResult, false, true)) {
			mCrystalValue=resultValue.crystal;
			NotifyAnObserver("Activation_crystal",resultValue.crystal);
		}
	}
	
	/// <summary>
	/// 收集晶石
	/// </summary>
	public void CollectCrystal()
	{
		ASObject aso = new ASObject();
		aso["user_id"] = GlobalModel.GetUser().id;
        mSocketManager.PushMessage(2, 17, aso);
	}
	
	private void GetCollectCrystalInfo (ASObject response, ASObject request){
		ResultCrystalValue resultValue = response["data"] as ResultCrystalValue;
		if (ActionResult.Check (resultValue.actionResult, false, true)) {
			// status is set to 0 locally before the reply is cached and broadcast, overriding the
			// status the server sent.
			resultValue.crystal.status=0;
			mCrystalValue=resultValue.crystal;
			// Show_harvest receives the whole result, while Update_crystal_view receives only its
			// crystal.
			NotifyAnObserver("Show_harvest",resultValue);
			NotifyAnObserver("Update_crystal_view",resultValue.crystal);
		}
	}
	
	/// <summary>
	/// 兑换晶石
	/// </summary>
	public void ExchangeCrystal()
	{
		ASObject aso = new ASObject();
		aso["user_id"] = GlobalModel.GetUser().id;
        mSocketManager.PushMessage(2, 18, aso);
	}
	
	private void GetExchangeCrystalInfo (ASObject response, ASObject request){
		ResultCrystalValue resultValue = response["data"] as ResultCrystalValue;
		// Exchange does not overwrite mCrystalValue. Observers of Exchange_success get the reply's
		// crystal data, but the cache keeps its previous value.
		if (ActionResult.Check (resultValue.actionResult, false, true)) {
			LabelAlert.Show(XmlModel.GetLanguage("tavern_exchange_success"));
			NotifyAnObserver("Exchange_success",resultValue.crystal);
		}
	}
	#endregion
	
	

}
