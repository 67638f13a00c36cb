using System;
using UnityEngine;

/**
 * 商店模型
 **/
public class ShopModel : Model
{
	/// <summary>
	/// The m socket manager.
	/// </summary>
	public SocketManager mSocketManager;
	/// <summary>
	/// The m list limited time.
	/// </summary>
	public LimitStoreItemValue[] mListLimitedTime;
	/// <summary>
	/// The m is open buy mcard.
	/// </summary>
	public bool mIsOpenBuyMcard = false;

	/// <summary>
	/// The hour.
	/// </summary>
	public int hour = -1;
	

	/**
	 * 构造方法，添加该模型需要监听的协议
	 **/
	public ShopModel():base()
	{
		// Every protocol must be registered with its result type before a callback is bound to it;
		// each shop pairs an odd-numbered view request with the even-numbered buy request after
		// it.
		mSocketManager = SocketManager.GetInstance ();

		mSocketManager.RegisterProtocol (18, 1, typeof(PresultLimitShopValue));
		mSocketManager.RegisterCallback (18, 1, GetLimitedTimeDiscountShopViewInfo);
		mSocketManager.RegisterProtocol (18, 2, typeof(ActionResult));
		mSocketManager.RegisterCallback (18, 2, GetBuyLimitedTimeGoodsInfo);
		
		mSocketManager.RegisterProtocol (18, 3, typeof(PresultItemStoreValue));
		mSocketManager.RegisterCallback (18, 3, GetShopGoodsViewInfo);
		mSocketManager.RegisterProtocol (18, 4, typeof(ActionResult));
		mSocketManager.RegisterCallback (18, 4, GetBuyGoodsInfo);
		
		mSocketManager.RegisterProtocol (18, 5, typeof(PresultResourceShopValue));
		mSocketManager.RegisterCallback (18, 5, GetResourceViewInfo);
		mSocketManager.RegisterProtocol (18, 6, typeof(ActionResult));
		mSocketManager.RegisterCallback (18, 6, GetBuyResourceInfo);
	}

	/**
	 * viewController调用方法
	 **/
	public void ModelCallMethod(string text,object obj = null,object obj2 = null)
	{
		// Null arguments are dropped from the left, so passing only obj2 with obj null calls
		// CallMethod with no arguments at all.
		if(obj == null)
		{
			CallMethod(text);
		}
		else if(obj2 == null)
		{
			CallMethod(text,obj);
		}
		else
		{
			CallMethod(text,obj,obj2);
		}
	}

	/////////////////////////限时折扣商店//////////////////



	/// <summary>
	/// Opens the limited time discount view.
	/// </summary>
	public void OpenLimitedTimeDiscountView()
	{
		mSocketManager.PushMessage (18, 1, null);
	}

    /// <summary>
    /// Gets the limited time discount shop view info.
    /// </summary>
    /// <param name="response">Response.</param>
    /// <param name="request">Request.</param>
    public void GetLimitedTimeDiscountShopViewInfo(ASObject response,ASObject request)
	{
		PresultLimitShopValue presultLimitShopValue = response ["data"] as PresultLimitShopValue;
		
		// A failed check leaves mListLimitedTime and hour at their previous values and notifies
		// nobody.
		if (ActionResult.Check (presultLimitShopValue.actionResult))
		{
			
			mListLimitedTime = presultLimitShopValue.listvo;
			// Records the local hour at which this list arrived.
			hour = DateTime.Now.Hour;
			NotifyAnObserver ("Open_limit_time_discount_shop_view", mListLimitedTime);
		}
		
		
	}


    /// <summary>
    /// Buies the limited time goods.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="num">Number.</param>
    public void BuyLimitedTimeGoods(int id,int num)
	{
		ASObject message = new ASObject ();
		message["item_id"] = id;
		message["num"] = num;
		mSocketManager.PushMessage (18, 2, message);
	}

    /// <summary>
    /// Gets the buy limited time goods info.
    /// </summary>
    /// <param name="response">Response.</param>
    /// <param name="request">Request.</param>
    public void GetBuyLimitedTimeGoodsInfo(ASObject response,ASObject request)
	{
		ActionResult actionResult = response["data"] as ActionResult;
        // The two false arguments let this method show its own failure message instead of the
        // default handling.
        if(ActionResult.Check(actionResult, false, false))
        {
			LabelAlert.Show(XmlModel.GetLanguage("shop_buysuccess"));
			NotifyAnObserver ("Buy_success", null);

        }
        else
        {
            // Codes 18_4 and 18_5 go to the observer so the view can react to a missing item;
            // every other code is shown as a localized alert.
            if(actionResult.msg.Equals("18_4") || actionResult.msg.Equals("18_5"))
            {
                NotifyAnObserver("Limited_shop_buy_non_existent_equip",actionResult.msg);
            }
            else
            {
                LabelAlert.Show(XmlModel.GetLanguage(actionResult.msg));
            }
        }
	}

	/////////////////////////限时折扣商店//////////////////

    //-----------------装备，宝石，符文商店--------------
    
	/// <summary>
	/// Opens the prop shop view.
	/// </summary>
	public void OpenPropShopView()
	{
		ASObject message = new ASObject ();
		// Type 1, 2 and 3 select the prop, jade and runes lists; all three share protocol 18,3 and
		// the same view event.
		message["type"] = 1;
		mSocketManager.PushMessage (18, 3, message);
	}

	/// <summary>
	/// Opens the jade shop view.
	/// </summary>
	public void OpenJadeShopView()
	{
		ASObject message = new ASObject ();
		message["type"] = 2;
		mSocketManager.PushMessage (18, 3, message);
	}
	
	/// <summary>
	/// Opens the runes shop view.
	/// </summary>
	public void OpenRunesShopView()
	{
		ASObject message = new ASObject ();
		message["type"] = 3;
		mSocketManager.PushMessage (18, 3, message);
	}

	/// <summary>
	/// Gets the shop goods view info.
	/// </summary>
	/// <param name="response">Response.</param>
	/// <param name="request">Request.</param>
	public void GetShopGoodsViewInfo(ASObject response,ASObject request)
	{
		PresultItemStoreValue presultItemStoreValue = response ["data"] as PresultItemStoreValue;
		
		if (ActionResult.Check (presultItemStoreValue.actionResult))
		{
			NotifyAnObserver ("Open_equipment_shop_view", presultItemStoreValue.listvo);

		}
	}

	/// <summary>
	/// Buies the shop goods.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="num">Number.</param>
	public void BuyShopGoods(int type,int id,int num)
	{
		ASObject message = new ASObject ();
		message["type"] = type;
		message["item_id"] = id;
		message["num"] = num;
		mSocketManager.PushMessage (18, 4, message);
	}

	/// <summary>
	/// Gets the buy goods info.
	/// </summary>
	/// <param name="response">Response.</param>
	/// <param name="request">Request.</param>
	public void GetBuyGoodsInfo(ASObject response,ASObject request)
	{
		ActionResult actionResult = response["data"] as ActionResult;
		if(ActionResult.Check(actionResult, false, false))
        {
			LabelAlert.Show(XmlModel.GetLanguage("shop_buysuccess"));
			NotifyAnObserver ("Buy_success", null);

        }
        else
        {
			// A three-part code such as "a_b_c" is looked up by its first two parts, and the third
			// part is filled into the text.
			string[] result = actionResult.msg.Split('_');
			if (result.Length == 3)
			{
				LabelAlert.Show(string.Format(XmlModel.GetLanguage(result[0] + "_" + result[1]),result[2]));
			}

            // A three-part code also reaches this branch, so it can show a second alert for the
            // whole code.
            if (actionResult.msg.Equals("18_4") || actionResult.msg.Equals("18_5")) {
                NotifyAnObserver("Equip_shop_buy_non_existent_equip", actionResult.msg);
            }
            else
            {
                LabelAlert.Show(XmlModel.GetLanguage(actionResult.msg));
            }
        }
	}
	

	//-----------------资源商店-----------------------
	
	/// <summary>
	/// Opens the resource view.
	/// </summary>
	public void OpenResourceView()
	{
		mSocketManager.PushMessage (18, 5, null);
	}

	/// <summary>
	/// Gets the resource view info.
	/// </summary>
	/// <param name="response">Response.</param>
	/// <param name="request">Request.</param>
	public void GetResourceViewInfo(ASObject response,ASObject request)
	{
		PresultResourceShopValue presultResourceShopValue = response ["data"] as PresultResourceShopValue;
		
		if (ActionResult.Check (presultResourceShopValue.actionResult))
		{
			NotifyAnObserver ("Open_resources_view", presultResourceShopValue.listvo);
		}
	}

	/// <summary>
	/// Buies the resource.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="num">Number.</param>
	public void BuyResource(int id,int num = 1)
	{
		ASObject message = new ASObject ();
		message["id"] = id;
		message["num"] = num;
		mSocketManager.PushMessage (18, 6, message);
	}

	/// <summary>
	/// Gets the buy resource info.
	/// </summary>
	/// <param name="response">Response.</param>
	/// <param name="request">Request.</param>
	public void GetBuyResourceInfo(ASObject response,ASObject request)
	{
		ActionResult actionResult = response["data"] as ActionResult;
		if(ActionResult.Check(actionResult, false, false))
        {
            // 点击购买返回购买成功时
            NotifyAnObserver ("Buy_success", 1);
            LabelAlert.Show(XmlModel.GetLanguage("shop_buysuccess"));
		}
        else
        {
            // 点击购买返回购买失败时
			NotifyAnObserver ("Buy_success", 1);
			string[] result = actionResult.msg.Split('_');
			// Assumes the code has at least two parts; a code with no underscore throws here. Code
			// 100_8 gets the shop's own no-gold text.
			if (result[0].Equals("100") && result[1].Equals("8"))
			{
				LabelAlert.Show(XmlModel.GetLanguage("shop_resources_no_gold"));
			}
			else
			{
            	LabelAlert.Show(XmlModel.GetLanguage(actionResult.msg));
			}
		}
	}

}
