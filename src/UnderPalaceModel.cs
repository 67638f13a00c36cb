/*
 * Client model for the palace feature over socket module 19; commands 1, 2, 3, 5 and 6 each get a
 * result type and a callback at construction. Each request pushes a message, and each callback
 * checks the ActionResult, updates the cached AllPalaceMap where needed and notifies observers.
 * The list is fetched once and then reused. After a successful reset or revive, the counters are
 * adjusted locally rather than refetched.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnderPalaceModel:Model
{
    private SocketManager mSocketManager;

    public List<PalaceMapValue> AllPalaceMap;
    /// <summary>
    /// Ids of the last reset and revive requests, which their callbacks read to find the cached
    /// entry to update; a second request of the same kind sent before the reply replaces the id.
    /// </summary>
    private int resetMapId;
    private int relifeMapId; 

    public UnderPalaceModel():base()
    {
        mSocketManager = SocketManager.GetInstance();
        mSocketManager.RegisterProtocol(19, 1, typeof(ResultPalaceListValue));
        mSocketManager.RegisterCallback(19, 1, GetViewInfoCallBack, true);
        mSocketManager.RegisterProtocol(19, 2, typeof(ResultPalaceDataValue));
        mSocketManager.RegisterCallback(19, 2, GetEnterPalaceCallBack, true);
        mSocketManager.RegisterProtocol(19, 3, typeof(ActionResult));
        mSocketManager.RegisterCallback(19, 3, ResetPalaceCallBack, true);
        mSocketManager.RegisterProtocol(19, 5, typeof(ActionResult));
        mSocketManager.RegisterCallback(19, 5, ReLivePalaceCallBack, true);
        mSocketManager.RegisterProtocol(19, 6, typeof(ActionResult));
        mSocketManager.RegisterCallback(19, 6, FinishPalaceCallBack, true);

        AllPalaceMap = new List<PalaceMapValue>();
    }

    private void GetViewInfoCallBack(ASObject response, ASObject request)
    {
        ResultPalaceListValue resp = response["data"] as ResultPalaceListValue;
        if (ActionResult.Check(resp.actionResult))
        {
            // The cache is replaced wholesale with the server's list before observers receive it.
            AllPalaceMap.Clear();
            for (int i = 0; i < resp.listValue.Length; i++)
            {
                AllPalaceMap.Add(resp.listValue[i]);
            }
            NotifyAnObserver("Get_palace_list_succee", AllPalaceMap);
        }
    }

    //当打开界面时请求数据
    public void RequestOpenPalaceView()
    {
        // Only an empty cache triggers a server request; otherwise observers get the cached list
        // at once.
        if (AllPalaceMap.Count <= 0)
            mSocketManager.PushMessage(19, 1, null);
        else
        {
            NotifyAnObserver("Get_palace_list_succee", AllPalaceMap);
        }
    }

    //点击开始时获取副本数据
    private void GetEnterPalaceCallBack(ASObject response, ASObject request)
    {
        ResultPalaceDataValue resp = response["data"] as ResultPalaceDataValue;
        if (ActionResult.Check(resp.actionResult))
        {
            // Observers receive the dungeon's listValue, not the whole response.
            NotifyAnObserver("Enter_palace", resp.listValue);
        }
    }
    /// <summary>
    /// 请求该数据
    /// </summary>
    /// <param name="id"></param>
    public void RequestEnterPalace(int id)
    {
        // mausoleum_id is the only request field for commands 2, 3, 5 and 6.
        ASObject aso = new ASObject();
        aso["mausoleum_id"] = id;
        mSocketManager.PushMessage(19, 2, aso);
    }

    //重置副本
    private void ResetPalaceCallBack(ASObject response, ASObject request)
    {
        ActionResult resp = response["data"] as ActionResult;
        if (ActionResult.Check(resp))
        {
            for (int i = 0; i < AllPalaceMap.Count; i++)
            {
                if (AllPalaceMap[i].mausoleum_id == resetMapId)
                {
                    // A reset first spends a free entry; with none left it counts a purchase,
                    // capped at 3. For example, free_time 0 and buy_proc 2 gives 3, and buy_proc 3
                    // stays at 3.
                    if (AllPalaceMap[i].free_time <= 0)
                    {
                        if (AllPalaceMap[i].buy_proc < 3)
                        {
                            AllPalaceMap[i].buy_proc++;
                        }
                        else
                            AllPalaceMap[i].buy_proc = 3;
                    }
                    else
                        AllPalaceMap[i].free_time--;
                    break;
                }
            }

            // "Reset_back" carries no data; the updated counts are in AllPalaceMap.
            NotifyAnObserver("Reset_back", null);
        }
    }
    /// <summary>
    /// 请求副本
    /// </summary>
    /// <param name="id"></param>
    public void RequstReset(int id)
    {
        ASObject aso = new ASObject();
        resetMapId = id;
        aso["mausoleum_id"] = id;
        mSocketManager.PushMessage(19, 3, aso);
    }

    //复活
    private void ReLivePalaceCallBack(ASObject response, ASObject request)
    {
        ActionResult resp = response["data"] as ActionResult;
        if (ActionResult.Check(resp))
        {
            for (int i = 0; i < AllPalaceMap.Count; i++)
            {
                if (AllPalaceMap[i].mausoleum_id == relifeMapId)
                {
                    // A successful revive adds one to buy_life of the requested entry.
                    AllPalaceMap[i].buy_life++;
                    break;
                }
            }
            NotifyAnObserver("Relive_back", null);
        }
    }

    public void RequstReLive(int id)
    {
        ASObject aso = new ASObject();
        aso["mausoleum_id"] = id; 
        relifeMapId = id; 
        mSocketManager.PushMessage(19, 5, aso);
    }

    //完成校场战逻辑
    private void FinishPalaceCallBack(ASObject response, ASObject request)
    {
        ActionResult resp = response["data"] as ActionResult;
        if (ActionResult.Check(resp))
        {
             // Only the observers are told; the cached list is not changed on finish.
             NotifyAnObserver("FinishThisBattle", null); 
        }
    }

    public void FinishThisBattle(int id)
    {
        ASObject aso = new ASObject();
        aso["mausoleum_id"] = id;
        mSocketManager.PushMessage(19, 6, aso);
    }
}
