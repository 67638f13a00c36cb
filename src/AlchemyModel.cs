/*
 * Holds client state and server traffic for the alchemy feature. The constructor binds each
 * alchemy action id on the SocketManager to a response type and a callback. Each Request method
 * pushes a message, and its callback checks the ActionResult, updates cached state and notifies
 * observers by key: open_Alchemy, show_Alchemy, open_Medicine, show_MedicineAward or open_Rob. The
 * slot list in mTalchemyValue is shared by the countdown timer, AddAlchemyCallback and
 * DeleteMaterial, so an Open reply must arrive before any Add or Getmaterial reply. The slot that
 * a Getmaterial reply removes is the one named by the latest RequestGetAndFast call.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlchemyModel : Model
{
	private SocketManager mSocketManager;
	public readonly int[] intPrice = {50,100,150};
	/// <summary>
	/// Owned materials as of the last Medicineinfo reply; GetAllMaterialCallback clears and refills
	/// it, and GetMaterialNum searches it.
	/// </summary>
	public List<TalchemyMedicineInfoListValue> listMaterial; 
	public int getting_material_id;
	/// <summary>
	/// Last successful Open reply. UpdateGetTimer counts its slots down, AddAlchemyCallback raises
	/// shed and DeleteMaterial removes slots, all in place.
	/// </summary>
	private TalchemyInfoValue mTalchemyValue;
	/// <summary>
	/// Material id sent by the latest RequestGetAndFast; DeleteMaterial matches slots against it
	/// when the reply comes back.
	/// </summary>
	string mMaterial_id;
	/// <summary>
	/// Recipe id of the latest RequestMakeMedicine call, kept for readers of the model.
	/// </summary>
	public int medicine_id;
	public int material_id;
	TalchemyMedicineInfoValue mMedicineInfoValue;
	/// <summary>
	/// Last rob list. RobAddTimesCallback edits its counters in place, so a FightRobList reply must
	/// come before a FightChallenge reply.
	/// </summary>
	private TalchemyMulctListValue mMulctListValue;
	/// <summary>
	/// First reward of the latest successful snatch, or null when the reply listed none.
	/// </summary>
	public CommonRewardValue material_value;
	
	public AlchemyModel(){
		this.mSocketManager = SocketManager.GetInstance();
		listMaterial = new List<TalchemyMedicineInfoListValue>();

		// Each action below is registered twice: once with the type that the reply's "data" is
		// cast to, and once with the callback that handles it.
		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Open, typeof(TalchemyInfoValue));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Open, OpenAlchemyCallback,true);
		
		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Add, typeof( ActionResult ));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Add, AddAlchemyCallback,true);
		
		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Makematerial, typeof( ActionResult ));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Makematerial, MakeMaterialCallback,true);

		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Getmaterial, typeof( ActionResult ));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Getmaterial, GetAndFastCallback,true);
		
		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Medicineinfo, typeof(TalchemyMedicineInfoValue));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Medicineinfo, GetAllMaterialCallback,true);

		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Makemedicine, typeof( ActionResult ));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Makemedicine, MakeMedicineCallback,true);

		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightRobList, typeof( TalchemyMulctListValue ));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightRobList, OpenRobMaterialCallback,true);
		
		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightChallenge, typeof( ActionResult ));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightChallenge, RobAddTimesCallback,true);
		
		mSocketManager.RegisterProtocol( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightSnatchMulct, typeof( TalchemySnatchMulctValue ));
		mSocketManager.RegisterCallback( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightSnatchMulct, RobOnesCallback,true);
	}
	
	/// <summary>
	/// 打开炼药厂
	/// </summary>
	public void RequestOpenAlchemy(){
		// Sends no payload; the reply goes to OpenAlchemyCallback.
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Open, null);
	}
	void OpenAlchemyCallback(ASObject response, ASObject request){
		TalchemyInfoValue value=response["data"] as TalchemyInfoValue;
		if( ActionResult.Check(value.actionResult) ){
			mTalchemyValue=value;
			// The handler is removed before it is added again, so repeated opens, including local
			// replays from RefreshOpenAlchemy, do not register the countdown twice.
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateGetTimer);
			UpdateManager.GetInstance().AddTimerHandler(UpdateGetTimer, 1, -1);
			NotifyAnObserver("open_Alchemy", value);
		}
	}

	/// <summary>
	/// Each tick lowers every slot's Time by one and resets 0 or less to 0, e.g. 2 → 1 → 0 → 0.
	/// With a null or empty list it unregisters itself.
	/// </summary>
	void UpdateGetTimer(){
		if(mTalchemyValue.List_vo!=null && mTalchemyValue.List_vo.Length>0){
			for(int i=0;i<mTalchemyValue.List_vo.Length;i++){
				if(mTalchemyValue.List_vo[i].Time<=0){
					mTalchemyValue.List_vo[i].Time=0;
				}else{
					mTalchemyValue.List_vo[i].Time--;
				}
			}
		}else{
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateGetTimer);
		}
	}

	void RefreshOpenAlchemy()
	{
		// Wraps the cached info as a response and replays OpenAlchemyCallback, so observers get
		// open_Alchemy after local edits without a server request. The callback never reads the
		// null request.
		ASObject value=new ASObject();
		value ["data"] = mTalchemyValue;
		OpenAlchemyCallback(value, null);
	}
	
	/// <summary>
	/// 增加药材消息
	/// </summary>
	public void RequestAddAlchemy(){
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Add, null);
	}
	void AddAlchemyCallback(ASObject response, ASObject request){
		ActionResult value=response["data"] as ActionResult;
		if( ActionResult.Check(value) ){
			// The slot count is raised locally instead of re-requesting Open, and the view is then
			// refreshed from the cache.
			mTalchemyValue.shed++;
			RefreshOpenAlchemy();
		}
	}

	/// <summary>
	/// 开始制药
	/// </summary>
	/// <param name="id">药材ID</param>
	public void RequestMakeMaterial(int id){
		ASObject value = new ASObject ();
		value ["alchemy_seed_id"] = id;
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Makematerial, value);
	}
	void MakeMaterialCallback(ASObject response, ASObject request){
		ActionResult value=response["data"] as ActionResult;
		if( ActionResult.Check(value) ){
			// On success Open is requested again, so the new slot and its timer come from the
			// server.
			RequestOpenAlchemy();
		}
	}

	/// <summary>
	/// 完成(快速完成)
	/// </summary>
	/// <param name="id">药材编号</param>
	public void RequestGetAndFast(string id){
		// Remembered for DeleteMaterial, which runs when the reply arrives.
		mMaterial_id=id;
		ASObject value = new ASObject ();
		value ["material_id"] = id;
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Getmaterial, value);
	}
	void GetAndFastCallback(ASObject response, ASObject request){
		ActionResult value=response["data"] as ActionResult;
		if( ActionResult.Check(value) ){
			// DeleteMaterial replays open_Alchemy first, so observers see the shorter list before
			// show_Alchemy.
			DeleteMaterial();
			NotifyAnObserver("show_Alchemy", value);
		}
	}

	/// <summary>
	/// 删除完成的药材
	/// </summary>
	void DeleteMaterial(){
		// Copies all but one slot into an array one shorter; the offset index becomes 1 once the
		// slot whose Material_id matches has been passed. Example: ids [A,B,C] with B to remove:
		// i=0 copies A, i=1 matches and copies C, giving [A,C]. The last slot is never compared,
		// so removing C gives [A,B], and with no match the last slot is dropped as well. Expects
		// at least one slot.
		int index=0;
		TalchemyInfoListValue[] oldlist = new TalchemyInfoListValue[mTalchemyValue.List_vo.Length-1];
		for (int i=0; i<oldlist.Length; i++) {
			if(mTalchemyValue.List_vo[i].Material_id==mMaterial_id){
				index++;
			}
			oldlist[i]=mTalchemyValue.List_vo[i + index];
		}
		mTalchemyValue.List_vo = oldlist;
		RefreshOpenAlchemy ();
	}

	/// <summary>
	/// 打开已有药材列表
	/// </summary>
	public void RequestGetAllMaterial(){
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Medicineinfo, null);
	}

	void GetAllMaterialCallback(ASObject response, ASObject request){
		TalchemyMedicineInfoValue value=response["data"] as TalchemyMedicineInfoValue;
		if( ActionResult.Check(value.actionResult) ){
			// Clearing before refilling means a reply with a null or empty list leaves no earlier
			// materials behind. The list is filled before open_Medicine, so observers can call
			// GetMaterialNum.
			listMaterial.Clear();
			if(value.List_vo!=null && value.List_vo.Length>0){
				for(int i=0;i<value.List_vo.Length;i++){
					listMaterial.Add(value.List_vo[i]);
				}
			}
			NotifyAnObserver("open_Medicine", value);
		}
	}

	/// <summary>
	/// 开始制作成药
	/// </summary>
	/// <param name="id">成药配方编号</param>
	public void RequestMakeMedicine(int id,int type){
		// Kept in medicine_id; type is forwarded as given.
		medicine_id = id;
		ASObject value = new ASObject ();
		value ["alchemy_synthesis_id"] = id;
		value ["type"] = type;
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.Makemedicine, value);
	}
	void MakeMedicineCallback(ASObject response, ASObject request){
		ActionResult value=response["data"] as ActionResult;
		if( ActionResult.Check(value) ){
			// Observers get the award first. The follow-up Medicineinfo request then refreshes
			// listMaterial and fires open_Medicine.
			NotifyAnObserver("show_MedicineAward", value);
			RequestGetAllMaterial();
		}
	}

	/// <summary>
	/// 抢劫药材打开按钮
	/// </summary>
	/// <param name="id">药材编号</param>
	public void RequestOpenRobMaterial(int id){
		ASObject value = new ASObject ();
		value ["alchemy_synthesis_id"] = id;
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightRobList, value);
	}

	void OpenRobMaterialCallback(ASObject response, ASObject request){
		TalchemyMulctListValue value=response["data"] as TalchemyMulctListValue;
		if( ActionResult.Check(value.actionResult) ){
			// Cached so RobAddTimesCallback can adjust it and send it again.
			mMulctListValue = value;
			NotifyAnObserver("open_Rob", value);
		}
	}

	/// <summary>
	/// 增加抢劫可抢次数
	/// </summary>
	public void RequestRobAddTimes()
	{
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightChallenge, null);
	}
	void RobAddTimesCallback(ASObject response, ASObject request){
		ActionResult value=response["data"] as ActionResult;
		if( ActionResult.Check(value) ){
			// Adjusted locally without a new list request: B_count goes up by one and F_count down
			// by one, e.g. 2 and 5 become 3 and 4. The same object is then sent again as open_Rob.
			mMulctListValue.B_count++;
			mMulctListValue.F_count--;
			NotifyAnObserver("open_Rob", mMulctListValue);
		}
	}

	/// <summary>
	/// 抢夺单个
	/// </summary>
	/// <param name="id">被抢药材编号</param>
	/// <param name="user_id">被抢玩家id</param>
	public void RequestRobOnes(int id, int user_id){
		ASObject value = new ASObject ();
		value ["alchemy_synthesis_id"] = id;
		value ["fight_userid"] = user_id;
		mSocketManager.PushMessage( (int)ActionIds.Alchemy, (int)AlchemyActionIds.FightSnatchMulct, value);
	}

	void RobOnesCallback(ASObject response, ASObject request){
		TalchemySnatchMulctValue value=response["data"] as TalchemySnatchMulctValue;
		if( ActionResult.Check(value.actionResult) ){
			// Uses only the first List_vo entry: its battle report is shown, and its first reward,
			// if any, goes to material_value. No observer is notified here.
			BattleController.ShowReport(value.List_vo[0].battle_key, true);
			if(value.List_vo[0].reward_info != null && value.List_vo[0].reward_info.Length > 0) {
				material_value = value.List_vo[0].reward_info[0];
			} else {
				material_value = null;
			}
		}
	}

	/// <summary>
	/// 获取药材数量
	/// </summary>
	public int GetMaterialNum(int id)
	{
		// Linear search by itemid that returns the first match's num. Returns 0 when the item is
		// absent or no Medicineinfo reply has arrived yet.
		for(int i=0;i<listMaterial.Count;i++){
			if(listMaterial[i].itemid==id)
				return listMaterial[i].num;
		}
		return 0;
	}
}
