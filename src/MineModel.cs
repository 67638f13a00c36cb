/*
 * Client side of protocol 10 for mine plots: sub-ids 1 to 4 carry the list, attack, give-up and
 * protect requests, and the constructor registers each with its reply type and callback. A
 * successful list reply is stored in farmList and announced as "GetFarmInfo". Successful give-up
 * and protect replies re-request the list for the user's place and curArea, so observers redraw
 * through that same notification. curArea is set when a list is requested, not when it arrives.
 */
using UnityEngine;

public class MineModel : Model
{
    /// <summary>
    /// Number of areas per place; the controller's paging and page label use it as the upper bound.
    /// </summary>
    public const int MAX_FARM = 5;
    public FarmlandValue[] farmList;

    public int curArea;

    SocketManager mSocketManager;

    public MineModel()
    {
        mSocketManager = SocketManager.GetInstance();
        mSocketManager.RegisterProtocol(10, 1, typeof(FarmlandListValue));
        mSocketManager.RegisterProtocol(10, 2, typeof(ActionResult));
        mSocketManager.RegisterProtocol(10, 3, typeof(ActionResult));
        mSocketManager.RegisterProtocol(10, 4, typeof(ActionResult));

        mSocketManager.RegisterCallback(10, 1, FarmlandListCallback);
        mSocketManager.RegisterCallback(10, 2, AttackFarmCallback);
        mSocketManager.RegisterCallback(10, 3, GiveupFarmCallback);
        mSocketManager.RegisterCallback(10, 4, ProtectFarmCallback);
    }

    public void RequestFarmlandList(int place_id, int area_id)
    {
        // Stored before the reply arrives, so later refreshes and paging reuse the area just asked
        // for.
        curArea = area_id;
        var data = new ASObject();
        data["place_id"] = place_id;
        data["area_id"] = area_id;
        mSocketManager.PushMessage(10, 1, data);
    }

    private void FarmlandListCallback(ASObject response, ASObject request)
    {
        var data = response["data"] as FarmlandListValue;
        // A failed reply leaves farmList and the observers untouched.
        if (ActionResult.Check(data.actionResult, false))
        {
            farmList = data.listvo;
            NotifyAnObserver("GetFarmInfo", data.listvo);
        }
    }

    public void RequestAttackFarm(int place_id, int area_id, int pos)
    {
        var data = new ASObject();
        data["place_id"] = place_id;
        data["area_id"] = area_id;
        data["pos"] = pos;
        mSocketManager.PushMessage(10, 2, data);
    }
    private void AttackFarmCallback(ASObject response, ASObject request)
    {
        // Success is announced as "GetAttackFarm" with no payload.
        if (ActionResult.Check(response, false))
        {
            NotifyAnObserver("GetAttackFarm", null);
        }
    }

    public void RequestGiveupFarm(int place_id, int area_id, int pos)
    {
        var data = new ASObject();
        data["place_id"] = place_id;
        data["area_id"] = area_id;
        data["pos"] = pos;
        mSocketManager.PushMessage(10, 3, data);
    }

    private void GiveupFarmCallback(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response, false))
        {
            // Reloading the list lets observers redraw through "GetFarmInfo".
            RequestFarmlandList(GlobalModel.GetUser().place_id, curArea);
        }
    }

    /// <summary>
    /// type defaults to 1 when callers pass only the plot.
    /// </summary>
    public void RequestProtectFarm(int place_id, int area_id, int pos, int type = 1)
    {
        var data = new ASObject();
        data["place_id"] = place_id;
        data["area_id"] = area_id;
        data["pos"] = pos;
        data["type"] = type;
        mSocketManager.PushMessage(10, 4, data);
    }

    private void ProtectFarmCallback(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response, false))
        {
            RequestFarmlandList(GlobalModel.GetUser().place_id, curArea);
        }
    }
}
