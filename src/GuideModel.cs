/*
 * Runs a step-based guide from a queue of build entries. CheckUserLevel and CheckTownLevel refill
 * the queue from CityModel for the user's level or the town level. ExecuteNext then takes entries
 * one at a time, turning each guide_step into a step that is either sent to "ExecuteAction"
 * observers or used to show the "Guide" module. When the queue runs out, open is cleared and
 * "Close" is sent. DoSaveStep pushes a step_id message on protocol 1, 4.
 */
using System.Collections.Generic;

public class GuideModel : Model
{
	private Queue<XmlBuild> mOpens;
	private XmlBuild mOpen;

	private SocketManager mSocketManager;
	public GuideModel()
	{
		mSocketManager = SocketManager.GetInstance();
		mSocketManager.RegisterProtocol(1, 4, typeof(ActionResult));
		mSocketManager.RegisterCallback(1, 4, SavePointCallback);

        mOpens = new Queue<XmlBuild>();
	}

	private void SavePointCallback(ASObject response, ASObject request)
	{

	}

	private int mStep = 100;
	public int Step
	{
		get { return mStep; }
		set { mStep=value; }
	}

	public XmlBuild open
	{
		get { return mOpen; }
	}

	public void Execute(int step)
	{
		mStep = step;
		if (HasObserver("ExecuteAction"))
			NotifyAnObserver("ExecuteAction", mStep);
		else
			ModuleManager.Show("Guide", null);
	}

	public void ExecuteNext()
    {
		if (mOpens.Count > 0)
		{
			mOpen = mOpens.Dequeue();
			// Entries with guide_step 0 or less are skipped by recursing, so a queue holding only
			// such entries ends with Close.
			if (mOpen.guide_step > 0)
            {
				// Example: guide_step 3 gives step 300.
				Execute(mOpen.guide_step * 100);
            }
            else
				ExecuteNext();
		}
		else
		{
			mOpen = null;
			NotifyAnObserver("Close");
		}
	}

	public void CheckUserLevel()
    {
		mOpens = ModelManager.GetModel<CityModel>().GetXmlByPoint(GlobalModel.GetUser().level, 1);
		ExecuteNext();
	}

	public void CheckTownLevel()
    {
        mOpens = ModelManager.GetModel<CityModel>().GetXmlByPoint(ModelManager.GetModel<CityModel>().townLevel, 2);
        ExecuteNext();
    }

	public void DoSaveStep(int step)
    {
		ASObject requset = new ASObject();
		requset["step_id"] = step;
		mSocketManager.PushMessage(1, 4, requset);
    }
}
