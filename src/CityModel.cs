/*
 * Keeps the client's city state and runs building and user requests over SocketManager. The
 * constructor registers a response type for each User or Build action and attaches a callback to
 * most of them. Each Request method sends a message and remembers its argument in a field
 * (lastNiceName, lastHeadId, lastUpGradeBuildID, lastSubTime, lastClickBuild), which the matching
 * callback reads after ActionResult.Check. Callbacks update the cached ResultBuildingValue and
 * notify observers with string event names. Building properties are looked up lazily from that
 * cache through the XmlBuild table, which is also loaded on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityModel : Model 
{
	private SocketManager mSocketManager;
	
	/// <summary>
	/// Starts at 1, is overwritten with maxteam when building info arrives, and goes up by one
	/// after each successful queue purchase.
	/// </summary>
	public int maxTimeCount = 1;

	public int openBuildID;

	public int lastSubTime;

	public int lastClickBuild ;

	public bool isPaid;

	public bool isAllGold;

	public int lastUpGradeBuildID ;

	public int lastHeadId;

	public CityModel()
	{
		mSocketManager = SocketManager.GetInstance();

		// Actions 5, 6 and 8 are registered by number rather than through an enum.
		mSocketManager.RegisterProtocol ( ProtocolType.User, (int)GameUserActionType.ChangeName, typeof(ActionResult  ) );
		mSocketManager.RegisterProtocol ( ProtocolType.User, 5, typeof(ResultLoginGameValue  ) );
		mSocketManager.RegisterProtocol ( ProtocolType.User, 6, typeof(ActionResult  ) );

		mSocketManager.RegisterProtocol ( ProtocolType.Build, (int)BuildActionType.GetBuildInfo, typeof( ResultBuildingValue ) );
		mSocketManager.RegisterProtocol ( ProtocolType.Build, (int)BuildActionType.UpGradeBuilding, typeof( BuildUpLevelValue ) );
		mSocketManager.RegisterProtocol ( ProtocolType.Build, (int)BuildActionType.GetPaid, typeof( ActionResult ) );
		mSocketManager.RegisterProtocol ( ProtocolType.Build, (int)BuildActionType.Speedqueue, typeof( ActionResult ) );
		mSocketManager.RegisterProtocol ( ProtocolType.Build, (int)BuildActionType.Addbuildqueue, typeof( ActionResult ) );
		mSocketManager.RegisterProtocol ( ProtocolType.Build, (int)BuildActionType.CollectionProc, typeof( ActionResult ) );
		mSocketManager.RegisterProtocol ( ProtocolType.Build, (int)BuildActionType.RepairBuiling, typeof( ActionResult ) );
		mSocketManager.RegisterProtocol ( ProtocolType.Build, 8, typeof( ResultFreeActionListValue ) );

		mSocketManager.RegisterCallback( ProtocolType.User , (int)GameUserActionType.ChangeName , ChangeNameCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.User , 5 , SetPushCallback , true );	
		mSocketManager.RegisterCallback( ProtocolType.Build , (int)BuildActionType.GetBuildInfo , BuildingInfoCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.Build , (int)BuildActionType.UpGradeBuilding , UpGradeBuildingCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.Build , (int)BuildActionType.GetPaid , GetOfficePaidCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.Build , (int)BuildActionType.Speedqueue , SpeedqueueCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.Build , (int)BuildActionType.Addbuildqueue , AddbuildqueueCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.Build , (int)BuildActionType.CollectionProc , CollectionProcCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.Build , (int)BuildActionType.RepairBuiling , RepairBuilingCallback , true );
		mSocketManager.RegisterCallback( ProtocolType.Build , 8 , FreeActionCallback , true );

	}

	public string lastNiceName = string.Empty;

	public bool isFirst  = true;

	public int townLevel
	{
		get{ 
			// Returns 0 while building info has not arrived or the building is missing from it.
			return townValue == null? 0 : townValue.clv ;
		}
	}

	BuildingValue mTownValue;
	public BuildingValue townValue
	{
		get
		{
			// A null result is not remembered, so the lookup is retried on every access until the
			// building is found. Afterwards it is held until BuildingInfoCallback clears it. The
			// lookup needs an XmlBuild entry keyed "Town", because .id is read directly.
			if( mTownValue == null )
			{
				mTownValue = GetBuildDataById( GetXmlByName("Town" ).id ) ;
			}
			return mTownValue;
		}
	}

	public int  campLevel
	{
		get{ 
			return campValue == null? 0 : campValue.clv ;
		}
	}
	BuildingValue mCampValue;
	public BuildingValue campValue
	{
		get
		{
			if( mCampValue == null )
			{
				mCampValue = GetBuildDataById( GetXmlByName("Camp" ).id ) ;
			}
			return mCampValue;
		}
		
	}
	public int meetingLevel
	{
		get{ 
			return meetingValue == null? 0 : meetingValue.clv ;
		}
	}
	BuildingValue mMeetingValue;
	public BuildingValue meetingValue
	{
		get
		{
			if( mMeetingValue == null )
			{
				mMeetingValue = GetBuildDataById( GetXmlByName("Meeting" ).id ) ;
			}
			return mMeetingValue;
		}
		
	}
	public int  trainingLevel
	{
		get{ 
			return trainingValue == null? 0 : trainingValue.clv ;
		}
	}
	BuildingValue mTrainingValue;
	public BuildingValue trainingValue
	{
		get
		{
			if( mTrainingValue == null )
			{
				mTrainingValue = GetBuildDataById( GetXmlByName("Training" ).id ) ;
			}
			return mTrainingValue;
		}
	}
	public int  storageLevel
	{
		get{ 
			return storageValue == null? 0 : storageValue.clv ;
		}
	}
	BuildingValue mStorageValue;
	public BuildingValue storageValue
	{
		get
		{
			if( mStorageValue == null )
			{
				mStorageValue = GetBuildDataById( GetXmlByName("Storage" ).id ) ;
			}
			return mStorageValue;
		}
	}
	public int  farmLevel
	{
		get{ 
			return farmValue == null? 0 : farmValue.clv ;
		}
	}
	BuildingValue mFarmValue;
	public BuildingValue farmValue
	{
		get
		{
			if( mFarmValue == null )
			{
				mFarmValue = GetBuildDataById( GetXmlByName("Farm" ).id  ) ;
			}
			return mFarmValue;
		}
	}

	/// <summary>
	/// The minimums start at 100 and the maximums at 0, and InitXmlList only moves them toward the
	/// data. For example, town open points of 150 and 300 give a minimum of 100 and a maximum of
	/// 300.
	/// </summary>
	int mMinTownPoint = 100;

	public int minTownPoint
	{
		get 
		{
			// A null mOpenPoints means the XmlBuild table has not been loaded yet. All of these
			// getters load it on first use.
			if( mOpenPoints == null )
			{
				InitXmlList( );
			}
			return mMinTownPoint;
		}
	}

	int mMaxTownPoint ;

	public int maxTownPoint
	{
		get 
		{
			if( mOpenPoints == null )
			{
				InitXmlList( );
			}
			return mMaxTownPoint;
		}
	}

	int mMinUserPoint = 100;

	public int minUserPoint
	{
		get 
		{
			if( mOpenPoints == null )
			{
				InitXmlList( );
			}
			return mMinUserPoint;
		}
	}

	int mMaxUserPoint = 0;

	public int maxUserPoint
	{
		get 
		{
			if( mOpenPoints == null )
			{
				InitXmlList( );
			}
			return mMaxUserPoint;
		}
	}
	
	public XmlBuild GetXmlByName( string name )
	{
		if( mOpenPoints == null )
		{
			InitXmlList( );
		}
		
		foreach (XmlBuild item in mOpenPoints) 
		{
			if( item.key == name )
			{
				return item;
			}
		}
		return null;
	}
	
	public XmlBuild GetXmlById( int id )
	{
		if( mOpenPoints == null )
		{
			InitXmlList( );
		}
		
		foreach (XmlBuild item in mOpenPoints) 
		{
			if( item.id == id )
			{
				return item;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns matching entries in table order and an empty queue when none match. Type 1 is the
	/// kind InitXmlList folds into the user point range, and type 2 is the kind it folds into the
	/// town point range.
	/// </summary>
	public Queue< XmlBuild > GetXmlByPoint( int point , int type = 1  )
	{
		if( mOpenPoints == null )
		{
			InitXmlList( );
		}
		
		Queue< XmlBuild > builds = new Queue<XmlBuild>();
		
		foreach (XmlBuild item in mOpenPoints) 
		{
			if( item.open_type == type && item.open_point == point )
			{
				builds.Enqueue( item );
			}
		}

		return builds;
	}
	
	/// <summary>
	/// Runs only while mOpenPoints is null, so the ranges are folded in a single time. Entries with
	/// an open_point of 0 or less never affect the minimums or maximums.
	/// </summary>
	private void InitXmlList( )
	{
		mOpenPoints = XmlModel.GetAll<XmlBuild>();
		
		foreach (XmlBuild item in mOpenPoints)
		{
			if( item.open_type == 1 && item.open_point > 0 )
			{
				if( item.open_point < mMinUserPoint )
					mMinUserPoint = item.open_point;
				
				if( item.open_point > mMaxUserPoint )
					mMaxUserPoint = item.open_point;
			}
			
			if( item.open_type == 2 && item.open_point > 0 )
			{
				if( item.open_point < mMinTownPoint )
					mMinTownPoint = item.open_point;
				
				if( item.open_point > mMaxTownPoint )
					mMaxTownPoint = item.open_point;
			}
		}
	}
	
	private List< XmlBuild > mOpenPoints;

	//获取数据
	ResultBuildingValue mBuildsCache;

	public ResultBuildingValue buildsCache
	{
		get 
		{
			return mBuildsCache;
		}
	}
	
	FreeBuildActionListValue[] mFreeCache;

	public FreeBuildActionListValue[] freeCache
	{
		get
		{
			return mFreeCache;
		}
	}

	/// <summary>
	/// Scans blist by bid. Returns null when no building info is cached yet or when no entry
	/// matches.
	/// </summary>
	public BuildingValue GetBuildDataById( int id )
	{
		if( mBuildsCache != null && mBuildsCache.blist != null )
		{
			foreach (BuildingValue item in mBuildsCache.blist) 
			{
				if( item.bid == id )
				{
					return item;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 请求更改昵称
	/// </summary>
	/// <param name="nickname">昵称</param>
	public void RequsetChangeName( string nickname )
	{
		ASObject passObj = new ASObject(  );
		// The name is kept until ChangeNameCallback succeeds, and only then is it applied to the
		// user.
		lastNiceName = nickname;
		passObj[ "nickname" ] = lastNiceName;

		mSocketManager.PushMessage( ProtocolType.User , (int)GameUserActionType.ChangeName , passObj );
	}

	public void RequsetChangeHead( int headid )
	{
		ASObject passObj = new ASObject(  );
		lastHeadId = headid;
		passObj[ "headid" ] = lastHeadId;
		
		// Head changes use the same ChangeName action, with a "headid" field instead. The callback
		// tells the two apart by which pending field is set.
		mSocketManager.PushMessage( ProtocolType.User , (int)GameUserActionType.ChangeName , passObj );
	}

	void ChangeNameCallback( ASObject response , ASObject request )
	{
		if( ActionResult.Check( response, false, true ) )
		{
			// A pending name takes precedence. If both a name and a head are pending, the first
			// successful response applies the name and the next one applies the head.
			if( lastNiceName != string.Empty )
			{
				GlobalModel.GetUser().nickname = lastNiceName;
				
				lastNiceName = string.Empty;
				
				NotifyAnObserver( "ChangeName" , null );
			}
			else if( lastHeadId > 0 )
			{
				GlobalModel.GetUser().avatarID = lastHeadId;
				
				lastHeadId = 0;
				
				NotifyAnObserver( "ChangeHead" , null );
			}
		}
	}

	/// <summary>
	/// 请求设置推送
	/// </summary>
	public void RequsetSetPush(  )
	{
		mSocketManager.PushMessage( ProtocolType.User , 5  );
	}
	
	void SetPushCallback( ASObject response  , ASObject request )
	{
		ResultLoginGameValue result = response[ "data" ] as ResultLoginGameValue;
	
		// Observers of "SET_PUSH" receive only listValue, not the whole result.
		if( ActionResult.Check( result.actionResult ) )
		{
			NotifyAnObserver( "SET_PUSH" , result.listValue );
		}
	}

	public void RequestSetPush(int id , int flag, bool isBatch = false  )
	{
		ASObject  passObj = new ASObject();

		passObj[ "id" ] = id;

		passObj[ "val" ] = flag;
		// The boolean is sent as 1 or 0.
		passObj[ "batch" ] = isBatch? 1 : 0;
		
		
		mSocketManager.PushMessage( ProtocolType.User , 6 , passObj );

	}

	/// <summary>
	/// 请求获取城市建筑信息
	/// </summary>
	public void RequsetBuildingInfo()
	{
		// Once the data is cached, no request is sent. Observers get "GetBuildInfo" synchronously
		// with the cached object.
		if (mBuildsCache == null)
		{
			mSocketManager.PushMessage(ProtocolType.Build, (int) BuildActionType.GetBuildInfo);	
		}
		else
		{
			NotifyAnObserver("GetBuildInfo", mBuildsCache);
		}
	}
	
	void BuildingInfoCallback(ASObject response, ASObject request)
	{
		ResultBuildingValue obj = response["data"] as ResultBuildingValue;
		if (ActionResult.Check(obj.actionResult))
		{
			mBuildsCache = obj;

			maxTimeCount = mBuildsCache.maxteam ;

			// isPaid is true when paid_status is 0.
			isPaid = mBuildsCache.paid_status == 0 ;
		
			// The lazily cached building references point into the previous blist, so they are
			// dropped and looked up again from the new data.
			mTownValue = mCampValue = mMeetingValue = mTrainingValue = mStorageValue = mFarmValue = null ;

			NotifyAnObserver("GetBuildInfo", mBuildsCache);
		}
	}
	
	/// <summary>
	/// 升级建筑
	/// </summary>
	/// <param name="bid">建筑类型Id</param>
	/// <param name="fast">是否金币加速 0不加速 1加速</param>
	public void RequsetUpGradeBuilding(int bid,int fast=0)
	{	
		// Reset to 0 at the end of the callback whether the upgrade succeeds or fails.
		lastUpGradeBuildID = bid ;

		ASObject passObj = new ASObject();
		passObj["bid"] = bid;
		passObj["fast"] = fast;
		mSocketManager.PushMessage(ProtocolType.Build, (int)BuildActionType.UpGradeBuilding, passObj);
	}
	
	void UpGradeBuildingCallback(ASObject response, ASObject request)
	{
		BuildUpLevelValue buildingValue = response["data"] as BuildUpLevelValue;
		if (ActionResult.Check(buildingValue.actionResult, true ))
		{
			// Building info must already be cached here, because mBuildsCache is used without a
			// null check.
			mBuildsCache.coldlist = buildingValue.coldlist;
			
			// Upgrading the town also asks for fresh building info. The clv increment below
			// changes the current entry, and the response that arrives later replaces the whole
			// cache.
			if (lastUpGradeBuildID == townValue.bid)
			{
				mSocketManager.PushMessage(ProtocolType.Build, (int)BuildActionType.GetBuildInfo);
			}

			BuildingValue build = GetBuildDataById(lastUpGradeBuildID);
			if (build != null)
			{
				build.clv++;
			}

			NotifyAnObserver("UpGradeBuild", buildingValue.coldlist);

			AudioManager.PlaySound("build_up");
		}
		else 
		{
			NotifyAnObserver("GetBuildInfoError", null );

			// The offer to buy another queue appears only in the "Process" module, for message
			// code "3_9", and while maxTimeCount is below 4. The price shown is 500 up to a count
			// of 2 and 2000 at 3. Confirming (detail 1) sends RequestAddbuildqueue.
			if( ModuleManager.Current != null  && ModuleManager.Current.name == "Process" && buildingValue.actionResult.msg == "3_9" && maxTimeCount < 4 )
			{
				Alert.Show( string.Format(XmlModel.GetLanguage("city_requestAddTeam") , maxTimeCount > 2? 2000 : 500  ) , null , 3 , null , delegate(uint detail) {
				
					if( detail == 1 )
					{
						RequestAddbuildqueue();
					}
				});
			}
		}
		
		lastUpGradeBuildID = 0 ;
	}

	/// <summary>
	/// 领取官衙薪水
	/// </summary>
	public void RequestGetOfficePaid()
	{
		// Capacity comes from the XmlWarehouse row for the current storage level, which is 0 when
		// storage is unknown. The request is sent only while silver is below vault.
		XmlWarehouse xml = XmlModel.Get< XmlWarehouse>( storageLevel );

		if( GlobalModel.GetUser().silver < xml.vault )
		{
			mSocketManager.PushMessage(ProtocolType.Build, (int)BuildActionType.GetPaid);
		}
		else 
		{
			LabelAlert.Show( XmlModel.GetLanguage("town_goldMax") );
		}
	}
	
	void GetOfficePaidCallback(ASObject response, ASObject request)
	{
		if (ActionResult.Check(response, false, true))
		{
			isPaid = true;
			NotifyAnObserver("GetOfficePaid", null);
		}
	}

	/// <summary>
	/// 花钱加三阵地队列速度
	/// </summary>
	/// <param name="id">对列Id</param>
	/// <param name="type">0-建筑 1-耕种 2-募兵</param>
	public void RequestSpeedqueue(int id, int type)
	{
		ASObject passObj = new ASObject();
		// lastSubTime holds the queue id that SpeedqueueCallback removes from coldlist.
		lastSubTime = id;
		passObj["id"] = id;
		passObj["type"] = type;
		mSocketManager.PushMessage(ProtocolType.Build , (int)BuildActionType.Speedqueue, passObj);
	}
	
	void SpeedqueueCallback(ASObject response, ASObject request)
	{
		if (ActionResult.Check(response, false, true))
		{
			if (mBuildsCache.coldlist != null)
			{
				// With two or more queues, only the matching entries are removed. With one queue,
				// the list becomes null whether or not its qid matches, so [qid 3] sped up with id
				// 5 still ends as null.
				if (mBuildsCache.coldlist.Length > 1)
				{
					// Queues with the requested id are left out of the new list.
					List<ColdListValue> destination = new List<ColdListValue>();
					foreach (ColdListValue item in mBuildsCache.coldlist)
					{
						if (item.qid == lastSubTime)
						{
							item.Clear();
							continue;
						}
						
						destination.Add(item);
					}
					
					mBuildsCache.coldlist = destination.ToArray();
				}
				else
				{	
					mBuildsCache.coldlist = null;
				}
			}

			NotifyAnObserver("Speedqueue", null);
		}
	}

	/// <summary>
	/// 增加一次升级队列
	/// </summary>
	public void RequestAddbuildqueue()
	{
		mSocketManager.PushMessage(ProtocolType.Build , (int)BuildActionType.Addbuildqueue);
	}
	
	void AddbuildqueueCallback(ASObject response, ASObject request)
	{
		if (ActionResult.Check(response, false, true))
		{
			// Both counters are increased together, so maxTimeCount stays equal to maxteam.
			maxTimeCount++;
			mBuildsCache.maxteam++;
			NotifyAnObserver("Addbuildqueue", null);
		}
	}
	
	/// <summary>
	/// 请求采金请求,耕种金币收集协议
	/// </summary>
	/// <param name="bid">建筑Id</param>
	/// <param name="proc">0-普通采集 1-全采 2-耕种(金币)</param>
	public void RequestCollectionProc(int bid, int proc = 0)
	{
		lastClickBuild = bid;

		// isAllGold is true only for proc 1.
		isAllGold = proc == 1;

		// needDelay is set before sending and cleared here only on failure. On success it stays
		// set for whatever handles "CollectionProc".
		GlobalModel.GetInstance().needDelay = true;

		ASObject passObj = new ASObject();
		passObj["bid"] = lastClickBuild;
		passObj["proc"] = proc;
		mSocketManager.PushMessage(ProtocolType.Build, (int)BuildActionType.CollectionProc, passObj);
	}
	
	void CollectionProcCallback(ASObject response, ASObject request)
	{
		if (ActionResult.Check(response))
		{
			NotifyAnObserver("CollectionProc", null);
		}
		else 
		{
			GlobalModel.GetInstance().needDelay = false;
		}
	}

	/// <summary>
	/// 请求修复建筑
	/// </summary>
	/// <param name="bid">建筑Id</param>
	public void RequestRepairBuiling(int bid)
	{
		ASObject passObj = new ASObject();
		passObj["bid"] = bid;
		mSocketManager.PushMessage(ProtocolType.Build, (int)BuildActionType.RepairBuiling, passObj);
	}
	
	void RepairBuilingCallback(ASObject response, ASObject request)
	{
		if (ActionResult.Check(response, false, true))
		{
			NotifyAnObserver("RepairBuiling", null);
		}
	}
	
	/// <summary>
	/// 请求免费花
	/// </summary>
	public void RequestFreeActions()
	{
		mSocketManager.PushMessage(ProtocolType.Build , 8);
	}
	
	void FreeActionCallback(ASObject response, ASObject request)
	{
		ResultFreeActionListValue obj = response["data"] as ResultFreeActionListValue;
		if (ActionResult.Check(obj.actionResult, false, true))
		{
			// The list is kept in mFreeCache for freeCache readers and is also passed to
			// observers.
			mFreeCache = obj.listValue;
			NotifyAnObserver("FreeActions", obj.listValue);
		}
	}

}
