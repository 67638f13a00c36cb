/*
 * Holds client state and network calls for the expedition map. It registers handlers for four
 * protocol-4 messages (open map, buy times, fight, sweep), caches opened maps in mapList, and
 * tracks the current map, NPC and difficulty. Views learn of changes through NotifyAnObserver keys
 * such as openMap, showTalk, changeBuildStar, changeBuildFightNum, changeBuildArrow and
 * setArrowFalse. A won fight either moves to the next map through ChangeMap, or updates the beaten
 * NPC in ChangeNpc and writes mapValue back into mapList. RequestBuyTimes and RequestFightCity
 * read nowMapID and nowNpcValue, so both must be set first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ExpeditionModel : Model 
{
	/// <summary>
	/// Stored as an NPC's degree when it is beaten; 1 is marked as the normal level.
	/// </summary>
	public int Difficulty = 1;	//普通
	public readonly string[] strPrice = new string[] {"10", "20", "30", "40", "50", "60", "70", "80", "90"};
    private SocketManager mSocketManager;
    private GlobalModel mGlobalModel;
	public OpenMapListValue mapValue;
    public List<OpenMapListValue> mapList;
    /// <summary>
    /// Set by ChangeMap just before a server request, so that only that reply is cached in mapList.
    /// </summary>
    private bool isSocketData;
    public int nowMapID;//现在地图的Id
	public NpcListValue nowNpcValue;//当前Npc的数据
	public int talkNum;//对话的次数
	public int talkIndex;//对话索引
	public string[] talk;//对话数组
	public bool isNpcTalk;         
	public int buyTimes;
	public List<int> listHero = new List<int>();
	public bool isNeedCheckGoNext;
	public ExpeditionModel()
	{
        mSocketManager = SocketManager.GetInstance();
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
        nowMapID = GlobalModel.GetUser().map_id;
		nowNpcValue = new NpcListValue();
		mapValue = new OpenMapListValue();
        mapList = new List<OpenMapListValue>();
		//打开地图
		mSocketManager.RegisterProtocol(4, 1, typeof(OpenMapListValue));
		mSocketManager.RegisterCallback(4,1,OpenMapCallback, true);
		//购买每日次数
		mSocketManager.RegisterProtocol(4, 3, typeof(ActionResult));
		mSocketManager.RegisterCallback(4,3,BuyFightTimesCallback, true);
		//战斗
		mSocketManager.RegisterProtocol(4, 4, typeof(FightMapValue));
		mSocketManager.RegisterCallback(4,4,FightCityCallback, true);
        //扫荡
        mSocketManager.RegisterProtocol(4, 7, typeof(SweepFightMapValue));
        mSocketManager.RegisterCallback(4, 7, SweepCallback, true);
	}

    public void RequestOpenMap(int id)
    {
        ASObject obj = new ASObject();
        obj["map_id"] = id;
        mSocketManager.PushMessage(4, 1, obj);
    } 

	private void OpenMapCallback(ASObject response, ASObject request)
	{
		OpenMapListValue val = response["data"] as OpenMapListValue;
		bool ok = ActionResult.Check(val.actionResult);
		// The flag is cleared even when the result check fails, and then nothing is cached.
		if(isSocketData)
		{
			if(ok)
			{
				mapList.Add(val);
				buyTimes = val.buy_proc;//从Socket更新购买的次数
			}
			isSocketData = false;
		}
		if(ok)
		{
			// There are four cases. If the first map's first NPC is shown and unbeaten, the
			// handler also asks for talk. A reply for the current map re-sends openMap only when
			// isNeedCheckGoNext is set. A map beyond the user's map_id advances it through
			// ChangeMapID. Any other map is simply switched to. Every case makes the reply the new
			// mapValue and nowMapID.
			if(val.listVO.map_id == 24000001 && val.listVO.npc_info[0].is_beat == 0 && val.listVO.npc_info[0].show == 1)
			{
				nowMapID = val.listVO.map_id;
				mapValue = val;
				NotifyAnObserver("openMap",val);
				changeBuildArrow(val);
				NotifyAnObserver("showTalk",null);
			}
			else if(val.listVO.map_id == nowMapID)
			{
				nowMapID = val.listVO.map_id;
				mapValue = val;
				if(isNeedCheckGoNext)
				{
					NotifyAnObserver("openMap", val);
				}
				changeBuildArrow(val);
			}
			else if(val.listVO.map_id > GlobalModel.GetUser().map_id)
			{
				nowMapID = val.listVO.map_id;
				mapValue = val;
				mGlobalModel.ChangeMapID(val.listVO.map_id);
				NotifyAnObserver("openMap",val);
				NotifyAnObserver("showTalk",null);
			}
			else
			{
				nowMapID = val.listVO.map_id;
				mapValue = val;
				NotifyAnObserver("openMap",val);
				changeBuildArrow(val);
			}
		}
	}

	private void checkDataIfChange(OpenMapListValue val)
	{
		if(mapValue.listVO == null) return;
		if(mapValue.listVO.npc_info == null || mapValue.listVO.npc_info.Length == 0) return;
		if(mapValue.listVO.npc_info.Length > 0)
		{
			for(int i = 0;i < val.listVO.npc_info.Length;i++)
			{
				if(val.listVO.npc_info[i].npc_id == mapValue.listVO.npc_info[i].npc_id && val.listVO.npc_info[i].degree != mapValue.listVO.npc_info[i].degree)
				{
					XmlExpeditionMapPos xml = XmlModel.Get<XmlExpeditionMapPos>(val.listVO.npc_info[i].npc_id);
					if(xml.mission_type == 2)
					{
						NotifyAnObserver("changeBuildStar", val.listVO.npc_info[i]);
					}
					else
					{
						NotifyAnObserver("changeBuildFightNum",val.listVO.npc_info[i]);
					}
				}
				else if(val.listVO.npc_info[i].npc_id == mapValue.listVO.npc_info[i].npc_id && val.listVO.npc_info[i].fight != mapValue.listVO.npc_info[i].fight)
				{
					NotifyAnObserver("changeBuildFightNum",val.listVO.npc_info[i]);
				}
			}
		}
	}

	private void changeBuildArrow(OpenMapListValue val)
	{
		int num = 0;
		// Shown, unbeaten NPCs whose mission type is not 3 get an arrow. num counts the rest, so
		// setArrowFalse fires when none qualify, including when npc_info is empty.
		for(int i = 0;i < val.listVO.npc_info.Length;i++)
		{
			XmlExpeditionMapPos xml = XmlModel.Get<XmlExpeditionMapPos>(val.listVO.npc_info[i].npc_id);
			if(val.listVO.npc_info[i].show == 1 && val.listVO.npc_info[i].is_beat == 0 && xml.mission_type != 3)
			{
				NotifyAnObserver("changeBuildArrow", val.listVO.npc_info[i]);
			}
			else
			{
				num++;
			}
		}
		if(num == val.listVO.npc_info.Length)
		{
			NotifyAnObserver("setArrowFalse", null);
		}
	}

	public void RequestBuyTimes()
	{
		ASObject obj = new ASObject();
		obj["map_id"] = nowMapID;
		obj["npc_id"] = nowNpcValue.npc_id;
        mSocketManager.PushMessage(4, 3, obj);
	}

	private void BuyFightTimesCallback(ASObject response, ASObject request)
	{
		ActionResult val = response["data"] as ActionResult;
		if(ActionResult.Check(val))
		{
			// Counted locally; buyTimes is only refreshed from the server when a socket reply is
			// cached.
			buyTimes++;
			NotifyAnObserver("buyTimesSuccess",null);
		}
	}

	public void RequestFightCity()
	{
		ASObject obj = new ASObject();
		obj["map_id"] = nowMapID;
		obj["npc_id"] = nowNpcValue.npc_id;
		obj["type_army"] = 1;
		obj["win"] = 1;
		mSocketManager.PushMessage(4, 4, obj);
	}

	private void FightCityCallback(ASObject response, ASObject request)
	{
		FightMapValue val = response["data"] as FightMapValue;
		if(ActionResult.Check(val.actionResult))
		{
			XmlExpeditionMapPos xml = XmlModel.Get<XmlExpeditionMapPos>(nowNpcValue.npc_id);
			// Beating an NPC whose isLast is 1 moves to map nowMapID + 1; otherwise the current
			// map is updated locally.
			if(xml.isLast == 1)
			{
                ChangeMap(nowMapID + 1);
			}
			else
			{
				ChangeNpc();
			}
		}
	}

    public void RequestSweep(int map_id,int npc_id,int type_army,int num)
    {
        ASObject obj = new ASObject();
        obj["map_id"] = map_id;
        obj["npc_id"] = npc_id;
        obj["type_army"] = type_army;
        obj["num"] = num;
        mSocketManager.PushMessage(4, 7, obj);
    }

    private void SweepCallback(ASObject response, ASObject request)
    {
        SweepFightMapValue val = response["data"] as SweepFightMapValue;
        if (ActionResult.Check(val.actionResult))
        {
            NotifyAnObserver("sweepMap", val);
            for(int i=0;i<val.resultVO.Length;i++)
                ModelManager.GetModel<BattleModel>().UpdateHeroData(val.resultVO[i].hero_list);
        }
    }

	public void ChangeMap(int mapID)
	{
		// num counts the cached maps that do not match, so it reaches mapList.Count only when
		// mapID is not cached, and then the map is requested. A cached match is replayed through
		// OpenMapCallback as if it had just arrived.
		int num = 0;
		for(int i = 0;i < mapList.Count;i++)
		{
			if(mapList[i].listVO.map_id == mapID)
			{
				ASObject obj = new ASObject();
				obj["data"] = mapList[i];
				OpenMapCallback(obj,null);
			}
			else
			{
				num++;
			}
		}
		if(num >= mapList.Count)
		{
			isSocketData = true;
			RequestOpenMap(mapID);
		}
	}

	public void ChangeNpc()
	{
		XmlExpeditionMapPos xml = XmlModel.Get<XmlExpeditionMapPos>(nowNpcValue.npc_id);
		// Mission type 3 records the win, writes back to mapList and returns early, which skips
		// changeBuildArrow.
		if(xml.mission_type == 3)//暗雷
		{
			FindNpc(nowNpcValue.npc_id).is_beat = 1;
			FindNpc(nowNpcValue.npc_id).degree = Difficulty;
			FindNpc(nowNpcValue.npc_id).fight++;
			NotifyAnObserver("changeBuildStar",FindNpc(nowNpcValue.npc_id));
			//把现在的mapValue回写到mapList中
			for(int i = 0;i < mapList.Count;i++)
			{
				if(mapList[i].listVO.map_id == nowMapID)
				{
					mapList[i] = mapValue;
				}
			}
			return ;
		}

		if(xml.open_mission_client != "0")
		{
			FindNpc(nowNpcValue.npc_id).is_beat = 1;
			FindNpc(nowNpcValue.npc_id).fight++;
			if(Difficulty > nowNpcValue.degree)
			{
				FindNpc(nowNpcValue.npc_id).degree = Difficulty;
				NotifyAnObserver("changeBuildStar",FindNpc(nowNpcValue.npc_id));
			}
			// The fields are separated by '|'. A third field names an NPC that is always revealed,
			// and the second field names an NPC revealed only when Difficulty equals the first
			// field. With "1|a|b", difficulty 1 reveals both a and b, while difficulty 2 reveals
			// only b.
			string[] trueFalse = xml.open_mission_client.Split('|');
			if(trueFalse.Length == 3)
			{
				FindNpc(int.Parse(trueFalse[2])).show = 1;
				NotifyAnObserver("changeBuildFightNum",FindNpc(int.Parse(trueFalse[2])));
			}
			if(Difficulty == int.Parse(trueFalse[0]))
			{
				FindNpc(int.Parse(trueFalse[1])).show = 1;
				NotifyAnObserver("changeBuildFightNum",FindNpc(int.Parse(trueFalse[1])));
			}
		}
		else if(nowNpcValue.is_beat == 0)
		{
			FindNpc(nowNpcValue.npc_id).is_beat = 1;
			FindNpc(nowNpcValue.npc_id).degree = Difficulty;
			FindNpc(nowNpcValue.npc_id).fight++;
			NotifyAnObserver("changeBuildStar",FindNpc(nowNpcValue.npc_id));
			if(xml.isLast != 1)
			{
				FindNpc(nowNpcValue.npc_id + 1).show = 1;
				NotifyAnObserver("changeBuildFightNum",FindNpc(nowNpcValue.npc_id + 1));
			}
		}
		else
		{
			// A repeat win raises the stored degree only when Difficulty exceeds it, and fight is
			// counted in both branches.
			if(Difficulty > nowNpcValue.degree)
			{
				FindNpc(nowNpcValue.npc_id).degree = Difficulty;
				FindNpc(nowNpcValue.npc_id).fight++;
				NotifyAnObserver("changeBuildStar",FindNpc(nowNpcValue.npc_id));
			}
			else
			{
				FindNpc(nowNpcValue.npc_id).fight++;
			}
		}
		//把现在的mapValue回写到mapList中
		for(int i = 0;i < mapList.Count;i++)
		{
			if(mapList[i].listVO.map_id == nowMapID)
			{
				mapList[i] = mapValue;
			}
		}
		changeBuildArrow(mapValue);
	}

	/// <summary>
	/// Searches only the current mapValue and returns null when the id is absent.
	/// </summary>
	private NpcListValue FindNpc(int id)
	{
		for(int i = 0;i < mapValue.listVO.npc_info.Length;i++)
		{
			if(mapValue.listVO.npc_info[i].npc_id == id)
			{
				return mapValue.listVO.npc_info[i];
			}
		}
		return null;
	}

	public bool CheckArmy()
	{
		// Adds up index 4 of each listed hero's stat array, floored, and fails if the total
		// exceeds army_num; with no heroes the total is 0 and the check passes.
		int num = 0;
		for(int i = 0;i < mGlobalModel.mAllIsOnHeroList.Count;i++)
		{
			num += Mathf.FloorToInt(mGlobalModel.GetAllDataTypeNum(mGlobalModel.mAllIsOnHeroList[i].hero)[4]);
		}
        if (num > GlobalModel.GetUser().army_num)
		{
			return false;
		}
		return true;
	}
}
