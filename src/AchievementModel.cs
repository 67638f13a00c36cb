/*
 * Requests the achievement list and reward claims over the socket, and passes replies that pass
 * ActionResult.Check to observers. The constructor registers protocol 31 commands 1 and 2 with
 * their reply type and callback, so it must run before any request is pushed. Both replies carry a
 * full achievement list, which is sent out under a different notification name for each command.
 * StarEffect sends no request and only notifies observers.
 */
using LitJson;

public class AchievementModel : Model
{
	public SocketManager mSocketManager;
	public AchievementModel()
	{
		mSocketManager =  SocketManager.GetInstance();
		mSocketManager.RegisterProtocol(31, 1, typeof(ResultAchievementListValue));
		mSocketManager.RegisterCallback(31, 1, new SocketCallback(GetAchievementViewInfo), true);
		mSocketManager.RegisterProtocol(31, 2, typeof(ResultAchievementListValue));
		mSocketManager.RegisterCallback(31, 2, new SocketCallback(GetReceiveAchievementInfo), true);
	}
	public void OpenAchievementView()
	{
		ASObject request = new ASObject();
		request["user_id"] = GlobalModel.GetUser().id;
		mSocketManager.PushMessage(31, 1, request);
	}
	private void GetAchievementViewInfo(ASObject response, ASObject request)
	{
		ResultAchievementListValue responseValue = response["data"] as ResultAchievementListValue;
		if(ActionResult.Check(responseValue.actionResult, false, true))
		{
			NotifyAnObserver("Get_achievement_view_info", responseValue.achievementList);
		}
	}
	/// <summary>
	/// The claim request carries the user id and the achievement id. Its reply arrives in
	/// GetReceiveAchievementInfo.
	/// </summary>
	public void ReceiveAchievement(int aid)
	{
		ASObject request = new ASObject();
		request["user_id"] = GlobalModel.GetUser().id;
		request["aid"] = aid;
		mSocketManager.PushMessage(31, 2, request);
	}
	private void GetReceiveAchievementInfo(ASObject response, ASObject request)
	{
		ResultAchievementListValue responseValue = response["data"] as ResultAchievementListValue;
		if(ActionResult.Check(responseValue.actionResult, false, true))
		{
			NotifyAnObserver("Receive_reward_success", responseValue.achievementList);
		}
	}
	public void StarEffect(UISprite star)
	{
		NotifyAnObserver("Star_Effect", star);
	}
}
