/*
 * Sends hero-related requests to the server through the socket manager and handles the replies. It
 * covers formation slots, counsellor slots, talents, hero levels, training positions, equipment,
 * culture medicaments, firing heroes and runes. The constructor pairs each protocol and sub-id
 * with a response type and a callback. Request methods build an ASObject and push it, and many
 * also store their parameters in fields (args, arg, changeFormId, deleteColdPos, equip,
 * curDownNum, mRunesId, mCurUseCulture) that the matching callback reads back later. A second
 * request of the same kind sent before the first reply overwrites what that callback will see.
 * Callbacks update shared state on GlobalModel, such as mPos, mFormImg, Heros, MedicamentValue and
 * the hero collection, and then notify observers by string event names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneralsModel : Model
{
    private SocketManager mSocketManager;
    private GlobalModel mGlobalModel;

    /// <summary>
    /// Capacity checked by UnloadRunes: the request is refused when mBag_num + 1 exceeds this, e.g.
    /// mBag_num 200 gives 201 &gt; 200 and is blocked, while 199 gives 200 and is allowed.
    /// </summary>
    public int mBag_num_max = 200;

    // 武将
    private int curDownNum;

    // 出售道具ID
    private string mSellItem;

    // all item information
    public List<ItemValue> mAllItem;
    public List<ItemValue> mCurHeroItem;

    /// <summary>
    /// Holds the last CULTIVATE_HERO request object (hero_id, training_pos_id, type) built by
    /// ChooseHeroUp, so readers of this model can see which hero and position were last sent.
    /// </summary>
    public ASObject traingHero;
    /// <summary>
    /// Training position from the last RequestDeleteTime; onDleteCDCallBack reports this value, not
    /// anything from the reply.
    /// </summary>
    public int deleteColdPos;

    /// <summary>
    /// pos and itemId of the last TurnOnMedicament call, set before the reply arrives; a successful
    /// reset sets both back to 0.
    /// </summary>
    public GeneralsCultureData mCurUseCulture;

    public int TraningHeroUpLevel;

    /// <summary>
    /// Two slots: index 0 holds the tid of the last RequestTakeOn and index 1 the tid of the last
    /// RequestTakeDown; the whole array is the payload of requestUpdateItemData.
    /// </summary>
    private int[] equip;

    public int mBag_num;

    // Runes
    public List<StoneFuInfoVOListValue> mListAllRunes;
    public List<StoneFuInfoVOListValue> mListAllEquipRunes;
    public List<StoneFuInfoVOListValue> mListHeroEquipRunes;

    /// <summary>
    /// Id of the most recent rune unload, strengthen, equip or sale request; an unload refused for
    /// a full bag leaves it unchanged.
    /// </summary>
    public int mRunesId;

    /// <summary>
    /// Flag passed into StrengthenRunes and kept here for readers after the strengthen reply
    /// arrives.
    /// </summary>
    public bool mIsEquipPopup;

    // 重修天賦心法培養丹領取次數
    public int chongXiuTalentTimes;

    /// <summary>
    /// Three running totals filled and returned by GetCurHeroCultureData; the same array instance
    /// is returned every call, so a later call overwrites what an earlier caller holds.
    /// </summary>
    public int[] cultureNums;
    public int maxNum;
    public int expNum;

    // 可等待的训练位id
    public List<int> mHasTraningPos;

    /// <summary>
    /// Last resultIntArray from a successful OPEN_TRANING_SKILLABLE reply.
    /// </summary>
    public int[] SkillViewData;

    // 等待切换为军师的武将
    private List<int> mGoOnJunshi;
    /// <summary>
    /// Last DoChangePosition request; onChangePositionCallBack reads hero_id, pos and isAdd from it
    /// instead of from the reply.
    /// </summary>
    private ASObject args;
    /// <summary>
    /// Last RequestCounsellor request; onRequstHeroCallBack reads hero_id and pos from it.
    /// </summary>
    private ASObject arg;
    /// <summary>
    /// Form id from the last DoChangeForm, used by onChangeFormCallBack to decide which form
    /// becomes active.
    /// </summary>
    private int changeFormId;

    public GeneralsModel()
    {
        mSocketManager = SocketManager.GetInstance();
        // Each RegisterProtocol names the type the reply data is read as, and the following
        // RegisterCallback routes that protocol and sub-id pair to a handler here.
        mSocketManager.RegisterProtocol((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.CHANGE_POSITION, typeof(ActionResult));
        mSocketManager.RegisterCallback((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.CHANGE_POSITION, onChangePositionCallBack);
        mSocketManager.RegisterProtocol((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.CHANGE_FORM, typeof(ActionResult));
        mSocketManager.RegisterCallback((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.CHANGE_FORM, onChangeFormCallBack);
        mSocketManager.RegisterProtocol((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.UPDATE_FORM, typeof(ActionResult));
        mSocketManager.RegisterCallback((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.UPDATE_FORM, onUpdateFormCallBack);

        // talent
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.UPDATE_TALENT, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.UPDATE_TALENT, onUpdateTalentCallBack);
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_UP, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_UP, onHeroUpCallBack);
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_UP_BY_ITEM, typeof(GeneralsTalentValue));
        // HERO_UP and HERO_UP_BY_ITEM share onHeroUpCallBack, so both HeroUp and ItemLearn end in
        // the same SkillTuFei event.
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_UP_BY_ITEM, onHeroUpCallBack);

        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.TRANING_POS_UP_STAR, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.TRANING_POS_UP_STAR, onLearnSkillCallBack);
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.CULTIVATE_HERO, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.CULTIVATE_HERO, onResquestTranningCallBack);
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.OPEN_TRANING_SKILLABLE, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.OPEN_TRANING_SKILLABLE, onOpenSkillViewCallBack);
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.DELETE_COLD_TIME, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.DELETE_COLD_TIME, onDleteCDCallBack);

        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.TO_SUBSIDIARY, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.TO_SUBSIDIARY, onRequstHeroCallBack);

        // item
        mSocketManager.RegisterProtocol((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.PUT_ON_EQIP, typeof(OpenItemListValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.PUT_ON_EQIP, ChangeUpItemCallBack);

        mSocketManager.RegisterProtocol((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.PUT_OFF_EQIP, typeof(OpenItemListValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.PUT_OFF_EQIP, ChangeDownItemCallBack);

        mSocketManager.RegisterProtocol((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.ONE_KEY_EQIP, typeof(AutoPutItemValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.ONE_KEY_EQIP, AutoPutOnCallBack);

        // Medicament (culture)
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.EQUIP_MEDICAMENT, typeof(ResultHeroMedicamentListValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.EQUIP_MEDICAMENT, TurnOnMedicamentCallBack);

        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.RESET_MEDICAMENT, typeof(ResultHeroMedicamentListValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.RESET_MEDICAMENT, ResetHeroMedicamentCallBack);

        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.MEDICAMENT_COMPOUND, typeof(ResultOpenItemListValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.MEDICAMENT_COMPOUND, CompoundHeroMedicamentCallBack);

        // 重修 领取点卡
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_REBUILD_RECEIVE, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_REBUILD_RECEIVE, TrainingByActivateCallBack);

        // 遣散武将
        mSocketManager.RegisterProtocol((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.FIRE_HERO, typeof(GeneralsTalentValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.FIRE_HERO, FireHeroCallBack);

        // runes
        // 卸载
        mSocketManager.RegisterProtocol((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_UNLOAD_RUNES, typeof(ActionResult));
        mSocketManager.RegisterCallback((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_UNLOAD_RUNES, GetUnloadRunesInfo);

        // 强化
        mSocketManager.RegisterProtocol((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_STRENGTHEN_RUNES, typeof(StoneFuIntensifyInfoValue));
        mSocketManager.RegisterCallback((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_STRENGTHEN_RUNES, GetStrengthenRunesInfo);

        // 装备
        mSocketManager.RegisterProtocol((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_EQUIP_RUNES, typeof(ActionResult));
        mSocketManager.RegisterCallback((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_EQUIP_RUNES, GetEquipRunesInfo);

        // 出售
        mSocketManager.RegisterProtocol((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_SALE_RUNES, typeof(ActionResult));
        mSocketManager.RegisterCallback((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_SALE_RUNES, GetSaleRunesInfo);

        // Subscribes to heroUpdate on the global model; OnDestroy removes this same subscription.
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        mGlobalModel.AddObserver("heroUpdate", updateHeroData);

        mAllItem = new List<ItemValue>();
        cultureNums = new int[3];
        mCurHeroItem = new List<ItemValue>();
        traingHero = new ASObject();
        mCurUseCulture = new GeneralsCultureData();
        mHasTraningPos = new List<int>();
        mGoOnJunshi = new List<int>();
        equip = new int[2];
        // Runs after the collections above exist and passes the global hero list back into
        // setHeroListData.
        mGlobalModel.setHeroListData(mGlobalModel.Heros);
    }

    private void updateHeroData(object data)
    {
        // Forwards the global heroUpdate notification as a CallMethod named updateHeroData with no
        // payload; the incoming data is not used.
        CallMethod("updateHeroData", null);
    }

    /// <summary>
    /// Adds up the culture bonuses of one hero's equipped medicaments. It finds the MedicamentValue
    /// entries whose hero_id matches the hero, looks up each slot with itemId &gt; 0 as an
    /// XmlEquip, and splits contains_content on '_'. The second field picks the bucket and the
    /// third is the amount, so "x_2_15" adds 15 to cultureNums[1]. Other second-field values are
    /// ignored, and a null MedicamentValue returns all zeros.
    /// </summary>
    public int[] GetCurHeroCultureData(GeneralsItemValue curValue)
    {
        // The array is a shared field, so it must be zeroed first or the totals would keep growing
        // from the previous call.
        cultureNums[0] = 0;
        cultureNums[1] = 0;
        cultureNums[2] = 0;
        if (mGlobalModel.MedicamentValue != null)
        {
            for (int i = 0; i < mGlobalModel.MedicamentValue.Length; i++)
            {
                if (mGlobalModel.MedicamentValue[i].hero_id == curValue.hero.hero_id)
                {
                    GeneralsCultureData[] temArray = mGlobalModel.MedicamentValue[i].array;
                    for (int j = 0; j < temArray.Length; j++)
                    {
                        if (temArray[j].itemId > 0)
                        {
                            XmlEquip _cultureData = XmlModel.Get<XmlEquip>(temArray[j].itemId);
                            string[] contentType = _cultureData.contains_content.Split('_');
                            // Only "1", "2" and "3" map to buckets 0, 1 and 2.
                            switch (contentType[1])
                            {
                                case "1":
                                    cultureNums[0] += int.Parse(contentType[2]);
                                    break;
                                case "2":
                                    cultureNums[1] += int.Parse(contentType[2]);
                                    break;
                                case "3":
                                    cultureNums[2] += int.Parse(contentType[2]);
                                    break;
                            }
                        }
                    }
                }
            }
        }
        return cultureNums;
    }


    // //////////////////////////////////////////    Generals form  system    ////////////////////////////////////
    public void DoChangePosition(int id, int pos, int add, int formId)
    {
        // A new object is stored in the args field so the reply handler can apply the same move
        // locally after the server accepts it.
        args = new ASObject();
        args["hero_id"] = id;
        args["pos"] = pos;
        // Passing add = -1 leaves isAdd out of the request entirely; any other value is sent as
        // is.
        if (add != -1)
        {
            args["isAdd"] = add;
        }
        args["form_id"] = formId;
        mSocketManager.PushMessage((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.CHANGE_POSITION, args);
    }

    // update talent point
    public void ReHeroUp(int heroId, int lockTalentId1, int lockTalentId2)
    {
        ASObject request = new ASObject();
        request["hero_id"] = heroId;
        // Talent locks are sent only when lockTalentId1 is non-zero. lockTalentId2 is used only
        // together with lockTalentId1, so a lone lockTalentId2 is dropped.
        if (lockTalentId1 != 0)
        {
            if (lockTalentId2 == 0)
            {
                request["lock_talentId1"] = lockTalentId1;
            }
            else
            {
                request["lock_talentId1"] = lockTalentId1;
                request["lock_talentId2"] = lockTalentId2;
            }
        }
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.UPDATE_TALENT, request);
    }

    // upgrade hero level
    public void HeroUp(int id)
    {
        ASObject request = new ASObject();
        request["hero_id"] = id;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_UP, request);
    }

    //use item to learn skill
    public void ItemLearn(int hero_id, int currentId)
    {
        ASObject request = new ASObject();
        request["hero_id"] = hero_id;
        request["item_id"] = currentId;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_UP_BY_ITEM, request);
    }

    public void TraningStarUp(int num)
    {
        ASObject request = new ASObject();
        request["training_pos_id"] = num;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.TRANING_POS_UP_STAR, request);
    }

    public void ChooseHeroUp(int id, int pos, int type)
    {
        ASObject request = new ASObject();
        request["hero_id"] = id;
        request["training_pos_id"] = pos;
        request["type"] = type;
        // Kept in traingHero so the request details stay available after the push.
        traingHero = request;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.CULTIVATE_HERO, request);
    }

    public void RequestDeleteTime(int id)
    {
        ASObject request = new ASObject();
        request["training_pos_id"] = id;
        // Stored so the DeleteColdTime event can name the position once the reply arrives.
        deleteColdPos = id;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.DELETE_COLD_TIME, request);
    }

    public void RequestCounsellor(int heroId, int pos)
    {
        // Both hero id and slot are kept in arg for the callback; mGoOnJunshi is reset to exactly
        // [heroId, pos].
        arg = new ASObject();
        arg["hero_id"] = heroId;
        arg["pos"] = pos;
        mGoOnJunshi.Clear();
        mGoOnJunshi.Add(heroId);
        mGoOnJunshi.Add(pos);
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.TO_SUBSIDIARY, arg);
    }

    public void RequestTakeOn(int tid, int hero_id, int place)
    {
        ASObject request = new ASObject();
        request["tid"] = tid;
        request["hero_id"] = hero_id;
        request["place"] = place;
        // Only the tid is remembered; hero_id and place are sent but not kept.
        equip[0] = tid;
        mSocketManager.PushMessage((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.PUT_ON_EQIP, request);
    }

    public void RequestTakeDown(int id)
    {
        ASObject request = new ASObject();
        request["tid"] = id;
        // The same tid goes into equip[1] and curDownNum, which feed two different events.
        equip[1] = id;
        curDownNum = id;
        mSocketManager.PushMessage((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.PUT_OFF_EQIP, request);
    }

    /// <summary>
    /// On success, rebuilds the three counsellor slots locally from hero flags, applies the move
    /// held in arg, and writes the result back into each hero's is_counsellor flag. On failure it
    /// shows the server message instead.
    /// </summary>
    private void onRequstHeroCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            // curHeroOns[i] holds the hero id in counsellor slot i + 1, or 0 when the slot is
            // empty.
            int[] curHeroOns = new int[3];
            for (int i = 0; i < mGlobalModel.Heros.Count; i++)
            {
                if (mGlobalModel.Heros[i].is_counsellor > 0)
                {
                    // is_counsellor values 1 to 3 map to indices 0 to 2.
                    curHeroOns[mGlobalModel.Heros[i].is_counsellor - 1] = mGlobalModel.Heros[i].hero_id;
                }
            }
            // A positive pos assigns the hero to that 1-based slot; zero or below removes the hero
            // from every slot.
            if ((int)arg["pos"] > 0)
            {
                int oldPos = -1;
                int oldHeroId = 0;
                // If the target slot is taken, the occupant is swapped into the moving hero's old
                // slot. With slots [7, 9, 0] and hero 9 moving to pos 1, oldPos is 1, the hero
                // lands at index 0, and 7 moves to index 1, giving [9, 7, 0]. A hero not yet in
                // any slot leaves oldPos at -1, so the occupant simply drops out.
                if (curHeroOns[(int)arg["pos"] - 1] > 0)
                {
                    oldHeroId = curHeroOns[(int)arg["pos"] - 1];
                    for (int j = 0; j < curHeroOns.Length; j++)
                    {
                        if (curHeroOns[j] == (int)arg["hero_id"])
                        {
                            oldPos = j;
                        }
                    }
                }
                else
                {
                    // Empty target: the hero is cleared from any slot it held before being placed,
                    // so it never sits in two slots.
                    for (int z = 0; z < curHeroOns.Length; z++)
                    {
                        if (curHeroOns[z] == (int)arg["hero_id"])
                        {
                            curHeroOns[z] = 0;
                        }
                    }
                }
                curHeroOns[(int)arg["pos"] - 1] = (int)arg["hero_id"];
                if (oldPos >= 0)
                {
                    curHeroOns[oldPos] = oldHeroId;
                }
            }
            else
            {
                for (int x = 0; x < curHeroOns.Length; x++)
                {
                    if (curHeroOns[x] == (int)arg["hero_id"])
                    {
                        curHeroOns[x] = 0;
                    }
                }
            }
            // Called before the flags are rewritten, so it refreshes the collection items of
            // heroes that were counsellors under the old flags.
            UpdateHeroOn(null);
            for (int k = 0; k < mGlobalModel.Heros.Count; k++)
            {
                // Every hero is reset to 0 and then given slot index + 1 only if its id is in
                // curHeroOns.
                mGlobalModel.Heros[k].is_counsellor = 0;
                for (int l = 0; l < curHeroOns.Length; l++)
                {
                    if (mGlobalModel.Heros[k].hero_id == curHeroOns[l])
                    {
                        mGlobalModel.Heros[k].is_counsellor = l + 1;
                        break;
                    }
                }
            }
            mGlobalModel.SetJunShiArray(mGlobalModel.Heros);
            NotifyAnObserver("JunshiOn", null);
            LabelAlert.Show(XmlModel.GetLanguage("12_30"));
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    private void onUpdateTalentCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            // The payload is the reply's resultIntArray, passed on without checking it.
            NotifyAnObserver("updatetalent", GeneralsTalentValues.resultIntArray);
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    public int AllExp(int level, int star)
    {
        // Looks up the experience row keyed by level and asks it for the value at the given star;
        // a missing row gives 0.
        XmlHeroExp _cultureData = XmlModel.Get<XmlHeroExp>(level);
        if (_cultureData != null)
        {
            return _cultureData.GetExp(star);
        }
        return 0;
   }

    private void onHeroUpCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            // The learned label appears only when resultIntArray is non-null, but SkillTuFei fires
            // on every success, possibly with a null payload.
            if (GeneralsTalentValues.resultIntArray != null)
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_xuexi"));
            }            
            NotifyAnObserver("SkillTuFei", GeneralsTalentValues.resultIntArray);
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    private void onLearnSkillCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            // Reply to TraningStarUp; the event carries no data.
            NotifyAnObserver("ShengXingSuc", null);
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    private void onResquestTranningCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            // The whole reply object is passed to observers, not only its array.
            NotifyAnObserver("TranningSucusee", GeneralsTalentValues);
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    private void onOpenSkillViewCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        // There is no failure branch: on failure nothing is shown and SkillViewData keeps its
        // previous value.
        if (GeneralsTalentValues.result == 1)
        {
            SkillViewData = GeneralsTalentValues.resultIntArray;
            NotifyAnObserver("OpenSkillView", GeneralsTalentValues.resultIntArray);
        }
    }

    public void OpenSkillView()
    {
        // The request has no payload; the reply fills SkillViewData.
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.OPEN_TRANING_SKILLABLE, null);
    }

    private void onDleteCDCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            // Reports the position stored by the most recent RequestDeleteTime.
            NotifyAnObserver("DeleteColdTime", deleteColdPos);
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    public void DoChangeForm(int formId)
    {
        ASObject request = new ASObject();
        request["form_id"] = formId;
        // Stored so the callback can mark this form active without relying on the reply.
        changeFormId = formId;
        mSocketManager.PushMessage((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.CHANGE_FORM, request);
    }
    private void onChangeFormCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // Exactly the form matching changeFormId gets is_on = 1 and all others get 0; if none
            // matches, every form ends up off.
            mGlobalModel.isChangePos = true;
            for (int i = 0; i < mGlobalModel.mFormImg.Length; i++)
            {
                if (mGlobalModel.mFormImg[i].form_id == changeFormId)
                {
                    mGlobalModel.mFormImg[i].is_on = 1;
                }
                else
                {
                    mGlobalModel.mFormImg[i].is_on = 0;
                }
            }
            mGlobalModel.SetFormData(mGlobalModel.mFormImg);
            NotifyAnObserver("ChangeFormCallBack", null);
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_zhensuc"));
        }
    }

    public void UpdateForm(int formId)
    {
        ASObject request = new ASObject();
        request["form_id"] = formId;
        mSocketManager.PushMessage((int)ProtocolMap.GENERALS_OPERATE, (int)GOperateSub.UPDATE_FORM, request);
    }
    private void onUpdateFormCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // Only notifies; no local form data is changed here.
            NotifyAnObserver("Update_formation", null);
        }
    }

    /// <summary>
    /// On success, applies the move stored in args to mGlobalModel.mPos, which holds nine formation
    /// slots addressed by 1-based pos. It then refreshes hero isOn flags and copies the slots into
    /// the current form.
    /// </summary>
    private void onChangePositionCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // isAdd == 1 places a hero; any other value clears the slot.
            if ((int)args["isAdd"] == 1)
            {
                int oldPos = -1;
                int oldHeroId = 0;
                // Same swap rule as the counsellor slots. With mPos starting [4, 6, 0, ...] and
                // hero 6 sent to pos 1, the target holds 4, oldPos is 1, and the result starts [6,
                // 4, 0, ...]. If the target slot is empty, the hero is instead removed from any
                // slot it held.
                if (mGlobalModel.mPos[(int)args["pos"] - 1] > 0)
                {
                    oldHeroId = mGlobalModel.mPos[(int)args["pos"] - 1];
                    for (int i = 0; i < mGlobalModel.mPos.Count; i++)
                    {
                        if (mGlobalModel.mPos[i] == (int)args["hero_id"])
                        {
                            oldPos = i;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < mGlobalModel.mPos.Count; i++)
                    {
                        if (mGlobalModel.mPos[i] == (int)args["hero_id"])
                        {
                            mGlobalModel.mPos[i] = 0;
                        }
                    }
                }
                mGlobalModel.mPos[(int)args["pos"] - 1] = (int)args["hero_id"];
                if (oldPos >= 0)
                {
                    mGlobalModel.mPos[oldPos] = oldHeroId;
                }
                UpdateHeroOn(mGlobalModel.mPos);
                // Only the form whose form_id equals currentFormId receives the new slot values.
                for (int i = 0; i < mGlobalModel.mFormImg.Length; i++)
                {
                    if (mGlobalModel.mFormImg[i].form_id == mGlobalModel.currentFormId)
                    {
                        SetFormData(mGlobalModel.mPos, mGlobalModel.mFormImg[i]);
                        break;
                    }
                }
            }
            else
            {
                // Removal only clears the given slot. isOn flags are then recomputed from mPos.
                mGlobalModel.mPos[(int)args["pos"] - 1] = 0;
                UpdateHeroOn(mGlobalModel.mPos);
                for (int i = 0; i < mGlobalModel.mFormImg.Length; i++)
                {
                    if (mGlobalModel.mFormImg[i].form_id == mGlobalModel.currentFormId)
                    {
                        SetFormData(mGlobalModel.mPos, mGlobalModel.mFormImg[i]);
                        break;
                    }
                }
            }
            // Runs after either branch, so the global form data is re-set with the updated
            // mFormImg.
            mGlobalModel.SetFormData(mGlobalModel.mFormImg);
            LabelAlert.Show(XmlModel.GetLanguage("12_30"));
            NotifyAnObserver("UpdateFrame", null);
        }
    }

    /// <summary>
    /// Refreshes hero items in the collection. Current counsellors are always updated. When formPos
    /// is given, isOn is recomputed as whether the hero's id appears in formPos; UpdateItem is
    /// called once per match, and once more when a hero switches from on to off. Heroes that stay
    /// off are not updated, and a null formPos does only the counsellor refresh.
    /// </summary>
    private void UpdateHeroOn(List<int> formPos)
    {
        for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
        {
            GeneralsItemValue hero = mGlobalModel.mHeroCollection[i] as GeneralsItemValue;
            if (hero.hero.is_counsellor > 0)
            {
                mGlobalModel.mHeroCollection.UpdateItem(hero);
            }
            if (formPos != null)
            {
                bool wasOn = hero.isOn;
                hero.isOn = false;
                for (int j = 0; j < formPos.Count; j++)
                {
                    if (hero.hero.hero_id == formPos[j])
                    {
                        hero.isOn = true;
                        mGlobalModel.mHeroCollection.UpdateItem(hero);
                    }
                }
                if (wasOn && !hero.isOn)
                {
                    mGlobalModel.mHeroCollection.UpdateItem(hero);
                }
            }
        }
    }

    /// <summary>
    /// Copies list indices 0 to 8 into pos1 to pos9, so allPos needs at least nine entries.
    /// </summary>
    private void SetFormData(List<int> allPos, FormValue mCurForm)
    {
        mCurForm.pos1 = allPos[0];
        mCurForm.pos2 = allPos[1];
        mCurForm.pos3 = allPos[2];
        mCurForm.pos4 = allPos[3];
        mCurForm.pos5 = allPos[4];
        mCurForm.pos6 = allPos[5];
        mCurForm.pos7 = allPos[6];
        mCurForm.pos8 = allPos[7];
        mCurForm.pos9 = allPos[8];
    }

    // /////////////////////////////////////      item data    ///////////////////////////////////////////
    // 上装备
    private void ChangeUpItemCallBack(ASObject response, ASObject request)
    {
        OpenItemListValue responseItems = response["data"] as OpenItemListValue;
        if (ActionResult.Check(responseItems.actionResult))
        {
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_on"));
            // The payload is the shared equip array, which also still holds the last take-down tid
            // in index 1.
            NotifyAnObserver("requestUpdateItemData", equip);
        }
    }

    // 下装备
    private void ChangeDownItemCallBack(ASObject response, ASObject request)
    {
        OpenItemListValue responseItems = response["data"] as OpenItemListValue;
        if (ActionResult.Check(responseItems.actionResult))
        {
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_down"));
            NotifyAnObserver("TakeDownItem", curDownNum);
        }
    }

    // 一键装备
    public void ResquestAutoPut(int heroId)
    {
        ASObject request = new ASObject();
        request["hero_id"] = heroId;
        mSocketManager.PushMessage((int)ProtocolMap.ITEM_OPEN_OPERATE, (int)ItemOpenOper.ONE_KEY_EQIP, request);
    }

    private void AutoPutOnCallBack(ASObject response, ASObject request)
    {
        AutoPutItemValue responseItems = response["data"] as AutoPutItemValue;
        if (ActionResult.Check(responseItems.actionResult))
        {
            // Observers receive the whole auto-equip reply.
            NotifyAnObserver("AutoPutOn", responseItems);
        }
    }

    // /////////////////////////////////////      culture data    ///////////////////////////////////////////
    // 装备
    private void TurnOnMedicamentCallBack(ASObject response, ASObject request)
    {
        ResultHeroMedicamentListValue responseTrun = response["data"] as ResultHeroMedicamentListValue;

        if (ActionResult.Check(responseTrun.actionResult))
        {
            // The server's list replaces the global medicament data wholesale, so later
            // GetCurHeroCultureData calls see the new totals.
            mGlobalModel.MedicamentValue = responseTrun.listValue;
            NotifyAnObserver("TurnOnMedicamentCallBack", responseTrun.listValue);
        }
    }

    public void TurnOnMedicament(int heroId, int itemId, int pos)
    {
        ASObject request = new ASObject();
        request["hero_id"] = heroId;
        request["item_id"] = itemId;
        request["pos"] = pos;
        // Recorded before sending and not cleared if the server refuses.
        mCurUseCulture.pos = pos;
        mCurUseCulture.itemId = itemId;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.EQUIP_MEDICAMENT, request);
    }

    // 取消
    private void ResetHeroMedicamentCallBack(ASObject response, ASObject request)
    {
        ResultHeroMedicamentListValue responseReset = response["data"] as ResultHeroMedicamentListValue;

        if (ActionResult.Check(responseReset.actionResult))
        {
            // Clears the locally recorded medicament slot before storing the server's updated
            // list.
            mCurUseCulture.itemId = 0;
            mCurUseCulture.pos = 0;
            mGlobalModel.MedicamentValue = responseReset.listValue;
            NotifyAnObserver("ResetMedicamentCallBack", responseReset.listValue);
        }
    }

    public void ResetMedicament(int heroId, int pos)
    {
        ASObject request = new ASObject();
        request["hero_id"] = heroId;
        request["pos"] = pos;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.RESET_MEDICAMENT, request);
    }

    // 合成
    private void CompoundHeroMedicamentCallBack(ASObject response, ASObject request)
    {
        ResultOpenItemListValue responseCompound = response["data"] as ResultOpenItemListValue;

        if (ActionResult.Check(responseCompound.actionResult))
        {
            // Only the list part of the compound reply is passed on.
            NotifyAnObserver("CombaindMedicamentCallBack", responseCompound.listValue);
        }
    }

    public void compoundMedicament(int itemId)
    {
        ASObject request = new ASObject();
        request["item_id"] = itemId;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.MEDICAMENT_COMPOUND, request);
    }

    ////////////////////////////////    TRAINING 突破位   ///////////////////////////////

    // 激活突破位
    private void TrainingByActivateCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            NotifyAnObserver("ActivitePos", null);
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    public void ActiviteTrainingPos(int posId)
    {
        ASObject request = new ASObject();
        request["training_pos_id"] = posId;
        // Activating a training position uses the HERO_REBUILD_RECEIVE sub-id, whose reply goes to
        // TrainingByActivateCallBack.
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.HERO_REBUILD_RECEIVE, request);
    }

    // 遣散武将
    // 发送武将ID
    private void FireHeroCallBack(ASObject response, ASObject request)
    {
        GeneralsTalentValue GeneralsTalentValues = response["data"] as GeneralsTalentValue;
        if (GeneralsTalentValues.result == 1)
        {
            // The event carries no data, so observers must refresh hero data themselves.
            NotifyAnObserver("DownHero", null);
        }
        else
        {
            Alert.Show(ActionResult.PrintMsg(GeneralsTalentValues.msg));
        }
    }

    public void FireHero(int heroId)
    {
        ASObject request = new ASObject();
        request["hero_id"] = heroId;
        mSocketManager.PushMessage((int)ProtocolMap.HEROINFO_OPERATE, (int)GeneralsInfoOper.FIRE_HERO, request);
    }

    protected void OnDestroy()
    {
        // Removes the heroUpdate observer added in the constructor; the null check covers a
        // missing global model.
        if (mGlobalModel != null)
        {
            mGlobalModel.RemoveObserver("heroUpdate", updateHeroData);
        }
    }

    /*******************************   符系统   **********************************/

    public void UnloadRunes(int id)
    {
        // The bag-space check is local: when it fails, a label is shown and nothing is sent.
        if (mBag_num + 1 > mBag_num_max)
        {
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_no_unload_runes"));
            return;
        }
        mRunesId = id;
        // This local arg is separate from the arg field, so the counsellor callback's data is not
        // touched.
        ASObject arg = new ASObject();
        arg["id"] = id;
        mSocketManager.PushMessage((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_UNLOAD_RUNES, arg);
    }

    private void GetUnloadRunesInfo(ASObject response, ASObject request)
    {
        ActionResult actionResult = response["data"] as ActionResult;
        if (ActionResult.Check(actionResult))
        {
            NotifyAnObserver("Unload_runes_success", null);
        }
    }

    public void StrengthenRunes(int id, bool isEquipPopup)
    {
        mIsEquipPopup = isEquipPopup;
        ASObject arg = new ASObject();
        arg["id"] = id;
        mRunesId = id;
        mSocketManager.PushMessage((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_STRENGTHEN_RUNES, arg);
    }

    private void GetStrengthenRunesInfo(ASObject response, ASObject request)
    {
        StoneFuIntensifyInfoValue R_result = response["data"] as StoneFuIntensifyInfoValue;
        if (ActionResult.Check(R_result.actionResult))
        {
            // The strengthen reply object is passed to observers as is.
            NotifyAnObserver("Strengthen_runes_success", R_result);
        }
    }

    public void EquipRunes(int id, int heroId, int pos)
    {
        mRunesId = id;
        ASObject arg = new ASObject();
        arg["id"] = id;
        // This request uses the key heroid, while the other requests here use hero_id.
        arg["heroid"] = heroId;
        arg["pos"] = pos;
        mSocketManager.PushMessage((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_EQUIP_RUNES, arg);
    }

    private void GetEquipRunesInfo(ASObject response, ASObject request)
    {
        ActionResult R_result = response["data"] as ActionResult;
        if (ActionResult.Check(R_result))
        {
            NotifyAnObserver("Equip_runes_success", null);
        }
    }

    public void SaleRunes(int id)
    {
        // Recorded before sending, so observers of Sale_runes_success can read which rune was
        // sold.
        mRunesId = id;
        ASObject arg = new ASObject();
        arg["id"] = id;
        mSocketManager.PushMessage((int)ProtocolMap.RUNES_OPERATE, (int)StoneFuInfoProtocol.SUB_SALE_RUNES, arg);
    }

    private void GetSaleRunesInfo(ASObject response, ASObject request)
    {
        ActionResult R_result = response["data"] as ActionResult;
        if (ActionResult.Check(R_result))
        {
            NotifyAnObserver("Sale_runes_success", null);
        }
    }

    public void UpdataHeroInfo()
    {
        // Only raises the event; no data is fetched or changed.
        NotifyAnObserver("Update_hero_runes_info", null);
    }

    public void UpdateSelected(GeneralsItemValue value)
    {
        // Compares by reference. Choosing a different hero deselects the old one, selects the new
        // one, and updates both items in the collection. Choosing the already selected hero again
        // raises OpenHeroDetail instead.
        if (mGlobalModel.selectHero != value)
        {
            if (mGlobalModel.selectHero != null)
            {
                mGlobalModel.selectHero.isSelected = false;
                mGlobalModel.mHeroCollection.UpdateItem(mGlobalModel.selectHero);
            }
            mGlobalModel.selectHero = value;
            mGlobalModel.selectHero.isSelected = true;
            mGlobalModel.mHeroCollection.UpdateItem(mGlobalModel.selectHero);
        }
        else
        {
            NotifyAnObserver("OpenHeroDetail", null);
        }

    }

    /**
     * 获取上阵武将特殊心法
     */
    public List<int> SpecailTalentIds(string[] str)
    {
        // For each talent-combination row, splits talentId on '_' and keeps the parts that appear
        // in str. A row whose parts are all present adds them to the result. With str
        // {"3","5","8"}, row "3_5" adds 3 and 5 while row "3_9" adds nothing; a further row "3_8"
        // would add 3 again, because duplicates are kept.
        List<XmlTalentCombination> list = XmlModel.GetAll<XmlTalentCombination>();
        string[] strArray = str;
        List<int> intCountArray = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            string[] vv = list[i].talentId.Split('_');
            List<int> strint = new List<int>();
            for (int j = 0; j < vv.Length; j++)
            {
                for (int s = 0; s < strArray.Length; s++)
                {
                    // Matching is plain string equality, so "05" does not match "5".
                    if(vv[j]==strArray[s]){
                        strint.Add(int.Parse(strArray[s]));
                        break;
                    }
                }
            }
            // A row counts only when every one of its parts was found, because one entry is added
            // per part found.
            if (strint.Count == vv.Length)
            {
                for (int p = 0; p < strint.Count; p++)
                {
                    intCountArray.Add(strint[p]);
                }
            }
        }
        return intCountArray;
    }
}
