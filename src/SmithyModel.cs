/*
 * Wraps the smithy's server traffic. The constructor binds protocol group 5, commands 6, 7, 8, 9,
 * 10 and 15, on the shared SocketManager to result types and callbacks. Request methods push
 * ASObject messages on those same commands. Each callback unpacks response["data"] and passes it
 * to observers under a string key. The open requests store a mode in mComposeOrStrengthen, and
 * GetSmithyViewInfo reads it when the reply arrives, so the reply goes to the view that was asked
 * for. The other public methods only relay UI selections to observers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SmithyModel : Model
{
    // 开放界面方式
    public enum ComposeOrStrengthen
    {
        Compose,
        Strengthen
    }

    public SocketManager mSocketManager;
    /// <summary>
    /// Holds 1 after a strengthen open request and 2 after a compose open request.
    /// GetSmithyViewInfo matches only those two values, so any other value makes the reply do
    /// nothing.
    /// </summary>
    public int mComposeOrStrengthen;//点击方式，强化或合成
    public List<SmithyComposeItemValue> mComposePopupList = new List<SmithyComposeItemValue>();//单个点开获取合成按钮后弹出的合成选择列表
    public SmithyComposeItemValue mChoiseSmithyComposeItem;
    public int mComposeEquipIdPlace; //  当打开合成界面的时候，是否要合成装备，0代表不合，1代表装备1位置，2代表合成装备2位置;
    public ItemValue mEnchantRock; //九转魔石
    public List<ItemValue> mListGodRock;
    public List<ItemValue> mListEnchantEquip;
    public ItemValue mChoiceEquip; //魔镜要重铸的装备
    public ItemValue mChoiceGodRock; //魔镜要重铸时消耗的神力之石
    public bool buyEnchantRock = false; //购买九转魔石
    public List<ItemValue> mEnchantEquip;
    /// <summary>
    /// Set by RequestWashItemChange before the request is sent: false for type 2, true for any
    /// other type.
    /// </summary>
    public bool isReplace = false;
    public int mTypeNum;
    #region 由门师娘发出获取界面魔镜的信息引起的

    public void RequestOpenSmithyStrengthenView()
    {
        // The enum cast yields 1, the value GetSmithyViewInfo maps to the strengthen view. It is
        // set before sending because the callback decides by this field, not by anything in the
        // reply.
        mComposeOrStrengthen = (int)ComposeOrStrengthen.Strengthen;
        ASObject msg = new ASObject();
        msg["type"] = 1;//强化
        mSocketManager.PushMessage(5, 6, msg);
    }

    public void RequestOpenSmithyComposeView()
    {
        // Both open requests share command 6, so this field is the only thing that tells
        // GetSmithyViewInfo to raise the compose event.
        mComposeOrStrengthen = 2;
        ASObject msg = new ASObject();
        msg["type"] = 2;//合成
        mSocketManager.PushMessage(5, 6, msg);
    }

    #endregion

    public SmithyModel()
    {
        // Each command is registered with the result type its callback casts response["data"] to.
        // Commands 6, 7, 8 and 15 use ResultStrengthenListValue, and commands 9 and 10 use
        // ResultWashValue.
        mSocketManager = SocketManager.GetInstance();

        //门师娘界面，强化类型为1
        mSocketManager.RegisterProtocol(5, 6, typeof(ResultStrengthenListValue));
        mSocketManager.RegisterCallback(5, 6, new SocketCallback(GetSmithyViewInfo), true);
        //门师娘界面，展现强化
        mSocketManager.RegisterProtocol(5, 7, typeof(ResultStrengthenListValue));
        mSocketManager.RegisterCallback(5, 7, new SocketCallback(GetStrengthenEquipInfo), true);
        //合成
        mSocketManager.RegisterProtocol(5, 8, typeof(ResultStrengthenListValue));
        mSocketManager.RegisterCallback(5, 8, new SocketCallback(CompoundCallback), true);
        //魔镜附加属性
        mSocketManager.RegisterProtocol(5, 9, typeof(ResultWashValue));
        mSocketManager.RegisterCallback(5, 9, new SocketCallback(WashItemCallback), true);

        //魔镜附加属性替换
        mSocketManager.RegisterProtocol(5, 10, typeof(ResultWashValue));
        mSocketManager.RegisterCallback(5, 10, new SocketCallback(WashItemChangeCallback), true);
        //万能次数协议
        mSocketManager.RegisterProtocol(5, 15, typeof(ResultStrengthenListValue));
        mSocketManager.RegisterCallback(5, 15, new SocketCallback(GetStrengthenTenTimesEquipInfo), true);
    }




    #region 强化业务层
    /// <summary>
    /// 获取门师娘界面信息,强化类型为1
    /// </summary>
    public void GetSmithyViewInfo(ASObject response, ASObject request)
    {
        ResultStrengthenListValue result = response["data"] as ResultStrengthenListValue;
        // On a failed check the reply is dropped and no observer hears of it.
        if (!ActionResult.Check(result.actionResult, false, true))
        {
            return;
        }
        // Routes by the mode left by the last open request. For example, after
        // RequestOpenSmithyComposeView it holds 2, and observers receive "openSmithyComposeView"
        // with the list.
        switch (mComposeOrStrengthen)
        {
            case 1:
                NotifyAnObserver("openSmithyStrengthenView", result.listVO);
                break;
            case 2:
                NotifyAnObserver("openSmithyComposeView", result.listVO);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Relays an item to observers under "showEquipInfo" without contacting the server.
    /// </summary>
    public void GetShowEquip(ItemValue item)
    {
        NotifyAnObserver("showEquipInfo", item);
    }




    public void RequestStrengthenEquip(int tid)
    {
        ASObject msg = new ASObject();
        msg["tid"] = tid;// 装备id
        mSocketManager.PushMessage(5, 7, msg);
    }

    /// <summary>
    /// 展现强化，强化类型为1
    /// </summary>
    public void GetStrengthenEquipInfo(ASObject response, ASObject request)
    {
        ResultStrengthenListValue result = response["data"] as ResultStrengthenListValue;
        // Both outcomes use the same key. Observers receive the whole result on success and only
        // the message string on failure, and must tell them apart by type.
        if (ActionResult.Check(result.actionResult, false, false))
        {
            NotifyAnObserver("strengSueecss", result);
        }
        else
        {
            NotifyAnObserver("strengSueecss", result.actionResult.msg);
        }
    }

    /// <summary>
    /// Sends the same tid message as RequestStrengthenEquip but on command 15, which
    /// GetStrengthenTenTimesEquipInfo answers.
    /// </summary>
    public void RequestStrengthenTenTimesEquip(int tid)
    {
        ASObject msg = new ASObject();
        msg["tid"] = tid;// 装备id
        mSocketManager.PushMessage(5, 15, msg);
    }
    /// <summary>
    /// 获取万能次数强化成功的结果
    /// </summary>
    public void GetStrengthenTenTimesEquipInfo(ASObject response, ASObject request)
    {
        ResultStrengthenListValue result = response["data"] as ResultStrengthenListValue;
        // Mirrors GetStrengthenEquipInfo, so one "strengSueecss" handler serves both kinds of
        // strengthen reply.
        if (ActionResult.Check(result.actionResult, false, false))
        {
            NotifyAnObserver("strengSueecss", result);
        }
        else
        {
            NotifyAnObserver("strengSueecss", result.actionResult.msg);
        }
    }

    public void UpdateStrengViewGoldLblNum()
    {
        NotifyAnObserver("updatestrengtimegold", null);
    }
    #endregion
    #region 合成
    public void RequestCompound(string str)
    {
        ASObject msg = new ASObject();
        msg["array_str"] = str;//合成配方,Eg:31101001,1;31101002,1;31101003,1
        mSocketManager.PushMessage(5, 8, msg);
    }
    /// <summary>
    /// 合成
    /// </summary>
    private void CompoundCallback(ASObject response, ASObject request)
    {
        ResultStrengthenListValue result = response["data"] as ResultStrengthenListValue;
        if (!ActionResult.Check(result.actionResult, false, true))
        {
            return;
        }
        // Observers get the result list only when the check passed.
        NotifyAnObserver("Compose_success", result.listVO);
    }

    #endregion

    #region 强化替换装备界面

    /// <summary>
    ///  获取装备
    /// </summary>
    /// <param name="data"></param>
    public void UpdataEnchantEquip(object data)
    {
        NotifyAnObserver("Choice_equip", data);
    }
    /// <summary>
    ///  获取神力石
    /// </summary>
    public void SetGodRock(object data)
    {
        NotifyAnObserver("Choice_god_rock", data);
    }
    /// <summary>
    /// 请求查看装备附加属性
    /// </summary>
    public void RequestWashItem(int EquipId, int EnchantRockId, int GodRockId, int isBuyEnchantRock, string isLock)
    {
        // tid1：附灵石ID 
        //tid2：神力之石ID
        ASObject msg = new ASObject();
        msg["tid"] = EquipId;//装备ID
        msg["tid1"] = EnchantRockId;//附灵石ID
        msg["tid2"] = GodRockId;//神力之石ID
        msg["is_tick"] = isBuyEnchantRock;//是否包含一键购买：0-否；1-是
        msg["is_lock"] = isLock;//是否锁住属性
        mSocketManager.PushMessage(5, 9, msg);
    }

    private void WashItemCallback(ASObject response, ASObject request)
    {
        ResultWashValue result = response["data"] as ResultWashValue;
        if (ActionResult.Check(result.actionResult, false, false))
        {
            // Only the first entry of listVO is shown, so a successful reply must hold at least
            // one item.
            NotifyAnObserver("show_enchantreplace", result.listVO[0]);
        }
        else if (result.actionResult.msg.Equals("5_23"))
        {
            // Reached when the server message code is "5_23": the gem shop is opened instead of an
            // alert.
            NotifyAnObserver("open_gem_shop", null);
        }
        else
        {
            // Any other failure shows the message after looking it up as a language key.
            LabelAlert.Show(XmlModel.GetLanguage(result.actionResult.msg));
        }
    }
    /// <summary>
    /// 请求替换装备附加属性
    /// </summary>
    /// <param name="EquipId">装备id</param>
    /// <param name="type">操作类型1：替换在用属性 2：丢弃本次重铸属性</param>
    public void RequestWashItemChange(int EquipId, int type)
    {
        ASObject msg = new ASObject();
        // Stores the choice on isReplace before sending; only type 2 clears it.
        if (type == 2)
        {
            isReplace = false;
        }
        else
        {
            isReplace = true;

        }
        msg["tid"] = EquipId;
        msg["type"] = type;
        mSocketManager.PushMessage(5, 10, msg);
    }

    private void WashItemChangeCallback(ASObject response, ASObject request)
    {
        ResultWashValue result = response["data"] as ResultWashValue;

        // Observers get the whole listVO here, unlike WashItemCallback, which passes only the
        // first entry.
        if (ActionResult.Check(result.actionResult, false, true))
        {
            NotifyAnObserver("show_enchantreplacesuccess", result.listVO);
        }
    }
    /// <summary>
    /// 更新强化界面，九转销毁
    /// </summary>
    public void UpdataStringthen()
    {
        NotifyAnObserver("Updata_stringthen", null);
    }
    #endregion
}
