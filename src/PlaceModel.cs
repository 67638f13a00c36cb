/*
 * Client side of protocol 7 for city regions: sub-id 1 fetches a region and sub-id 2 buys
 * protection. A successful region reply replaces curRegion, placeList and cityData together,
 * records Time.time and notifies "GetPlaceInfo". A successful protection reply notifies
 * "BuyProtect" with no payload.
 */
using UnityEngine;
using LuaInterface;
using WoWConst;


public class PlaceModel : Model {
    public PlaceValue[] placeList;
 	
 	public CityValue cityData;

    //更新数据时间
    public float updateTime;

    public int curRegion;

    SocketManager mSocketManager;

    public PlaceModel()
    {
        mSocketManager = SocketManager.GetInstance();
        mSocketManager.RegisterProtocol(7, 1, typeof(RegionValue));
 		mSocketManager.RegisterProtocol(7, 2, typeof(ActionResult));

        mSocketManager.RegisterCallback(7, 1, PlaceCallback);
        mSocketManager.RegisterCallback(7, 2, ProtectPlaceCallback);
    }

    public void RequestPlaceInfo(int place_id, int region_id, bool showLoading = true)
    {
        var data = new ASObject();
        data["place_id"] = place_id;
        data["region_id"] = region_id;
        // showLoading is forwarded to PushMessage and defaults to true.
        mSocketManager.PushMessage(7, 1, data, showLoading);
    }

    private void PlaceCallback(ASObject response, ASObject request)
    {
        var data = (RegionValue)response["data"];
        // A failed reply leaves all stored fields as they were.
        if (ActionResult.Check(data.actionResult, false))
        {
            // curRegion follows the server's reply rather than the id that was requested.
            curRegion = data.curRegion;
            placeList = data.regionData;
            cityData = data.cityData;
            updateTime = Time.time;

            NotifyAnObserver("GetPlaceInfo", data.regionData);
        }
    }

    public void RequestProtectPlace(int placeID, int regionID, int pos, int type = 1)
    {
        var data = new ASObject();
        data["place_id"] = placeID;
        data["region_id"] = regionID;
        data["pos"] = pos;
        data["type"] = type;
        mSocketManager.PushMessage(7, 2, data);
    }

    private void ProtectPlaceCallback(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response, false))
        {
            NotifyAnObserver("BuyProtect", null);
        }
    }
}
