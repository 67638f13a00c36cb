/*
 * Sends bag requests over the socket and turns the replies into observer notifications: selling
 * items, buying a bag slot, claiming equipment and identifying items. The constructor registers
 * each message's reply type and callback, so replies are routed from the first request on. Request
 * methods store what they sent in fields that the matching callback reads. canShow runs a cooldown
 * that lets a loading hint appear at most once per SHOWCD timer ticks.
 */
using UnityEngine;

public class BagModel : Model
{


    private GlobalModel mGlobalModel;

    private SocketManager mSocketManager;

    /// <summary>
    /// Silver held before the latest sell request, or -1 when there is no pending sale or the sale
    /// failed.
    /// </summary>
    public int lastSilver = -1;

    // 用于发射获取装备请求抛事件 
    private int mLastGetTid;

    #region setConfig

    // 多长时间显示加载提示
    private const int SHOWCD = 5;

    // 显示倒计时
    private int mTime;

    // 能否发送请求,与倒计时
    private bool mCanShow = true;

    private string mSellItems;

    public BagModel()
    {
        mSocketManager = SocketManager.GetInstance();
        // 出售装备
        mSocketManager.RegisterProtocol(5, 3, typeof(ActionResult));
        // 购买背包栏
        mSocketManager.RegisterProtocol(5, 4, typeof(ActionResult));
        // 领取装备
        mSocketManager.RegisterProtocol(5, 5, typeof(ActionResult));
        // 装备鉴定
        mSocketManager.RegisterProtocol(5, 13, typeof(UseItemListValue));

        mSocketManager.RegisterCallback(5, 3, SellItemCallback);
        mSocketManager.RegisterCallback(5, 4, BuyBagCallback);
        mSocketManager.RegisterCallback(5, 5, GetAwardCallback);
        mSocketManager.RegisterCallback(5, 13, UseItemCallback);

        mGlobalModel = ModelManager.GetModel<GlobalModel>();
    }

    /// <summary>
    /// Reading this has a side effect: a true result starts the cooldown, so later reads return
    /// false until UpdateTime re-enables it.
    /// </summary>
    public bool canShow
    {
        get
        {
            bool tmpValue = mCanShow;

            if (tmpValue)
            {
                StartUpdateTime();
            }

            return tmpValue;
        }
    }

    private void StartUpdateTime()
    {
        mCanShow = false;
        mTime = SHOWCD;
        // Removing before adding keeps a single timer registration.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1, -1);
    }

    private void UpdateTime()
    {
        // With SHOWCD 5 the handler runs six times. The first five count 5 down to 0, and the
        // sixth sees 0, unregisters and reopens, leaving mTime at -1 until the next start.
        if (mTime <= 0)
        {
            // 显示
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
            mCanShow = true;
        }

        mTime--;
    }

    #endregion

    #region request

    public void RequestSellItem(string array)
    {
        lastSilver = mGlobalModel.User.silver;
        ASObject tmpASObject = new ASObject();
        // Stored so the success notification carries the same item list string that was sent.
        mSellItems = array;
        tmpASObject["array_str"] = array;
        mSocketManager.PushMessage(5, 3, tmpASObject);
    }

    private void SellItemCallback(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response, false))
        {
            NotifyAnObserver("SellItemSuccess", mSellItems);
        }
        else
        {
            lastSilver = -1;
        }
    }

    public void RequestBuyBag()
    {
        mSocketManager.PushMessage(5, 4);
    }

    private void BuyBagCallback(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // 抛出背包栏数量变化更新
            PushResourceValue[] tmpValues = { new PushResourceValue() };

            tmpValues[0].type = "bag_num";
            // Pre-increment stores the new count and sends it, e.g. 20 slots becomes 21.
            tmpValues[0].value = ++mGlobalModel.User.bag_num;
            mGlobalModel.NotifyAnObserver("UpdateResource", tmpValues);
        }
    }

    // 装备领取
    public void RequestGetAward(int tid = 0)
    {
        mLastGetTid = tid;
        ASObject tmpObject = new ASObject();
        tmpObject["tid"] = tid;
        mSocketManager.PushMessage(5, 5, tmpObject);
    }

    private void GetAwardCallback(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // A tid of 0 claims everything, so the bag is re-requested instead of notifying. A
            // single claim notifies observers with its tid.
            if (mLastGetTid == 0)
            {
                // 全部领取需要拉取新装备,则会请求数据所以不需要抛新数据
                mGlobalModel.RequestManageBag();
            }
            else
            {
                // 单个领取需要抛数:物品id
                NotifyAnObserver("GetItemSuccess", mLastGetTid);
            }
        }
    }

    public void RequestUseItem(int tid, int num)
    {
        ASObject tmpObject = new ASObject();
        tmpObject["tid"] = tid;
        tmpObject["num"] = num;
        mSocketManager.PushMessage(5, 13, tmpObject);
    }

    private void UseItemCallback(ASObject response, ASObject request)
    {
        // The result check reads the reply's embedded actionResult, not the reply object itself.
        UseItemListValue tmpValue = response["data"] as UseItemListValue;
        if (ActionResult.Check(tmpValue.actionResult, false))
        {
            NotifyAnObserver("RewardEquip", tmpValue.list);
        }
    }
    #endregion

}
