/// <summary>
/// Client side of protocol group 8. The constructor registers a response type and a callback for
/// each command, the request methods push messages, and each callback checks the result before
/// notifying observers with the payload. Commands 2 and 4 share GetUpInfoCallBack, so both report
/// "UpBusiness". requestZheng remembers its count in costNum for ZhengBingCallBack; a second call
/// before the reply would overwrite it.
/// </summary>
public class TrainingModel : Model
{
    private SocketManager mSocketManager;
    /// <summary>
    /// Count from the latest requestZheng call, sent back with the "ZhengBing" notification.
    /// </summary>
    private int costNum;

    public TrainingModel()
    {
        mSocketManager = SocketManager.GetInstance();
        /**
        * get business view. 
        * @return ResultBusinessListValue
        */
        mSocketManager.RegisterProtocol(8, 1, typeof(ResultBusinessListValue));
        mSocketManager.RegisterCallback(8, 1, GetBusinessInfoCallBack);
        /**
        * up business
        * @return ActionResult
        */
        mSocketManager.RegisterProtocol(8, 2, typeof(ActionResult));
        mSocketManager.RegisterCallback(8, 2, GetUpInfoCallBack);
        /**
        * get military view.
        * @return ResultMilitaryValue
         */
        mSocketManager.RegisterProtocol(8, 3, typeof(ResultMilitaryValue));
        mSocketManager.RegisterCallback(8, 3, GetTeconologyInfoCallBack);
        /**
        * up military
        * @return ActionResult
        */
        mSocketManager.RegisterProtocol(8, 4, typeof(ActionResult));
        mSocketManager.RegisterCallback(8, 4, GetUpInfoCallBack);
        /**
        * get soldier view. 
        * @return ResultCollectionArmyValue
        */
        mSocketManager.RegisterProtocol(8, 6, typeof(ResultCollectionArmyValue));
        mSocketManager.RegisterCallback(8, 6, GetViewRecuitCallBack);

        /**
        * zheng bing .
        * @return ActionResult
        */
        mSocketManager.RegisterProtocol(8, 7, typeof(ActionResult));
        mSocketManager.RegisterCallback(8, 7, ZhengBingCallBack);
    }

    /**
    * up business.
    * @param response
    * @param request
    */
    private void GetUpInfoCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        // Used for both business and military upgrades. Observers cannot tell from the
        // notification which of the two succeeded.
        if (ActionResult.Check(value, false))
        {
            NotifyAnObserver("UpBusiness", null);
        }
    }

    /**
    * get business view
    * @param response
    * @param request
    */
    private void GetBusinessInfoCallBack(ASObject response, ASObject request)
    {
        ResultBusinessListValue value = response["data"] as ResultBusinessListValue;
        if (ActionResult.Check(value.actionResult, false))
        {
            NotifyAnObserver("businessView", value.listVO);
        }
    }

    private void ZhengBingCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value, false))
        {
            // On success, observers receive the count that was requested, not a value from the
            // response.
            NotifyAnObserver("ZhengBing", costNum);
        }
        else
        {
            // On failure, the server message is shown; no notification is sent.
            LabelAlert.Show(value.msg);
        }
    }

    private void GetViewRecuitCallBack(ASObject response, ASObject request)
    {
        ResultCollectionArmyValue value = response["data"] as ResultCollectionArmyValue;
        if (ActionResult.Check(value.actionResult, false))
        {
            // Observers get the whole response value, not only its list.
            NotifyAnObserver("RescuitBing", value);
        }
    }


    /**
    * request business view.
    *
    */
    public void requestBusinessOpenView()
    {
        // Commands with no parameters are pushed with a null request object.
        mSocketManager.PushMessage(8, 1, null);
    }

    /**
    * up business.
    * @param id  business id
    */
    public void requestUpBusiness(int id)
    {
        ASObject request = new ASObject();
        request["business_id"] = id;
        mSocketManager.PushMessage(8, 2, request);
    }

    public void requestUpMilitary(int id)
    {
        ASObject request = new ASObject();
        request["tech_id"] = id;
        mSocketManager.PushMessage(8, 4, request);
    }

    public void requestRescuit()
    {
        mSocketManager.PushMessage(8, 6, null);
    }

    public void requestZheng(int num)
    {
        ASObject request = new ASObject();
        request["num"] = num;
        // costNum is stored before the push so the value is in place when the reply arrives.
        costNum = num;
        mSocketManager.PushMessage(8, 7, request);
    }

    /**
    * request military view.
    *
    */
    public void requestMilitaryOpenView()
    {
        mSocketManager.PushMessage(8, 3, null);
    }

    private void GetTeconologyInfoCallBack(ASObject response, ASObject request)
    {
        ResultMilitaryValue value = response["data"] as ResultMilitaryValue;
        if (ActionResult.Check(value.actionResult, false))
        {
            NotifyAnObserver("teconologyView", value.listVO);
        }
    }
}
