
/// <summary>
/// Client model for four protocol-25 messages: each public Resquest method pushes one message, and
/// the matching callback registered in the constructor checks actionResult and notifies observers.
/// curStarCache holds the last star count from the view, force summon and single summon replies;
/// the multi summon reply passes its value on without touching it. ResquestOpenView answers from
/// that cache when it is non-zero.
/// </summary>
public class FanXianModel : Model
{
	SocketManager mSocketManager;
	public int curStarCache;
	public FanXianModel ()
	{
		mSocketManager = SocketManager.GetInstance();
		mSocketManager.RegisterProtocol(25, 1, typeof(GenuineEnergyListValue));
		mSocketManager.RegisterCallback(25, 1, GetGenuineViewCallBack);
		mSocketManager.RegisterProtocol(25, 2, typeof(GenuineEnergyListValue));
		mSocketManager.RegisterCallback(25, 2, ForceSummonCallBack);
		mSocketManager.RegisterProtocol(25, 3, typeof(GenuineEnergyCallOneValue));
		mSocketManager.RegisterCallback(25, 3, SummonOneCallBack);
		mSocketManager.RegisterProtocol(25, 4, typeof(GenuineEnergyCallMushValue));
		mSocketManager.RegisterCallback(25, 4, SummonMushCallBack);
	}
	
	void GetGenuineViewCallBack(ASObject response, ASObject request)
	{
		GenuineEnergyListValue listValue = response["data"] as GenuineEnergyListValue;
		// Observers get only the int star count here, while the one- and multi-summon callbacks
		// pass their whole reply values.
		if (ActionResult.Check(listValue.actionResult))
		{
			curStarCache = listValue.cur_star;
			NotifyAnObserver("GetViewInfo", curStarCache);
		}
	}

	public void ResquestOpenView()
	{
		// Zero doubles as not loaded, so a cached count of 0 always triggers a fresh server
		// request.
		if(curStarCache == 0)
		{
			mSocketManager.PushMessage(25, 1);
		}
		else
		{
			NotifyAnObserver("GetViewInfo", curStarCache);
		}
	}
	
	void ForceSummonCallBack(ASObject response, ASObject request)
	{
		// The force summon changes the star count, so curStarCache is updated here as well.
		GenuineEnergyListValue listValue = response["data"] as GenuineEnergyListValue;
		if (ActionResult.Check(listValue.actionResult))
		{
			curStarCache = listValue.cur_star;
			NotifyAnObserver("GetForceSummon", listValue.cur_star);
		}
	}
	
	public void ResquestForceSummonView()
	{
		mSocketManager.PushMessage(25, 2);
	}
	
	void SummonOneCallBack(ASObject response, ASObject request)
	{
		GenuineEnergyCallOneValue listValue = response["data"] as GenuineEnergyCallOneValue;
		if (ActionResult.Check(listValue.actionResult))
		{
			// Keeps the cache current so a later ResquestOpenView replays this count without a
			// request.
			curStarCache = listValue.cur_star;
			NotifyAnObserver("GetOneSummon", listValue);
		}
	}
	
	public void ResquestSummonOneView()
	{
		mSocketManager.PushMessage(25, 3);
	}

	void SummonMushCallBack(ASObject response, ASObject request)
	{
		GenuineEnergyCallMushValue listValue = response["data"] as GenuineEnergyCallMushValue;
		if (ActionResult.Check(listValue.actionResult))
		{
			NotifyAnObserver("GetMushSummon", listValue);
		}
	}
	
	public void ResquestSummonMushView()
	{
		mSocketManager.PushMessage(25, 4);
	}
}
