
/// <summary>
/// Registers message 11/1 with reply type RresultTaskListValue. RequestOpenView pushes that message
/// with no payload, and the reply is checked through ActionResult.Check.
/// </summary>
public class FarmModel:Model
{
	SocketManager mSocketManager;
	public FarmModel()
	{
		mSocketManager = SocketManager.GetInstance();
		mSocketManager.RegisterProtocol(11,1,typeof(RresultTaskListValue));
		mSocketManager.RegisterCallback(11,1,GetViewInfoCallBack);
	}
	
	void GetViewInfoCallBack(ASObject response, ASObject request)
	{
		RresultTaskListValue numValue = response["data"] as RresultTaskListValue;
		if (ActionResult.Check(numValue.actionResult))
		{
		}
	}
	
	public void RequestOpenView()
	{
		mSocketManager.PushMessage(11, 1);
	}
}
