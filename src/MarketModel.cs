/*
 * Handles the market's server messages in protocol group 7: the weapon shop (ids 1 and 2), the
 * trading post (3 and 4) and the munitions shop (5 and 6). The shop lists and the trade value are
 * cached after their first successful reply, so later open requests notify observers from the
 * cache instead of asking the server. Buy and exchange replies report their results through
 * LabelAlert and observer notifications.
 */
using System;

public class MarketModel : Model
{
    public SocketManager mSocketManager;
    public PweaponListValue[] mMarketSale;
    public PmunitionValue[] mMunitionsSale;
    /// <summary>
    /// Type of the last trade request; its reply uses it to tell a buy (1) from a sale.
    /// </summary>
    public int isBuy = 0;
    /// <summary>
    /// -1 means the trade value has not been loaded yet; any other value is served from the cache.
    /// </summary>
    public int trade = -1;

    public MarketModel()
    {
        mSocketManager = SocketManager.GetInstance();

        //军备商店

        mSocketManager.RegisterProtocol(7, 1, typeof(PresultWeaponListValue));
        mSocketManager.RegisterCallback(7, 1, new SocketCallback(GetMarketViewInfo), true);

        mSocketManager.RegisterProtocol(7, 2, typeof(ActionResult));
        mSocketManager.RegisterCallback(7, 2, new SocketCallback(GetBuyWeaponInfo), true);

        //交易所

        mSocketManager.RegisterProtocol(7, 3, typeof(PresultTradeValue));
        mSocketManager.RegisterCallback(7, 3, new SocketCallback(GetTradeStoreViewInfo), true);

        mSocketManager.RegisterProtocol(7, 4, typeof(ActionResult));
        mSocketManager.RegisterCallback(7, 4, new SocketCallback(GetBuyTradeInfo), true);

        //军火商店

        mSocketManager.RegisterProtocol(7, 5, typeof(PresultMunitionListValue));
        mSocketManager.RegisterCallback(7, 5, new SocketCallback(GetMunitionsStoreViewInfo), true);

        mSocketManager.RegisterProtocol(7, 6, typeof(PresultMunitionListValue));
        mSocketManager.RegisterCallback(7, 6, new SocketCallback(GetChangeMunitionsStoreViewInfo), true);

    }


    #region 军备商店
    /// <summary>
    /// 请求军备商店
    /// </summary>
    public void RequestOpenMarketView() 
    {
        // Once loaded, the list is served from memory without a new request.
        if (mMarketSale != null)
        {
            NotifyAnObserver("openWeaponView", mMarketSale);
        }
        else
		{
            mSocketManager.PushMessage(7, 1, null);
		}
    }
    public void GetMarketViewInfo( ASObject response , ASObject request)
    {
        PresultWeaponListValue value = response["data"] as PresultWeaponListValue;
        // The list is cached only when the result check passes, so a failed load is requested
        // again on the next open.
        if (ActionResult.Check(value.actionResult))
        {
            mMarketSale = value.listvo;
            NotifyAnObserver("openWeaponView", value.listvo);
        }
    }
    /// <summary>
    /// 购买军备信息
    /// </summary>
    public void RequestOnBuyWeapon(int id)
    {
        ASObject paraObj = new ASObject();
        paraObj["item_id"] = id;
        // Weapons are always bought one at a time.
        paraObj["num"] = 1;
        mSocketManager.PushMessage(7, 2, paraObj);
    }
    public void GetBuyWeaponInfo(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value,false,false))
        {
            LabelAlert.Show(XmlModel.GetLanguage("marker_buysuccess"));
        }
        else
        {
            // On failure, msg is read as code parts split on '_', so it needs at least two parts.
            // "100_12" sends Buy_equip_no_gold, while another code such as "100_5" is shown as the
            // localized text for the key "100_5".
            string[] es = value.msg.Split('_');
            if(es[0].Equals("100") && es[1].Equals("12"))
            {
                NotifyAnObserver("Buy_equip_no_gold", null);
            }
            else 
            {
                LabelAlert.Show(XmlModel.GetLanguage(es[0] + "_" + es[1]), null);
            }
        }
    }

    #endregion

    #region 交易所
    /// <summary>
    /// 打开交易所
    /// </summary>
    public void RequestOpenTradeStoreView()
    {
        if (trade != -1)
        {
            NotifyAnObserver("openTradingView", trade);
        }
        else
        {
            mSocketManager.PushMessage(7, 3, null);
        }
    }
    public void GetTradeStoreViewInfo(ASObject response, ASObject request)
    {
        PresultTradeValue value = response["data"] as PresultTradeValue;
        if (ActionResult.Check(value.actionResult))
        {
            // The trade value from the first reply is kept and reused by later opens.
            trade = value.trade;
            NotifyAnObserver("openTradingView", value.trade);
        }
    }
    public void RequestOnBuyTrade(int type, int num)
    {
        isBuy = type;
        ASObject paraObj = new ASObject();
        paraObj["type"] = type;
        paraObj["num"] = num;
        mSocketManager.PushMessage(7, 4, paraObj);
    }
    public void GetBuyTradeInfo(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value, false, true))
        {
            LabelAlert.Show(XmlModel.GetLanguage(value.msg));
            // Any type other than 1 is reported as a sale.
            if (isBuy == 1)
            {
                NotifyAnObserver("buyResourcesSuccess", null);
            }
            else
            {
                NotifyAnObserver("saleResourcesSuccess", null);
            }
        }
    }
    #endregion

    #region 军火
    /// <summary>
    /// 请求打开军火商店
    /// </summary>
    public void RequestOpenMunitionsStoreView()
    {
        if (mMunitionsSale != null)
        {
            NotifyAnObserver("openArmsView", mMunitionsSale);
        }
        else
        {
            mSocketManager.PushMessage(7, 5, null);
        }
    }
    public void GetMunitionsStoreViewInfo(ASObject response, ASObject request)
    {
        PresultMunitionListValue value = response["data"] as PresultMunitionListValue;
        if (ActionResult.Check(value.actionResult))
        {
            mMunitionsSale = value.listvo;
            NotifyAnObserver("openArmsView", value.listvo);
        }
    }
    /// <summary>
    /// 请求兑换
    /// </summary>
    /// <param name="value">类型</param>
    /// <param name="num">数量</param>
    public void RequestOnExchangeMunitions(MarketArmsItemValue value, int num)
    {
        ASObject paraObj = new ASObject();
        // Only the item id is taken from the row; num is the amount chosen by the caller.
        paraObj["item_id"] =  value.value.item_id;
        paraObj["num"] = num;
        mSocketManager.PushMessage(7, 6, paraObj);
    }
    public void GetChangeMunitionsStoreViewInfo(ASObject response, ASObject request)
    {
        PresultMunitionListValue value = response["data"] as PresultMunitionListValue;
        if (ActionResult.Check(value.actionResult))
        {
            // The exchange reply carries the updated munitions list, which replaces the cache and
            // redraws the shop before the server's message is shown.
            mMunitionsSale = value.listvo;
            NotifyAnObserver("openArmsView", value.listvo);
            LabelAlert.Show(XmlModel.GetLanguage(value.actionResult.msg));
        }
    }
    #endregion
}
