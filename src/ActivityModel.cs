/*
 * Client side of the activity protocols on modules 26 and 28. The constructor registers, on the
 * shared SocketManager, the type each (module, command) response's data is read as, and the
 * private callback that handles it. Public methods push a command with either null or an ASObject
 * of named arguments. The matching callback later checks the outcome and passes the data to
 * NotifyAnObserver under an event name, so a view calls a request method and gets the result only
 * through that event. The class also keeps a per-key red-point table that views read and write
 * through two accessors.
 */
using System.Collections.Generic;

public class ActivityModel : Model
{
    //红点key值的红点flag,1为红点亮着
    private const int RED_FLAG = 1;
    
    //开的请求数
    private int mRequestCount;
    
    //响应数
    private int mResponseCount;

    //活动红点数据
    private Dictionary<string, bool> mRedPointData;

    //socket
    private SocketManager mSocketManager;

    
    //构造函数
    public ActivityModel()
    {
        // Red-point flags are keyed by string and filled lazily by SetRedPointData and
        // GetRedPointData; nothing in this class removes an entry.
        mRedPointData = new Dictionary<string, bool>();
        // Kept for registration and the first few pushes; from RequestOpenPayAccView on, pushes
        // fetch SocketManager.GetInstance() again.
        mSocketManager = SocketManager.GetInstance();
        
        //协议
        mSocketManager.RegisterProtocol(26, 1, typeof(ResultDaySevenListValue));
        // Each registered type must match the cast in that command's callback, which reads
        // response["data"] with as. Changing a type here means changing the callback too. Commands
        // that only confirm an action register ActionResult, and their callbacks check the
        // response itself.
        mSocketManager.RegisterProtocol(26, 2, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 3, typeof(ResultPayAccListValue));
        mSocketManager.RegisterProtocol(26, 4, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 5, typeof(ResultPayAccListValue));
        mSocketManager.RegisterProtocol(26, 6, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 7, typeof(ResultWishingWellListValue));
        mSocketManager.RegisterProtocol(26, 8, typeof(ResultWishingWellListValue));
        mSocketManager.RegisterProtocol(26, 9, typeof(ResultTigerMachineListValue));
        mSocketManager.RegisterProtocol(26, 10, typeof(ResultTigerMachineChooseValue));
        mSocketManager.RegisterProtocol(26, 11, typeof(ResultDayPayAccListValue));
        mSocketManager.RegisterProtocol(26, 12, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 13, typeof(ResultContinuePayListValue));
        mSocketManager.RegisterProtocol(26, 14, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 15, typeof(ResultPayAccListValue));
        mSocketManager.RegisterProtocol(26, 16, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 17, typeof(ResultGameFirstPayValue));
        mSocketManager.RegisterProtocol(26, 18, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 19, typeof(ResultBundledItemListValue));
        mSocketManager.RegisterProtocol(26, 20, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 21, typeof(ResultLevelAwardListValue));
        mSocketManager.RegisterProtocol(26, 22, typeof(ActionResult));
        mSocketManager.RegisterProtocol(26, 23, typeof(ResultSpecialChangeListValue));
        mSocketManager.RegisterProtocol(26, 24, typeof(ActionResult));
        
        mSocketManager.RegisterProtocol(26, 24, typeof(ActionResult));
        // Command 25 returns every activity in one list; 26 and 27 reuse ResultDaySevenListValue,
        // the type command 1 also uses.
        mSocketManager.RegisterProtocol(26, 25, typeof(ResultAllActivityListValue));
        mSocketManager.RegisterProtocol(26, 26, typeof(ResultDaySevenListValue));
        mSocketManager.RegisterProtocol(26, 27, typeof(ResultDaySevenListValue));

        //吃鸡请求协议注册
        mSocketManager.RegisterProtocol(26, 28, typeof(PresultGetOrderValue));
        // Commands 28 to 30 use their own result types; their callbacks forward either the whole
        // value or, for 29, only its addorder field.
        mSocketManager.RegisterProtocol(26, 29, typeof(PresultActiveOrderValue));
        mSocketManager.RegisterProtocol(26, 30, typeof(PresultActiveDescValue));


       
        


        // Module 28 holds the month-card pair: command 2 returns the card list and command 3
        // confirms the claim.
        mSocketManager.RegisterProtocol(28, 2, typeof(MonthCardListValue));
        mSocketManager.RegisterProtocol(28, 3, typeof(ActionResult));
        
        //回调
        mSocketManager.RegisterCallback(26, 1, GetViewInfoCallBack);
        // Callbacks use the same (module, command) keys as the protocol registrations above. Each
        // receives the response and the request ASObject.
        mSocketManager.RegisterCallback(26, 2, GetSignCallBack);
        mSocketManager.RegisterCallback(26, 3, GetAccActivityCallBack);
        mSocketManager.RegisterCallback(26, 4, GetAccRewardCallBack);
        mSocketManager.RegisterCallback(26, 5, GetAccconSumeListCallBack);
        mSocketManager.RegisterCallback(26, 6, GetHasAccconSumeListCallBack);
        mSocketManager.RegisterCallback(26, 7, GetWishingWellInfoCallBack);
        mSocketManager.RegisterCallback(26, 8, GetWishingWellRewardCallBack);
        mSocketManager.RegisterCallback(26, 9, GetTigerMachineCallBack);
        mSocketManager.RegisterCallback(26, 10, GetTigerMachineChooseCallBack);
        mSocketManager.RegisterCallback(26, 11, GetDayPayCallBack);
        mSocketManager.RegisterCallback(26, 12, GetDayPayRewardCallBack);
        mSocketManager.RegisterCallback(26, 13, GetContinuePayCallBack);
        mSocketManager.RegisterCallback(26, 14, GetContinuePayRewardCallBack);
        mSocketManager.RegisterCallback(26, 15, GetDayFirstInfoCallBack);
        mSocketManager.RegisterCallback(26, 16, GetDayFirstRewardCallBack);
        mSocketManager.RegisterCallback(26, 17, GetGameFirstCallBack);
        mSocketManager.RegisterCallback(26, 18, GetGameFirstRewardCallBack);
        mSocketManager.RegisterCallback(26, 19, GetBundledItemCallBack);
        mSocketManager.RegisterCallback(26, 20, GetBundledItemRewardCallBack);
        mSocketManager.RegisterCallback(26, 21, GetLevelInfoCallBack);
        mSocketManager.RegisterCallback(26, 22, GetLevelAwardCallBack);
        mSocketManager.RegisterCallback(26, 23, GetSpecialChangeInfoCallBack);
        mSocketManager.RegisterCallback(26, 24, GetSpecialChangeCallBack);
        mSocketManager.RegisterCallback(26, 25, GetAllActivityCallBack);

        mSocketManager.RegisterCallback(26, 26, GetSevenActivityCallBack);
        mSocketManager.RegisterCallback(26, 27, GetSevenActivityAwardCallBack);

        mSocketManager.RegisterCallback(26, 28, GetEatChicken);
        mSocketManager.RegisterCallback(26, 29, GetEatChickenInfo);
        mSocketManager.RegisterCallback(26, 30, GetRanking);


        // Month-card callbacks sit under module 28, the same as their protocol registrations.
        mSocketManager.RegisterCallback(28, 2, GetMonthCardCallBack);
        mSocketManager.RegisterCallback(28, 3, GetMonthCardAwardCallBack);
    }
    
    
    //设置活动红点
    public void SetRedPointData(string key, bool flag)
    {
        // Adding on first use and indexing afterwards lets a key be set any number of times
        // without Dictionary.Add throwing on a duplicate key.
        if (!mRedPointData.ContainsKey(key))
        {
            mRedPointData.Add(key, flag);
        }
        else
        {
            mRedPointData[key] = flag;
        }
    }
    
    //获取活动红点数据
    public bool GetRedPointData(string key, int flag)
    {
        // A missing key is seeded from the int flag compared with RED_FLAG: flag 1 stores true,
        // and 0 or any other value stores false. Once stored, later calls ignore flag and return
        // the stored bool until SetRedPointData changes it.
        if (!mRedPointData.ContainsKey(key))
        {
            mRedPointData.Add(key, RED_FLAG == flag);
        }
        
        return mRedPointData[key];
    }
    
    //请求打开签到界面
    public void ResquetOpenSignView()
    {
        // Sends no arguments; the reply comes back through GetViewInfoCallBack.
        mSocketManager.PushMessage(26, 1, null);
    }
    
    //每日签到相关数据回调
    private void GetViewInfoCallBack(ASObject response, ASObject request)
    {
        // The data is read as the type registered for (26, 1). Observers are notified only when
        // its actionResult passes ActionResult.Check.
        ResultDaySevenListValue result = response["data"] as ResultDaySevenListValue;
        
        if (ActionResult.Check(result.actionResult))
        {
            // Observers get the whole result object here, not a list field.
            NotifyAnObserver("DaySignCallback", result);
        }
    }
    
    //请求进行签到
    public void ResquetGetSignInfo(int day)
    {
        ASObject args = new ASObject();
        // The day goes under the key "day"; success is reported by GetSignCallBack with null data.
        args["day"] = day;
        mSocketManager.PushMessage(26, 2, args);
    }
    
    //请求进行签到回调
    private void GetSignCallBack(ASObject response, ASObject request)
    {
        // Confirm-only replies are checked on the whole response, not on a data field, and
        // observers get null, so a view must request fresh data itself.
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("GetDaySignAward", null);
        }
    }
    
    //打开累计充值界面
    public void OpenAccPayRewardView()
    {
        mSocketManager.PushMessage(26, 3, null);
    }
        
    //累计充值数据回调
    private void GetAccActivityCallBack(ASObject response, ASObject request)
    {
        ResultPayAccListValue value = response["data"] as ResultPayAccListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // Only listValue is forwarded, so observers of CumulativePayCallBack get the list and
            // not the actionResult.
            NotifyAnObserver("CumulativePayCallBack", value.listValue);
        }
    }
    
    //请求领取奖励
    public void RequestAccPayReward(int gold)
    {
        ASObject args = new ASObject();
        // The claim is identified by its gold tier, sent under "gold"; the same key is used by
        // commands 6 and 16.
        args["gold"] = gold;
        mSocketManager.PushMessage(26, 4, args);
    }
    
    //领取累计奖励回调
    private void GetAccRewardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("GetCumulativePayAwardCallBack", null);
        }
    }
    
    //请求消费信息
    public void RequestOpenPayAccView()
    {
        // Same route as OpenAccPayRewardView but on command 5, whose reply is also read as
        // ResultPayAccListValue.
        SocketManager.GetInstance().PushMessage(26, 5, null);
    }
    
    //消费数据回调
    private void GetAccconSumeListCallBack(ASObject response, ASObject request)
    {
        ResultPayAccListValue value = response["data"] as ResultPayAccListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // The list event is GetCumulativeCostAwardCallBack; the claim confirmation in
            // GetHasAccconSumeListCallBack raises GetCumulativeCostAward, a different name.
            NotifyAnObserver("GetCumulativeCostAwardCallBack", value.listValue);
        }
    }
    
    //领取消费奖励
    public void RequstGetHasAcc(int gold)
    {
        ASObject args = new ASObject();
        args["gold"] = gold;
        SocketManager.GetInstance().PushMessage(26, 6, args);
    }
    
    //累计消费领奖回调
    private void GetHasAccconSumeListCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("GetCumulativeCostAward", null);
        }
    }
    
    //请求万能许愿信息
    public void RequestOpenWIshingWell()
    {
        SocketManager.GetInstance().PushMessage(26, 7, null);
    }
    
    //万能许愿信息回调
    private void GetWishingWellInfoCallBack(ASObject response, ASObject request)
    {
        ResultWishingWellListValue value = response["data"] as ResultWishingWellListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("OpenWishingWell", value.listValue);
        }
    }
    
    //申请领取万能许愿奖励
    public void RequstGetWishingAward()
    {
        // The claim carries no arguments; the reply is a full wishing-well list value, not a bare
        // ActionResult.
        SocketManager.GetInstance().PushMessage(26, 8, null);
    }
    
    //获取万能许愿奖励回调
    private void GetWishingWellRewardCallBack(ASObject response, ASObject request)
    {
        ResultWishingWellListValue value = response["data"] as ResultWishingWellListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // Unlike the info callback, this forwards the whole value rather than listValue.
            NotifyAnObserver("GetWishingWellAward", value);
        }
    }
    
    //请求老虎机信息
    public void RequestOpenTigerMachine()
    {
        SocketManager.GetInstance().PushMessage(26, 9, null);
    }
    
    //获得老虎机信息
    private void GetTigerMachineCallBack(ASObject response, ASObject request)
    {
        ResultTigerMachineListValue value = response["data"] as ResultTigerMachineListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("OpenSlot", value.listValue);
        }
    }
    
    //请求老虎机领奖
    public void RequestTigerAward(int num)
    {
        ASObject args = new ASObject();
        // The parameter goes out under the key "id".
        args["id"] = num;
        SocketManager.GetInstance().PushMessage(26, 10, args);
    }
    
    //选中老虎机回调
    private void GetTigerMachineChooseCallBack(ASObject response, ASObject request)
    {
        ResultTigerMachineChooseValue value = response["data"] as ResultTigerMachineChooseValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // Observers of StartSlot get the listValue of the choose result.
            NotifyAnObserver("StartSlot", value.listValue);
        }
    }
    
    //请求每日充值界面
    public void RequestOpenDayPay()
    {
        SocketManager.GetInstance().PushMessage(26, 11, null);
    }
    
    //每日充值信息回调
    private void GetDayPayCallBack(ASObject response, ASObject request)
    {
        ResultDayPayAccListValue value = response["data"] as ResultDayPayAccListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("OpenEveryDayView", value.listValue);
        }
    }
    
    //请求领取每日充值
    public void GetDayPayAward(int day, int type)
    {
        ASObject args = new ASObject();
        
        // Any day above -1 adds "nday", while -1 or lower leaves it out. For example, (3, 1) sends
        // nday=3 and type=1, and (-1, 2) sends only type=2.
        if (day > -1)
        {
            args["nday"] = day;
        }
        
        args["type"] = type;
        
        SocketManager.GetInstance().PushMessage(26, 12, args);
    }
    
    //获得每日充值回调
    private void GetDayPayRewardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("DayPayBack", null);
        }
    }
    
    //请求连续充值面板
    public void RequstOpenContinuePay()
    {
        SocketManager.GetInstance().PushMessage(26, 13, null);
    }
    
    //连续充值信息回调
    private void GetContinuePayCallBack(ASObject response, ASObject request)
    {
        ResultContinuePayListValue value = response["data"] as ResultContinuePayListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("ContinuePay", value.listValue);
        }
    }
    
    //请求领取连续充值
    public void GetContinuePayAward(int day)
    {
        ASObject args = new ASObject();
        
        // Unlike GetDayPayAward, nday is always sent here, whatever its value.
        args["nday"] = day;
        
        SocketManager.GetInstance().PushMessage(26, 14, args);
    }
    
    //获得连续充值回调
    private void GetContinuePayRewardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("GetContinuePayReward", null);
        }
    }
    
    //请求首充重置
    public void RequstOpenDayFirst()
    {
        SocketManager.GetInstance().PushMessage(26, 15, null);
    }
    
    //首充重置信息回调
    private void GetDayFirstInfoCallBack(ASObject response, ASObject request)
    {
        ResultPayAccListValue value = response["data"] as ResultPayAccListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // First-pay-reset data comes in the same ResultPayAccListValue shape as the
            // accumulated-pay views.
            NotifyAnObserver("OpenDayFirst", value.listValue);
        }
    }
    
    //请求领取首充重置
    public void GetDayFirstAward(int gold)
    {
        ASObject args = new ASObject();
        
        args["gold"] = gold;
        
        SocketManager.GetInstance().PushMessage(26, 16, args);
    }
    
    //获得首充重置回调
    private void GetDayFirstRewardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("GetDayFirst", null);
        }
    }

    //获得原来首充界面状态
    public void OpenGameFirst()
    {
        SocketManager.GetInstance().PushMessage(26, 17, null);
    }

    //原来首充信息回调
    private void GetGameFirstCallBack(ASObject response, ASObject request)
    {
        ResultGameFirstPayValue value = response["data"] as ResultGameFirstPayValue;

        if (ActionResult.Check(value.actionResult))
        {
            // The whole first-pay value is forwarded, not a list.
            NotifyAnObserver("OpenFirst", value);
        }
    }

    //请求获得原来首充奖励
    public void GetGameFirstAward()
    {
        SocketManager.GetInstance().PushMessage(26, 18, null);
    }

    //获得原来首充回调
    private void GetGameFirstRewardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("GetFirst", null);
            // After a successful claim the state is requested again, so GetFirst is raised first
            // and OpenFirst follows only when the (26, 17) reply arrives.
            OpenGameFirst();
        }
    }
    
    //请求打开捆绑界面
    public void OpenBundledItemView()
    {
        SocketManager.GetInstance().PushMessage(26, 19, null);
    }
    
    //捆绑装备信息回调
    private void GetBundledItemCallBack(ASObject response, ASObject request)
    {
        ResultBundledItemListValue value = response["data"] as ResultBundledItemListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("Get_bound_sale_view", value.listValue);
        }
    }
    
    //请求购买
    public void BuyBundledItem(int id)
    {
        ASObject args = new ASObject();
        args["id"] = id;
        SocketManager.GetInstance().PushMessage(26, 20, args);
    }
    
    //获得捆绑装备回调
    private void GetBundledItemRewardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("Buy_bound_sale_equip_success", null);
            // On success, besides the event, a text alert shows the localized string under key
            // 26_16.
            LabelAlert.Show(XmlModel.GetLanguage("26_16"));
        }
    }
    
    //请求账号等级信息
    public void OpenLevelInfoView()
    {
        SocketManager.GetInstance().PushMessage(26, 21, null);
    }
    
    //账号等级奖励回调
    private void GetLevelInfoCallBack(ASObject response, ASObject request)
    {
        ResultLevelAwardListValue value = response["data"] as ResultLevelAwardListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("Get_lv_package_view", value.listValue);
        }
    }
    
    //请求领取账号等级奖励
    public void GetLevelAward(int level)
    {
        ASObject args = new ASObject();
        args["level"] = level;
        SocketManager.GetInstance().PushMessage(26, 22, args);
    }
    
    //请求领取账号等级回调
    private void GetLevelAwardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // Observers are told the claim succeeded but get no data; refreshed levels need
            // another OpenLevelInfoView call.
            NotifyAnObserver("Received_award_success", null);
        }
    }
    
    //请求特权兑换界面
    public void OpenSpecialChangeView()
    {
        SocketManager.GetInstance().PushMessage(26, 23, null);
    }
    
    //获得特权信息
    private void GetSpecialChangeInfoCallBack(ASObject response, ASObject request)
    {
        ResultSpecialChangeListValue value = response["data"] as ResultSpecialChangeListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("Get_special_exchange_view", value.listValue);
        }
    }
    
    //请求兑换奖励
    public void ChangeSpecial(int id)
    {
        ASObject args = new ASObject();
        args["id"] = id;
        SocketManager.GetInstance().PushMessage(26, 24, args);
    }
    
    //兑换特权回调
    private void GetSpecialChangeCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            NotifyAnObserver("Special_exchange_success", null);
            // The exchange confirmation also shows a localized alert, like the bundled-item
            // purchase.
            LabelAlert.Show(XmlModel.GetLanguage("activity_special_exchange_exchange_success"));
        }
    }
    
    //请求所有活动列表
    public void RequestAllActivity()
    {
        SocketManager.GetInstance().PushMessage(26, 25, null);
    }
    
    //获得所有活动列表回调
    private void GetAllActivityCallBack(ASObject response, ASObject request)
    {
        ResultAllActivityListValue value = response["data"] as ResultAllActivityListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // Observers of GetAll get the listValue holding every activity.
            NotifyAnObserver("GetAll", value.listValue);
        }
    }
    
    
    //请求七日活动
    public void RequestOpenSeven()
    {
        SocketManager.GetInstance().PushMessage(26, 26, null);
    }
    
    //获得七日活动回调
    private void GetSevenActivityCallBack(ASObject response, ASObject request)
    {
        ResultDaySevenListValue value = response["data"] as ResultDaySevenListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // The whole seven-day value is forwarded so the view can read more than the list.
            NotifyAnObserver("OpenSeven", value);
        }
    }
    
    //请求领取七日活动的奖励
    public void RequestGetSevenAward(int day)
    {
        ASObject args = new ASObject();
        
        // The day is sent under "day", the same key the daily sign-in uses on command 2.
        args["day"] = day;
        
        SocketManager.GetInstance().PushMessage(26, 27, args);
    }
    
    //领取七日活动的奖励回调
    private void GetSevenActivityAwardCallBack(ASObject response, ASObject request)
    {
        ResultDaySevenListValue value = response["data"] as ResultDaySevenListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // The claim reply has the same type as the view data, so OpenSeven observers are
            // refreshed with it before GetSeven is raised.
            NotifyAnObserver("OpenSeven", value);
            NotifyAnObserver("GetSeven", null);
        }
    }

    #region 吃鸡

    //申请领取仙玉
    public void RequestGetEatChicken()
    {
        SocketManager.GetInstance().PushMessage(26, 28, null);
    }
    //申请领取仙玉回调
    void GetEatChicken(ASObject response, ASObject request)
    {
        PresultGetOrderValue mValue = response["data"] as PresultGetOrderValue;
        if (ActionResult.Check(mValue.actionResult))
        {
            // The whole PresultGetOrderValue goes to observers under GetEatChicken.
            NotifyAnObserver("GetEatChicken", mValue);
        }
    }
    //申请国光超市
    public void EatChicken()
    {
        SocketManager.GetInstance().PushMessage(26, 29, null);
    }
    //申请国光超市回调
    void GetEatChickenInfo(ASObject response, ASObject request)
    {
        PresultActiveOrderValue mValue = response["data"] as PresultActiveOrderValue;
        if (ActionResult.Check(mValue.actionResult))
        {
            // Only addorder is forwarded, not the whole value.
            NotifyAnObserver("GetEatChickenSuccess", mValue.addorder);
        }
    }
    //申请排行榜
    public void RequestGetRanking(int activeId)
    {
        ASObject args = new ASObject();
        // The activity id goes under the key "active_id".
        args["active_id"] = activeId;
        SocketManager.GetInstance().PushMessage(26, 30, args);
    }
    //申请排行榜回调
    void GetRanking(ASObject response, ASObject request)
    {
        PresultActiveDescValue mValue = response["data"] as PresultActiveDescValue;
        if (ActionResult.Check(mValue.actionResult))
        {
            NotifyAnObserver("GetRanking", mValue);
        }

    }
    #endregion

    //请求月卡
    public void RequestOpenMonthCard()
    {
        SocketManager.GetInstance().PushMessage(28, 2, null);
    }
    
    //获得月卡回调
    private void GetMonthCardCallBack(ASObject response, ASObject request)
    {
        MonthCardListValue value = response["data"] as MonthCardListValue;
        
        if (ActionResult.Check(value.actionResult))
        {
            // The month-card payload is the value field of MonthCardListValue.
            NotifyAnObserver("OpenMonthCard", value.value);
        }
    }
    
    //请求领取月卡奖励
    public void RequestGetMonthCardAward()
    {
        SocketManager.GetInstance().PushMessage(28, 3, null);
    }
    
    //领取月卡奖励回调
    private void GetMonthCardAwardCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // Claim success carries no data; the view must call RequestOpenMonthCard again to see
            // the new state.
            NotifyAnObserver("GetMonthCardAward", null);
        }
    }

    //检测接口返回
    private void CheckStatus()
    {
        // Counts one response and raises Complete only on the response where the count equals
        // mRequestCount exactly; a count that passes it without matching raises nothing.
        ++mResponseCount;

        if (mResponseCount == mRequestCount)
        {
            NotifyAnObserver("Complete", null);
        }
    }
}
