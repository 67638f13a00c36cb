/// <summary>
/// Keeps the client's view of places: the region listing (placeList), the world city list
/// (worldList) and the player's own city. The constructor binds command 9, sub-ids 1 to 6, to their
/// response types and callbacks. Each Request method pushes one message, and the matching callback
/// applies the result only when ActionResult.Check passes. It then tells observers by an event
/// name. ownCity is found in the world list, so WorldInfoCallback has to fill that list first.
/// cityData falls back to ownCity, and RequestPlaceInfo stores curRegion, which the message
/// callback and PlacePagePopup read later.
/// </summary>
public class PlaceModel : Model
{
	public int curRegion;
	
	private WorldCityValue[] mWorldList;
	public PlaceValue[] placeList;
	
	public WorldCityValue[] worldList {get{return mWorldList;}}
	
	private WorldCityValue mOwnCity;
	public WorldCityValue ownCity
	{
		get {
			int selfCityId = GlobalModel.GetUser().place_id;
			// The cached city is reused only while it still matches the user's place_id, so after
			// a move the next read searches again.
			if (mOwnCity != null && mOwnCity.place_id == selfCityId) {
				return mOwnCity;
			}
			// If several cities share the id, the last one wins. If none matches, the previous
			// cached value (possibly null) is returned.
			foreach(var city in mWorldList) {
				if (city.place_id == selfCityId) {
					mOwnCity = city;
				}
			}
			return mOwnCity;
		}
		set {
			mOwnCity = value;
		}
	}
	
	private WorldCityValue mCityData;
	public WorldCityValue cityData
	{
		get {
			// Until a caller sets another city, views read the player's own city.
			if (mCityData == null) {
				return ownCity;
			}
			return mCityData;
		}
		set {
			mCityData = value;
		}
	}
	
	private SocketManager mSocketManager;
	
	public PlaceModel()
	{
		mSocketManager = SocketManager.GetInstance();
		
		mSocketManager.RegisterProtocol(9,1,typeof(ResultPlaceValue));
		mSocketManager.RegisterProtocol(9,2,typeof(ActionResult));
		mSocketManager.RegisterProtocol(9,3,typeof(ActionResult));
		mSocketManager.RegisterProtocol(9,4,typeof(ActionResult));
		mSocketManager.RegisterProtocol(9,5,typeof(MigtareCityValue));
		mSocketManager.RegisterProtocol(9,6,typeof(ResultWorldCityValue));
		
		mSocketManager.RegisterCallback(9,1,PlaceInfoCallback,true);
		mSocketManager.RegisterCallback(9,2,ChangeMessageCallback,true);
		mSocketManager.RegisterCallback(9,3,BuyProtectCallback,true);
		mSocketManager.RegisterCallback(9,4,AttackCityCallback,true);
		mSocketManager.RegisterCallback(9,5,ChangeCityCallback,true);
		mSocketManager.RegisterCallback(9,6,WorldInfoCallback,true);
	}
	
	//城
	public void RequestPlaceInfo(int place_id, int region_id)
	{
		// Stored before sending so that ChangeMessageCallback can reload the same region and
		// PlacePagePopup can highlight it.
		curRegion = region_id;
		ASObject req = new ASObject();
		req["place_id"] = place_id;
		req["region_id"] = region_id;
		mSocketManager.PushMessage(9,1,req);
	}
	private void PlaceInfoCallback(ASObject response,ASObject request)
	{
		ResultPlaceValue res = response["data"] as ResultPlaceValue;
		if(ActionResult.Check(res.actionResult,false,true)) {
			placeList = res.listvo;
			NotifyAnObserver("GetPlaceInfo",null);
		}
	}
	
	public void RequestChangeMessage(string msg)
	{
		ASObject req = new ASObject();
		req["content"] = msg;
		mSocketManager.PushMessage(9,2,req);
	}	
	private void ChangeMessageCallback(ASObject response,ASObject request)
	{
		// This checks the whole response, while the other callbacks check the actionResult inside
		// their data object.
		if(ActionResult.Check(response,false,true)) {
			LabelAlert.Show(XmlModel.GetLanguage("place_liuyanchenggong"), null);
			// Reloads the region after a message change, so the new list arrives through
			// PlaceInfoCallback and its "GetPlaceInfo" notice.
			RequestPlaceInfo(cityData.place_id,curRegion);
		}
	}
	
	public void RequestBuyProtect(object type)
	{
		ASObject req = new ASObject();
		req["type"] = type;
		mSocketManager.PushMessage(9,3,req);
	}
	private void BuyProtectCallback(ASObject response,ASObject request)
	{
		if(ActionResult.Check(response,false,true)) {
			LabelAlert.Show(XmlModel.GetLanguage("place_buysuccess"), null);
			NotifyAnObserver("BuyProtect", null);
		}
	}
	
	public void RequestAttackCity(int id)
	{
		ASObject req = new ASObject();
		req["defence_id"] = id;
		mSocketManager.PushMessage(9,4,req);
	}
	private void AttackCityCallback(ASObject response,ASObject request)
	{
		if(ActionResult.Check(response,false,true)) {
		}
	}
	
	public void RequestChangeCity(int id)
	{
		ASObject req = new ASObject();
		req["place_id"] = id;
		mSocketManager.PushMessage(9,5,req);
	}
	private void ChangeCityCallback(ASObject response,ASObject request)
	{
		MigtareCityValue mct = response["data"] as MigtareCityValue;
		if(ActionResult.Check(mct.actionResult,false,true)) {
			// Read before the user's place_id changes, because afterwards the getter would look up
			// the new city instead.
			string buffId = ownCity.buff_id;
			UserValue user = GlobalModel.GetUser();
			user.place_id = mct.place_id;
			user.region_id = mct.region_id;
			user.migrate = mct.cold_time;
			
			// Clears the flag on the old city, then reads and writes ownCity again. The getter
			// sees the new place_id and caches the matching world city, and that city is flagged
			// 1. If the world list has no such city, the old one is kept and flagged 1 again.
			mOwnCity.is_own = 0;
			ownCity = ownCity;
			mOwnCity.is_own = 1;

			NotifyAnObserver("MoveSuccess", buffId);
		}
	}
	
	public void RequestWorldInfo()
	{
		mSocketManager.PushMessage(9,6,null);
	}
	private void WorldInfoCallback(ASObject response,ASObject request)
	{
		ResultWorldCityValue res = response["data"] as ResultWorldCityValue;
		if(ActionResult.Check(res.actionResult,false,true)) {
			// Replacing this list is what lets ownCity find the player's city afterwards.
			mWorldList=res.listvo;
			NotifyAnObserver("GetWorldInfo",res.listvo);
		}
	}
}
