/*
 * Client model for the protocol-17 friend messages. The constructor registers nine reply types and
 * callbacks, each public Request method pushes one message, and each callback checks the result
 * and notifies observers under a fixed event name. Three caches sit between them: allFriends with
 * mFriendCache, applyFriends with mApplyFriendCache, and mInvivationValue. The matching open
 * requests go to the server only while their cache is empty; otherwise they replay the cached data
 * to observers under the same event name. Add, refuse and delete replies only notify and leave the
 * caches as they were.
 */
using System.Collections.Generic;

public class FriendModel : Model
{
	SocketManager mSocketManager;
	/// <summary>
	/// Set only when a page request is actually sent; a cached replay leaves it alone.
	/// </summary>
	public int curPage;
	public List<FriendValue> allFriends;
	public List<FriendValue> applyFriends;
	/// <summary>
	/// Non-null once a friend list reply succeeds, and from then on RequestOpenView skips the
	/// server.
	/// </summary>
	public ResultFriendListValue mFriendCache;
	public ResultFriendListValue mApplyFriendCache;
	public bool isAllAdd;
	public bool isAllRefuse;
	/// <summary>
	/// Shared by the invitation and code-entry replies, so whichever arrived last is what a cached
	/// open returns.
	/// </summary>
	InvivationValue mInvivationValue;

	public FriendModel ()
	{
		mSocketManager = SocketManager.GetInstance();
		mSocketManager.RegisterProtocol(17, 1, typeof(ResultFriendListValue));
		mSocketManager.RegisterCallback(17, 1, GetViewInfoCallBack);
		mSocketManager.RegisterProtocol(17, 2, typeof(ActionResult));
		mSocketManager.RegisterCallback(17, 2, ApplyFriendCallBack);
		mSocketManager.RegisterProtocol(17, 3, typeof(ResultFriendListValue));
		mSocketManager.RegisterCallback(17, 3, OpenFriendCallBack);
		mSocketManager.RegisterProtocol(17, 4, typeof(ActionResult));
		mSocketManager.RegisterCallback(17, 4, AddFriendCallBack);
		mSocketManager.RegisterProtocol(17, 5, typeof(ActionResult));
		mSocketManager.RegisterCallback(17, 5, RefuseFriendCallBack);
		mSocketManager.RegisterProtocol(17, 6, typeof(ActionResult));
		mSocketManager.RegisterCallback(17, 6, DeleteFriendCallBack);
		mSocketManager.RegisterProtocol(17, 7, typeof(ResultInvivationListValue));
		mSocketManager.RegisterCallback(17, 7, OpenInvideViewCallBack);
		mSocketManager.RegisterProtocol(17, 8, typeof(ResultInvivationListValue));
		mSocketManager.RegisterCallback(17, 8, OpenEnterViewCallBack);
		mSocketManager.RegisterProtocol(17, 9, typeof(ActionResult));
		mSocketManager.RegisterCallback(17, 9, GetInvideRewardCallBack);
		allFriends = new List<FriendValue>();
		applyFriends = new List<FriendValue>();
	}

	public void RequestOpenView(int page)
	{
		// The page argument matters only on this path; once the list is cached, any page returns
		// the same allFriends list.
		if(mFriendCache == null)
		{
			ASObject request = new ASObject();
			request["page_id"] = page;
			curPage = page;
			mSocketManager.PushMessage(17, 1, request);
		}
		else
		{
			// Replays under the same event name as the reply, so observers handle both paths
			// alike.
			NotifyAnObserver("Check_online_user_succ",allFriends);
		}
	}
	
	void GetViewInfoCallBack(ASObject response, ASObject request)
	{
		ResultFriendListValue numValue = response["data"] as ResultFriendListValue;
		if (ActionResult.Check(numValue.actionResult))
		{
			// Cleared before refilling so a reply with a null list leaves the list empty rather
			// than stale.
			allFriends.Clear();
			if(numValue.listValue != null)
			{
				for(int i = 0;i < numValue.listValue.Length;i++)
				{
					allFriends.Add(numValue.listValue[i]);
				}
			}
			mFriendCache = numValue;
			NotifyAnObserver("Check_online_user_succ",allFriends);
		}
	}
	
	public void RequestApplyFriend(string name)
	{
		ASObject request = new ASObject();
		request["name"] = name;
		mSocketManager.PushMessage(17, 2, request);
	}
	
	void ApplyFriendCallBack(ASObject response, ASObject request)
	{
		ActionResult numValue = response["data"] as ActionResult;
		// These four ActionResult replies use the three-argument Check, while
		// GetInvideRewardCallBack uses the one-argument form.
		if (ActionResult.Check(numValue, true, true))
		{
			NotifyAnObserver("Apply_friends",null);
		}
	}
	
	public void RequestOpenFriendView()
	{
		if(mApplyFriendCache == null)
		{
			mSocketManager.PushMessage(17, 3);
		}
		else
		{
			NotifyAnObserver("Open_friend_view",applyFriends);
		}

	}
	
	void OpenFriendCallBack(ASObject response, ASObject request)
	{
		ResultFriendListValue numValue = response["data"] as ResultFriendListValue;
		if (ActionResult.Check(numValue.actionResult))
		{
			applyFriends.Clear();
			// The cache is set even when listValue is null, so a later open replays an empty
			// applyFriends.
			mApplyFriendCache = numValue;
			if(numValue.listValue != null)
			{
				for(int i = 0;i < numValue.listValue.Length;i++)
				{
					applyFriends.Add(numValue.listValue[i]);
				}
			}
			NotifyAnObserver("Open_friend_view",applyFriends);
		}
	}
	
	public void RequestAddFriend(int isBatch,int id)
	{
		ASObject request = new ASObject();
		request["is_batch"] = isBatch;
		request["apply_id"] = id;
		// Keeps whether the last add was batched: isBatch 1 gives true, while 0 or a negative
		// value gives false.
		isAllAdd = isBatch > 0;
		mSocketManager.PushMessage(17, 4, request);
	}

	void AddFriendCallBack(ASObject response, ASObject request)
	{
		ActionResult numValue = response["data"] as ActionResult;
		if (ActionResult.Check(numValue, true, true))
		{
			NotifyAnObserver("Add_friends",null);
		}
	}
	
	public void RequestRefuseFriend(int isBatch,int id)
	{
		ASObject request = new ASObject();
		request["is_batch"] = isBatch;
		request["apply_id"] = id;
		// Same rule as isAllAdd, kept separately for refusals.
		isAllRefuse = isBatch > 0;
		mSocketManager.PushMessage(17, 5, request);
	}

	void RefuseFriendCallBack(ASObject response, ASObject request)
	{
		ActionResult numValue = response["data"] as ActionResult;
		if (ActionResult.Check(numValue, true, true))
		{
			NotifyAnObserver("Refuse_friends",null);
		}
	}
	
	public void RequestDeleteFriend(int id)
	{
		ASObject request = new ASObject();
		request["del_uid"] = id;
		mSocketManager.PushMessage(17, 6, request);
	}

	void DeleteFriendCallBack(ASObject response, ASObject request)
	{
		ActionResult numValue = response["data"] as ActionResult;
		if (ActionResult.Check(numValue, true, true))
		{
			NotifyAnObserver("Delete_friends",null);
		}
	}
	
	public void RequestOpenInvideView(bool isRefresh = false)
	{
		// isRefresh forces a server round trip even when an invitation value is cached.
		if(mInvivationValue == null || isRefresh)
		{
			mSocketManager.PushMessage(17, 7);
		}
		else
		{
			NotifyAnObserver("Open_invide_view",mInvivationValue);
		}
	}
	
	void OpenInvideViewCallBack(ASObject response, ASObject request)
	{
		ResultInvivationListValue numValue = response["data"] as ResultInvivationListValue;
		if (ActionResult.Check(numValue.actionResult))
		{
			mInvivationValue = numValue.listvo;
			NotifyAnObserver("Open_invide_view",mInvivationValue);
		}
	}
	
	public void RequestOpenEnterView(string code)
	{
		ASObject request = new ASObject();
		request["code"] = code;
		mSocketManager.PushMessage(17, 8, request);
	}

	void OpenEnterViewCallBack(ASObject response, ASObject request)
	{
		ResultInvivationListValue numValue = response["data"] as ResultInvivationListValue;
		if (ActionResult.Check(numValue.actionResult))
		{
			// Overwrites the cached invitation value, so a later non-refresh RequestOpenInvideView
			// replays this result under Open_invide_view.
			mInvivationValue = numValue.listvo;
			NotifyAnObserver("Enter_code_success",mInvivationValue);
		}
	}
	
	public void RequestGetInvideReward(int num)
	{
		ASObject request = new ASObject();
		request["num"] = num;
		mSocketManager.PushMessage(17, 9, request);
	}
	
	void GetInvideRewardCallBack(ASObject response, ASObject request)
	{
		ActionResult numValue = response["data"] as ActionResult;
		if (ActionResult.Check(numValue))
		{
			NotifyAnObserver("Get_invide_reward",null);
		}

	}
}
