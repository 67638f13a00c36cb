/*
 * Client-side store for the player's user record, heroes, items, runes, formations, training and
 * medicine data, fed by socket replies and by events from other models. The constructor binds each
 * (first, second) protocol pair to a payload type and a handler. DoInitializeData sends a batch of
 * requests, and handlers such as HeroListCallBack call CheckStatus, which raises "Complete" once
 * the count of calls reaches mRequestCount. Handlers copy server data into public fields and into
 * the per-hero HeroValueCache list, then notify observers by event name. The methods near the end
 * combine base stats with equipment, tech, rune, formation, office, combination and talent bonuses
 * into nine-slot arrays that setAllPower sums.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GlobalModel : Model
{
    /// <summary>
    /// GetCurFormAdd writes its single bonus to slot FormIdx[effect_type - 1] of a nine-slot array.
    /// For example, effect_type 5 lands in slot 8, and effect_type 9 lands in slot 4.
    /// </summary>
    private int[] FormIdx = new int[]{0,1,2,3,8,7,5,6,4};
    /// <summary>
    /// GetAddEquipData maps each item property idx (1 to 4) through ItemIdx[idx - 1]. So idx 1 adds
    /// to slot 6 and idx 4 adds to slot 8.
    /// </summary>
    private int[] ItemIdx = new int[] { 6, 5, 7, 8 };
    /// <summary>
    /// GetJunShiAdd uses a hero's is_counsellor value (1 to 3) minus one as the index here. This
    /// selects stat slot 0, 2 or 4.
    /// </summary>
    private int[] junShiIdx = new int[] { 0, 2, 4 };
    /// <summary>
    /// Rebuilt by ItemListCallBack when listVO is non-null, changed one entry at a time by
    /// RefreshEquip, and trimmed by UpdateTime when temporary items run out.
    /// </summary>
    public List<ItemValue> Items;
    /// <summary>
    /// Replaced as a whole by HeroListCallBack and appended to by PushHeroCallBack. GetHeroByHeroid
    /// and the stat methods look heroes up here.
    /// </summary>
    public List<HeroValue> Heros;
    /// <summary>
    /// Filled by setHeroListData with one GeneralsItemValue wrapping each given hero.
    /// </summary>
    public List<GeneralsItemValue> allHeroValue;
    /// <summary>
    /// GetRunesViewInfo replaces this list and PushRunesCallBack appends to it. AddRuneInHeros
    /// copies it into the hero caches.
    /// </summary>
    public List<StoneFuInfoVOListValue> FuWens;
    /// <summary>
    /// Subset of Heros with is_counsellor &gt; 0, rebuilt by SetJunShiArray. ZuheSkill adds these
    /// ids to the formation's hero ids.
    /// </summary>
    public List<HeroValue> JunshiList;
    /// <summary>
    /// These four counters drive CheckTaskFlag, CheckFriendFlag, CheckAchievementFlag and
    /// CheckActivityFlag. Observer handlers recount them in bulk, and pushes and reward events step
    /// them by one.
    /// </summary>
    public int taskFlagNum;
    public int friendFlagNum;
    public int achievementFlagNum;
    public int activityFlagNum;
    /// <summary>
    /// Set by GetSevenDayRedPoint and read by CheckSevenDayFlag, which adds the "SevenDay" flag but
    /// never removes it.
    /// </summary>
    private bool mIsSevenRed;
    /// <summary>
    /// Set to true by PushFamilyCallBack; nothing in this class sets it back to false.
    /// </summary>
    public bool isShowRed;
    public int treasuryId;
    /// <summary>
    /// PushResourceCallBack captures mUser.level here before a "level" push overwrites it. After
    /// the push, this holds the level from before the change.
    /// </summary>
    public int lastUserLevel;
    public bool isFirshFriend = false;
    /// <summary>
    /// Training entries from onTraningCallBack. UpdateTranningTime decrements their ctime once per
    /// timer tick.
    /// </summary>
    public TraningValue[] AllTraingData;
    /// <summary>
    /// Formation array from GetViewInfoCallBack, read by SetIsOnHeros, CurFormAllHero and
    /// GetCurFormAdd.
    /// </summary>
    public FormValue[] mFormImg;
    /// <summary>
    /// The formation whose is_on is 1, recorded by setGridPos. SetFormData compares its form_id
    /// with currentFormId to decide whether to rebuild the grid.
    /// </summary>
    public FormValue isOnFormValue;
    /// <summary>
    /// One FormationData per formation with level &gt; 0, in server order, built by setGridPos.
    /// </summary>
    public ListCollection formationListData;
    public int currentFormId;
    /// <summary>
    /// When true, SetFormData rebuilds the grid even if the on-formation differs from
    /// currentFormId, then resets this to false.
    /// </summary>
    public bool isChangePos;
    public FormationData formationSelect;
    /// <summary>
    /// Ordered list for the formation screen: lineup heroes first, then heroes with is_counsellor
    /// &gt; 0, then the remaining status-1 heroes sorted by level. Built by SetAllHeroList.
    /// </summary>
    public ListCollection mHeroCollection;
    /// <summary>
    /// Nine hero ids in grid order pos1..pos9, filled by setPosData. Entries that are not positive
    /// produce no XmlHero entry.
    /// </summary>
    public List<int> mPos;
    /// <summary>
    /// Heroes whose cache has is_on &gt; 0 and is_counsellor &lt;= 0. setAllPower, GetCurFormAdd
    /// and GetJunShiAdd only give results for heroes in this list.
    /// </summary>
    public List<GeneralsItemValue> mAllIsOnHeroList;
    /// <summary>
    /// After SetAllHeroList runs, this is the first entry of mHeroCollection with isSelected set to
    /// true, or it keeps its old value if the collection is empty.
    /// </summary>
    public GeneralsItemValue selectHero;
    public List<XmlHero> mXmlHeroValue;//在布阵里保存根据位置保存唯一武将的信息
    public HeroMedicamentValue[] MedicamentValue;//药剂集合
    public bool isOpenSevenDay = false;//是否开启九天建功
    public bool isBagHasHero;
    public bool isAdvaceHero = false;
    public bool needDelay = false;//是否在武将进阶页面返回布阵页面

    /// <summary>
    /// Exposed through User and the static GetUser. Push handlers write into it field by field.
    /// </summary>
    private UserValue mUser;
    /// <summary>
    /// Per-hero cache built by InitHero. HeroPutItem, SetIsTraningInHeros, GetMedicamentInHero,
    /// AddRuneInHeros and SetIsOnHeros each fill one part of it. SetAllDataInHeros reapplies all of
    /// the stored data in one call.
    /// </summary>
    private List<HeroValueCache> mHeroValue;
    /// <summary>
    /// Scratch list for UpdateTime. Removing from Items inside the foreach over Items would throw
    /// InvalidOperationException, so expired items are collected here first and removed afterwards.
    /// </summary>
    private List<ItemValue> TimeoutItems;
    /// <summary>
    /// Set by GetTecInfo from a TrainingModel event; GetMilitaryData turns it into percentage
    /// bonuses.
    /// </summary>
    public MilitaryValue[] MilitaryData;
    /// <summary>
    /// Latest successful ResultCollectionArmyValue. UpdateBingTime counts its coldtime down once
    /// per tick.
    /// </summary>
    public ResultCollectionArmyValue ZhengValue;
    /// <summary>
    /// CheckStatus compares mResponseCount against mRequestCount. DoInitializeData sets
    /// mRequestCount, and neither counter is reset anywhere in this class.
    /// </summary>
    private int mRequestCount = 0;
    private int mResponseCount = 0;
    /// <summary>
    /// Stored from PreBuyOrderCallback and exposed read-only through orderCount.
    /// </summary>
    private int mOrderCount = 0;
    /// <summary>
    /// Backing field for treasuryFree, whose setter clamps negative values to 0.
    /// </summary>
    private int mTreasuryFree = 0;

    private CityModel mCityModel;
    private PlaceModel mPlaceModel;
    private TrainingModel mTraningModel;
    private TaskModel mTaskModel;
    private FriendModel mFriendModel;
    private MailModel mMailModel;
    private SevenDayModel mSevenDayModel;
    private ActivityModel mActivityModel;
    private AchievementModel mAchievementModel;
    private SocketManager mSocketManager;
    /// <summary>
    /// Set by onTraningCallBack when any status-1 training entry has finished or has ctime 0.
    /// CheckGeneralFlag reads it.
    /// </summary>
    public bool isGeneralsFlag = false;


    public GlobalModel()
    {
        // RegisterProtocol tells the socket layer which type to read the reply's "data" field as.
        // The matching RegisterCallback below routes the reply to a handler with the same pair.
        mSocketManager = SocketManager.GetInstance();
        //通信协议注册
        mSocketManager.RegisterProtocol(99999, 99999, typeof(ActionResult));
        //武将列表
        mSocketManager.RegisterProtocol(2, 1, typeof(ResultHeroListValue));
        //背包武将列表
        mSocketManager.RegisterProtocol(5, 1, typeof(OpenItemListValue));
        // Both bag pairs share OpenItemListValue and ItemListCallBack, so RequestItemList and
        // RequestManageBag both rebuild Items the same way.
        mSocketManager.RegisterProtocol(5, 2, typeof(OpenItemListValue));
        //推送资源
        mSocketManager.RegisterProtocol(100, 101, typeof(ResultPushResourceValue));
        // Several push ids share ResultPushResourceValue and PushResourceCallBack. Ids 111 and 113
        // share PushUserEquipBuffValue but go to separate handlers, which update equip_buff and
        // warcity_buff respectively.
        mSocketManager.RegisterProtocol(100, 102, typeof(ResultPushResourceValue));
        mSocketManager.RegisterProtocol(100, 103, typeof(ResultPushResourceValue));
        mSocketManager.RegisterProtocol(100, 111, typeof(PushUserEquipBuffValue));
        mSocketManager.RegisterProtocol(100, 113, typeof(PushUserEquipBuffValue));
        mSocketManager.RegisterProtocol(100, 114, typeof(ResultPushResourceValue));
        mSocketManager.RegisterProtocol(100, 115, typeof(ResultPushEmailValue));
        // This pair is read as a plain ActionResult; PushAchievementCallBack ignores the payload
        // and only counts it.
        mSocketManager.RegisterProtocol(100, 116, typeof(ActionResult));
        mSocketManager.RegisterProtocol(100, 117, typeof(ResultPushResourceValue));
        mSocketManager.RegisterProtocol(100, 118, typeof(StoneFuInfoVOListValue));
        mSocketManager.RegisterProtocol(100, 119, typeof(ActivityPushTypeValue));
        mSocketManager.RegisterProtocol(100, 120, typeof(ActivityPushTypeValue));
        //学习
        mSocketManager.RegisterProtocol(120, 1, typeof(ItemValue));
        //培养
        mSocketManager.RegisterProtocol(200, 1, typeof(HeroValue));
        //征集
        mSocketManager.RegisterProtocol(8, 5, typeof(ResultCollectionArmyValue));
        //校场
        mSocketManager.RegisterProtocol(22, 1, typeof(TreasuryListValue));
        //演武
        mSocketManager.RegisterProtocol(2, 6, typeof(TraingListValue));

        //药剂
        mSocketManager.RegisterProtocol(2, 19, typeof(ResultHeroMedicamentListValue));
        //演武令
        mSocketManager.RegisterProtocol(4, 5, typeof(ResultBuyOrderValue));
        mSocketManager.RegisterProtocol(4, 6, typeof(ActionResult));

        //符石
        mSocketManager.RegisterProtocol(30, 1, typeof(StoneFuInfoValue));
        //布阵
        mSocketManager.RegisterProtocol(6, 1, typeof(ResultFormListValue));





        // The disconnect handler is the only registration with false as the last argument; every
        // other pair passes true.
        mSocketManager.RegisterCallback(99999, 99999, OnDisconnect, false);
        mSocketManager.RegisterCallback(2, 1, HeroListCallBack, true);
        mSocketManager.RegisterCallback(5, 1, ItemListCallBack, true);
        mSocketManager.RegisterCallback(5, 2, ItemListCallBack, true);
        mSocketManager.RegisterCallback(100, 101, PushResourceCallBack, true);
        mSocketManager.RegisterCallback(100, 102, PushResourceCallBack, true);
        mSocketManager.RegisterCallback(100, 103, PushResourceCallBack, true);
        mSocketManager.RegisterCallback(100, 111, PushEquipBuffCallBack, true);
        mSocketManager.RegisterCallback(100, 113, PushWarCityBuffCallBack, true);
        mSocketManager.RegisterCallback(100, 114, PushResourceCallBack, true);
        mSocketManager.RegisterCallback(100, 115, PushMailCallBack, true);
        mSocketManager.RegisterCallback(100, 116, PushAchievementCallBack, true);
        mSocketManager.RegisterCallback(100, 117, PushFamilyCallBack, true);
        mSocketManager.RegisterCallback(100, 118, PushRunesCallBack, true);
        mSocketManager.RegisterCallback(100, 119, PushActivityCallBack, true);
        // Push id 120 is registered with ActivityPushTypeValue but handled by OnFogDisconnect,
        // which ends the session.
        mSocketManager.RegisterCallback(100, 120, OnFogDisconnect, true);
        mSocketManager.RegisterCallback(120, 1, PushEquipCallBack, true);
        mSocketManager.RegisterCallback(200, 1, PushHeroCallBack, true);
        mSocketManager.RegisterCallback(8, 5, GetLevyInfoCallBack, true);
        mSocketManager.RegisterCallback(22, 1, TreasuryCheckCallBack, true);
        mSocketManager.RegisterCallback(2, 6, onTraningCallBack, true);
        mSocketManager.RegisterCallback(2, 19, HeroMedicamentCallBack, true);
        mSocketManager.RegisterCallback(4, 5, PreBuyOrderCallback, true);
        mSocketManager.RegisterCallback(4, 6, BuyOrderCallback, true);
        mSocketManager.RegisterCallback(30, 1, GetRunesViewInfo, true);
        mSocketManager.RegisterCallback(6, 1, GetViewInfoCallBack, true);

        // Observers on other models. GetWorldInfo, GetTecInfo and GetSevenDay remove themselves,
        // and SET_PUSH uses AddOnceObserver, so each of these counts toward CheckStatus only the
        // first time.
        mPlaceModel = ModelManager.GetModel<PlaceModel>();
        mPlaceModel.AddObserver("GetWorldInfo", GetWorldInfo);
        mTraningModel = ModelManager.GetModel<TrainingModel>();
        mTraningModel.AddObserver("teconologyView", GetTecInfo);
        mCityModel = ModelManager.GetModel<CityModel>();
        mCityModel.AddObserver("GetBuildInfo", OnGetBuildInfo);
        mCityModel.AddOnceObserver("SET_PUSH", OnSetPush);
        mTaskModel = ModelManager.GetModel<TaskModel>();
        mTaskModel.AddObserver("GetViewInfo", GetTaskInfo);
        mTaskModel.AddObserver("GetReward", GetTaskReward);
        mFriendModel = ModelManager.GetModel<FriendModel>();
        mFriendModel.AddObserver("Open_friend_view", GetFriendInfo);
        mMailModel = ModelManager.GetModel<MailModel>();
        mMailModel.AddObserver("Update_mail", UpdateMailList);
        mSevenDayModel = ModelManager.GetModel<SevenDayModel>();
        mSevenDayModel.AddObserver("OPEN_SEVENDAY_VIEW", GetSevenDay);
        mAchievementModel = ModelManager.GetModel<AchievementModel>();
        mAchievementModel.AddObserver("Get_achievement_view_info", GetAchievementInfo);
        mAchievementModel.AddObserver("Receive_reward_success", GetAchievementReward);
        mActivityModel = ModelManager.GetModel<ActivityModel>();
        mActivityModel.AddObserver("GetAll", GetActivityList);

        // The lists are created here so handlers can call Clear and Add without null checks.
        // FuWens, MilitaryData, AllTraingData, mFormImg and MedicamentValue stay null until their
        // replies arrive.
        mUser = new UserValue();
        mHeroValue = new List<HeroValueCache>();
        Heros = new List<HeroValue>();
        Items = new List<ItemValue>();
        JunshiList = new List<HeroValue>();
        isOnFormValue = new FormValue();
        formationListData = new ListCollection();
        formationSelect = new FormationData();
        mHeroCollection = new ListCollection();
        TimeoutItems = new List<ItemValue>();
        mPos = new List<int>();
        mAllIsOnHeroList = new List<GeneralsItemValue>();
        mXmlHeroValue = new List<XmlHero>();
        allHeroValue = new List<GeneralsItemValue>();
    }

    /**
     * 掉线重新登录提示
     * */
    private void OnDisconnect(ASObject response, ASObject request)
    {
        // The alert has a single YES button. Its callback ignores the detail value and returns to
        // login.
        Alert.Show(XmlModel.GetLanguage("com_qitadenglu"), XmlModel.GetLanguage("com_tips"), Alert.YES, null, (uint detail) =>
              {
                  GameManager.GetInstance().RetrunLogin();
              });
    }
    /**
      * 迷雾重重提示
      * */
    private void OnFogDisconnect(ASObject response, ASObject request)
    {
        // Same flow as OnDisconnect but with the "com_fog" text; triggered by push pair (100,
        // 120).
        Alert.Show(XmlModel.GetLanguage("com_fog"), XmlModel.GetLanguage("com_tips"), Alert.YES, null, (uint detail) =>
        {
            GameManager.GetInstance().RetrunLogin();
        });
    }

    public void RequestHeroList()
    {
        // Sends pair (2, 1) with no parameters; the reply arrives in HeroListCallBack.
        mSocketManager.PushMessage(2, 1);

    }

    private void HeroListCallBack(ASObject response, ASObject request)
    {

        // The list is cleared only after the result check passes, so a failed reply keeps Heros.
        ResultHeroListValue values = response["data"] as ResultHeroListValue;

        // If the check fails, Heros and the caches are left as they were, but CheckStatus still
        // counts the reply.
        if (ActionResult.Check(values.actionResult))
        {
            this.Heros.Clear();
            // With a null heroList, Heros ends up empty while JunshiList keeps its previous
            // contents, because SetJunShiArray is skipped.
            if (values.heroList != null)
            {
                for (int i = 0; i < values.heroList.Length; i++)
                {
                    Heros.Add(values.heroList[i]);

                }
                SetJunShiArray(Heros);
            }
            // Observers are notified before InitHero runs. Anything reading HeroValue during these
            // events still sees the previous caches.
            NotifyAnObserver("returnJuShi", JunshiList);
            NotifyAnObserver("heroUpdate", Heros);
            // InitHero creates new caches from Heros. Item, training, medicine, rune and is_on
            // data are not reapplied here; SetAllDataInHeros does that.
            InitHero(Heros);
        }
        CheckStatus();
    }
    /// <summary>
    /// 数据的整合
    /// </summary>
    public void SetAllDataInHeros()
    {
        // Item, training, medicine and rune data are written into the caches first. SetFormData
        // then sets is_on and builds mHeroCollection. SetFormData already calls SetIsOnHeros and
        // SetAllHeroList, so the last two calls repeat that work with the same data.
        HeroPutItem(Items);
        SetIsTraningInHeros(AllTraingData);
        GetMedicamentInHero(MedicamentValue);
        AddRuneInHeros(FuWens);
        SetFormData(mFormImg);
        SetIsOnHeros(mFormImg);
        SetAllHeroList();
    }

    public void SetJunShiArray(List<HeroValue> heros)
    {
        JunshiList.Clear();
        // Order follows Heros; a hero with is_counsellor of 0 or less is left out.
        for (int i = 0; i < heros.Count; i++)
        {
            if (heros[i].is_counsellor > 0)
            {
                JunshiList.Add(heros[i]);
            }
        }
    }

    public void RequestItemList()
    {
        // Pair (5, 1); the reply is handled by ItemListCallBack.
        mSocketManager.PushMessage(5, 1);
    }

    /// <summary>
    /// 背包  
    /// </summary>
    public void RequestManageBag()
    {
        mSocketManager.PushMessage(5, 2);
    }

    private void ItemListCallBack(ASObject response, ASObject request)
    {

        OpenItemListValue values = response["data"] as OpenItemListValue;

        if (ActionResult.Check(values.actionResult))
        {
            // When listVO is null, Items is kept as it was, but HeroPutItem still redistributes it
            // and "UpdateEquip" is still sent.
            if (values.listVO != null)
            {
                this.Items.Clear();
                bool hasTimeout = false;
                foreach (ItemValue item in values.listVO)
                {
                    // A positive cancel_bind_time marks the item as temporary, and UpdateTime then
                    // counts it down each second. One "Bag" flag is added after the loop if any
                    // such item was seen.
                    if (item.cancel_bind_time > 0)
                    {
                        hasTimeout = true;
                        item.isTemp = true;
                    }
                    Items.Add(item);
                }
                if (hasTimeout)
                {
                    CityController.AddFlag("Bag", 0);
                }
            }
            // HeroPutItem clears each cache's hasPut list before filling it again.
            HeroPutItem(Items);
            NotifyAnObserver("UpdateEquip", Items);
        }

        CheckStatus();
    }

    private void HeroPutItem(List<ItemValue> allItem)
    {
        // Each item is compared with every cache, so the cost is items × heroes. Items whose
        // hero_id matches no cache go into no list.
        for (int j = 0; j < mHeroValue.Count; j++)
        {
            mHeroValue[j].hasPut.Clear();
        }
        if (allItem.Count > 0)
        {
            for (int i = 0; i < allItem.Count; i++)
            {

                for (int j = 0; j < mHeroValue.Count; j++)
                {
                    if (allItem[i].hero_id == mHeroValue[j].hero_id)
                    {
                        mHeroValue[j].hasPut.Add(allItem[i]);
                    }
                }
            }
        }
    }

    private void PushResourceCallBack(ASObject response, ASObject request)
    {
        // Each entry names a field of mUser in type. The sound checks compare the pushed value
        // with the current one before it is written. For example, silver at 500 and a push of 650
        // plays "get_gold", while a push of 400 plays nothing but still sets silver to 400.
        ResultPushResourceValue values = response["data"] as ResultPushResourceValue;
        if (values.listvo != null)
        {
            foreach (PushResourceValue value in values.listvo)
            {
                if (value.type == "silver" && value.value > mUser.silver)
                {
                    AudioManager.PlaySound("get_gold");
                }
                else if (value.type == "army_num" && value.value > mUser.army_num)
                {
                    AudioManager.PlaySound("get_army");
                }
                else if (value.type == "forage" && value.value > mUser.forage)
                {
                    AudioManager.PlaySound("get_award");
                }
                else if ("level" == value.type)
                {
                    lastUserLevel = mUser.level;
                }
                // This chain is separate from the sound chain above, so "silver", "army_num",
                // "forage" and "level" still reach the final else and are written into mUser.
                if (value.type == "task")
                {
                    // Only a task value of 2 counts. Other task values are neither counted nor
                    // written into mUser.
                    if (value.value == 2)
                    {
                        taskFlagNum++;
                        CheckTaskFlag();
                    }
                }
                else if (value.type == "friend")
                {
                    // The counter is bumped and the cached applications are dropped. The friend
                    // view is then re-requested, and GetFriendInfo later replaces friendFlagNum
                    // with the list length.
                    friendFlagNum++;
                    CheckFriendFlag();
                    mFriendModel.mApplyFriendCache = null;
                    mFriendModel.RequestOpenFriendView();
                }
                else if (value.type == "addorders")
                {
                    // Orders are added rather than overwritten: 3 held plus a push of 2 gives 5.
                    mUser.orders += value.value;
                }
                else
                {
                    // ObjectHelper.SetValue assigns by field name. A non-null str is preferred
                    // over the numeric value.
                    if (value.str != null)
                    {
                        ObjectHelper.SetValue(mUser, value.type, value.str);
                    }
                    else
                    {
                        ObjectHelper.SetValue(mUser, value.type, value.value);
                    }
                }
            }
            // Observers receive the raw pushed list, not the updated mUser.
            NotifyAnObserver("UpdateResource", values.listvo);
        }
    }
    //邮件的收到
    private void PushMailCallBack(ASObject response, ASObject request)
    {
        ResultPushEmailValue values = response["data"] as ResultPushEmailValue;
        if (values.pushEmail != null)
        {
            // Only asks MailModel to reopen the view for the pushed type. CheckMailFlag runs later
            // through the "Update_mail" observer.
            mMailModel.ResquetOpenView(values.type);
        }
    }
    //军团
    private void PushFamilyCallBack(ASObject response, ASObject request)
    {
        isShowRed = true;
        // The event carries no payload; listeners read isShowRed.
        NotifyAnObserver("changeRed", null);

    }
    /// <summary>
    /// 接收符文红点
    /// </summary>
    /// <param name="response"></param>
    /// <param name="request"></param>
    private void PushRunesCallBack(ASObject response, ASObject request)
    {
        StoneFuInfoVOListValue values = response["data"] as StoneFuInfoVOListValue;
        // FuWens is created here when the runes view has not answered yet.
        if (FuWens == null)
        {
            FuWens = new List<StoneFuInfoVOListValue>();
        }
        // The pushed entry is appended without a duplicate check and without AddRuneInHeros. The
        // hero caches only see it after the next runes reply or a SetAllDataInHeros call.
        FuWens.Add(values);

    }
    //学习物品的返回值
    private void PushEquipCallBack(ASObject response, ASObject request)
    {
        ItemValue value = response["data"] as ItemValue;
        if (value != null)
        {
            // RefreshEquip adds, updates or removes the matching item in Items before observers
            // hear "PushEquip".
            RefreshEquip(value);
            NotifyAnObserver("PushEquip", value);
        }

    }

    private void PushAchievementCallBack(ASObject response, ASObject request)
    {
        // The payload is ignored; each push raises the count by one. GetAchievementInfo later
        // recounts it from scratch.
        achievementFlagNum++;
        CheckAchievementFlag();
    }

    private void PushHeroCallBack(ASObject response, ASObject request)
    {
        // The new hero is added to Heros and to a fresh cache, but JunshiList is not rebuilt here.
        HeroValue value = response["data"] as HeroValue;
        if (value != null)
        {
            Heros.Add(value);
            HeroValueCache heroCache = new HeroValueCache(value);
            mHeroValue.Add(heroCache);
            SetAllHeroList();
        }
    }

    private void PushWarCityBuffCallBack(ASObject response, ASObject request)
    {
        PushUserEquipBuffValue value = response["data"] as PushUserEquipBuffValue;
        if (value.listvo != null)
        {
            // The old buff array is kept, so observers of "PushWarCityBuff" receive the previous
            // array while mUser already holds the new one.
            EquipBuffValue[] temp = mUser.warcity_buff;
            mUser.warcity_buff = value.listvo;
            NotifyAnObserver("PushWarCityBuff", temp);
        }
    }
    private void PushEquipBuffCallBack(ASObject response, ASObject request)
    {
        PushUserEquipBuffValue value = response["data"] as PushUserEquipBuffValue;
        if (value.listvo != null)
        {
            // As in the war-city handler, "PushEquipBuff" carries the previous array, not the new
            // one.
            EquipBuffValue[] temp = mUser.equip_buff;
            mUser.equip_buff = value.listvo;
            NotifyAnObserver("PushEquipBuff", temp);
        }
    }
    //征集
    public void RequestLevyInfo()
    {
        // Pair (8, 5); the reply is handled by GetLevyInfoCallBack.
        mSocketManager.PushMessage(8, 5);
    }

    private void GetLevyInfoCallBack(ASObject response, ASObject request)
    {

        ResultCollectionArmyValue values = response["data"] as ResultCollectionArmyValue;
        if (ActionResult.Check(values.actionResult))
        {
            ZhengValue = values;
            // The one-second countdown is only (re)registered when coldtime is positive. A reply
            // with coldtime 0 leaves any existing timer running, and UpdateBingTime stops
            // decrementing at 0.
            if (ZhengValue.coldtime > 0)
            {
                SetZhengTime();
            }
            // Same event name that GetViewInfoCallBack uses with a ResultFormListValue, so
            // listeners must check the payload type.
            NotifyAnObserver("GetInfo", values);
        }
        CheckStatus();
    }
    //校场
    public void RequsetTreasuryList()
    {
        mSocketManager.PushMessage(22, 1);
    }

    private void TreasuryCheckCallBack(ASObject response, ASObject request)
    {

        TreasuryListValue values = response["data"] as TreasuryListValue;
        if (ActionResult.Check(values.actionResult, false, false))
        {
            // treasury_id and free_proc are stored only when the check passes; the reply is
            // counted either way.
            treasuryId = values.treasury_id;
            mTreasuryFree = values.free_proc;
        }
        CheckStatus();
    }
    /*=============演武=============*/
    //所有武将信息
    public void TraningRequest()
    {

        // Pair (2, 6); the reply is handled by onTraningCallBack.
        mSocketManager.PushMessage(2, 6);
    }

    private void onTraningCallBack(ASObject response, ASObject request)
    {
        TraingListValue values = response["data"] as TraingListValue;
        if (ActionResult.Check(values.actionResult))
        {
            AllTraingData = values.traningList;
            isGeneralsFlag = false;
            if (AllTraingData != null)
            {
                for (int i = 0; i < AllTraingData.Length; i++)
                {
                    // An entry counts as finished when ctime is at or before the server time, or
                    // is 0. For example, with serverTime 1000, ctime 990 and status 1, the flag is
                    // set and the loop stops.
                    if (AllTraingData[i].ctime - TimeHelper.serverTime <= 0 || AllTraingData[i].ctime == 0)
                    {
                        if (AllTraingData[i].status == 1)
                        {
                            isGeneralsFlag = true;
                            break;
                        }
                    }
                }
            }
            // The caches are updated before observers receive the raw list.
            SetIsTraningInHeros(AllTraingData);
            NotifyAnObserver("traning_view", values.traningList);
        }
        CheckStatus();
    }
    /// <summary>
    /// A null array leaves every cache's is_tranning untouched. Otherwise each cache is reset to 0
    /// and set to 1 only for a status-1, nonzero ctime still in the future. For example, ctime 1060
    /// with serverTime 1000 sets 1, and ctime 1000 sets 0.
    /// </summary>
    public void SetIsTraningInHeros(TraningValue[] value)
    {
        if (value != null)
        {
            for (int i = 0; i < mHeroValue.Count; i++)
            {
                mHeroValue[i].is_tranning = 0;
                for (int j = 0; j < value.Length; j++)
                {
                    if (value[j].status == 1 && value[j].ctime - TimeHelper.serverTime > 0
                        && value[j].ctime != 0 && value[j].hero_id == mHeroValue[i].hero_id)
                    {
                        mHeroValue[i].is_tranning = 1;
                        break;
                    }
                }
            }
        }
    }

    /*-------------药剂-----------*/
    private void HeroMedicamentCallBack(ASObject response, ASObject request)
    {
        ResultHeroMedicamentListValue values = response["data"] as ResultHeroMedicamentListValue;
        if (ActionResult.Check(values.actionResult))
        {
            // The array is kept so SetAllDataInHeros and AddMedicalData can read it later.
            MedicamentValue = values.listValue;
            GetMedicamentInHero(MedicamentValue);
            NotifyAnObserver("OpenMedicamentCallBack", values.listValue);
        }
        CheckStatus();
    }

    /// <summary>
    /// 赋值药品数据
    /// </summary>
    /// <param name="value"></param>
    public void GetMedicamentInHero(HeroMedicamentValue[] value)
    {
        // A null array leaves the caches as they are. Otherwise every cache's list is cleared and
        // refilled with every entry whose hero_id matches. HeroValue returns the same list as
        // mHeroValue.
        if (value != null)
        {
            for (int i = 0; i < mHeroValue.Count; i++)
            {
                mHeroValue[i].medicamentValue.Clear();
            }
            for (int i = 0; i < this.HeroValue.Count; i++)
            {
                for (int j = 0; j < value.Length; j++)
                {
                    if (value[j].hero_id == mHeroValue[i].hero_id)
                    {
                        mHeroValue[i].medicamentValue.Add(value[j]);
                    }
                }
            }
        }
    }

    public void OpenHeroMedicamentView()
    {
        // Pair (2, 19); the reply is handled by HeroMedicamentCallBack.
        mSocketManager.PushMessage(2, 19);
    }
    /*====演武令====*/

    public void RequestPreBuyOrder()
    {
        mSocketManager.PushMessage(4, 5);
    }

    private void PreBuyOrderCallback(ASObject response, ASObject request)
    {
        ResultBuyOrderValue values = response["data"] as ResultBuyOrderValue;
        if (ActionResult.Check(values.actionResult))
        {
            // num is stored only on success and read through orderCount.
            mOrderCount = values.num;
        }
        CheckStatus();
    }

    public void RequestBuyOrder()
    {
        mSocketManager.PushMessage(4, 6);
    }

    private void BuyOrderCallback(ASObject response, ASObject request)
    {
        // After a successful purchase, the pre-buy query is sent again so that mOrderCount is
        // refreshed by the next PreBuyOrderCallback. That reply also increments the CheckStatus
        // counter.
        if (ActionResult.Check(response, true, true))
        {
            RequestPreBuyOrder();
        }
    }
    /*符石*/
    public void OpenRunesView()
    {
        mSocketManager.PushMessage(30, 1);
    }

    private void GetRunesViewInfo(ASObject response, ASObject request)
    {

        StoneFuInfoValue values = response["data"] as StoneFuInfoValue;
        // FuWens is replaced before the result check, so a failed reply leaves it empty and drops
        // any runes pushed earlier.
        FuWens = new List<StoneFuInfoVOListValue>();
        if (ActionResult.Check(values.actionResult))
        {
            // Entries are copied in server order. AddRuneInHeros then redistributes them to the
            // caches.
            if (values.list_vo != null && values.list_vo.Length > 0)
            {
                for (int i = 0; i < values.list_vo.Length; i++)
                {
                    FuWens.Add(values.list_vo[i]);
                }
            }
            AddRuneInHeros(FuWens);
            NotifyAnObserver("Get_runes_list", values.list_vo);
        }
        CheckStatus();
    }
    /*布阵*/
    public void RequestOpenView()
    {
        mSocketManager.PushMessage(6, 1);
    }

    private void GetViewInfoCallBack(ASObject response, ASObject request)
    {
        ResultFormListValue values = response["data"] as ResultFormListValue;
        // This handler does not call CheckStatus, so the formation reply does not advance the
        // startup count.
        if (ActionResult.Check(values.actionResult))
        {
            mFormImg = values.formList;
            SetFormData(mFormImg);
            NotifyAnObserver("GetInfo", values);
        }
    }

    private void PushActivityCallBack(ASObject response, ASObject request)
    {
        // The activity flag is added on every push; CheckActivityFlag can remove it again when
        // activityFlagNum is 0.
        CityController.AddFlag("Activity", 0);
    }
    public void SetFormData(FormValue[] mFormImg)
    {
        // The grid is rebuilt only when the stored on-formation is the current one or when a
        // position change was requested. Otherwise "NotCurForm" is sent and formationListData
        // keeps its old entries.
        if (isOnFormValue.form_id == currentFormId || isChangePos)
        {
            this.setGridPos(mFormImg);
            isChangePos = false;
        }
        else
        {
            NotifyAnObserver("NotCurForm", currentFormId);
        }
        // The is_on marks and mHeroCollection are refreshed in both branches.
        SetIsOnHeros(mFormImg);
        SetAllHeroList();
    }
    private void setGridPos(FormValue[] values)
    {
        // Formations with level 0 or less are skipped. For the one with is_on 1, its id, value and
        // positions are also copied into formationSelect, isOnFormValue, currentFormId and mPos.
        formationListData.Clear();
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].level > 0)
                {
                    FormationData mFormationData = new FormationData();
                    if (values[i].is_on == 1)
                    {
                        this.setPosData(values[i]);
                        formationSelect.isSelecte = false;
                        formationSelect.is0n = true;
                        formationSelect.formation = XmlModel.Get<XmlFormation>(values[i].form_id);
                        formationSelect.level = values[i].level;
                        isOnFormValue = values[i];
                        currentFormId = values[i].form_id;
                    }
                    // Each list entry is a new FormationData, separate from the formationSelect
                    // object updated above.
                    mFormationData.is0n = values[i].is_on == 1 ? true : false;
                    mFormationData.formation = XmlModel.Get<XmlFormation>(values[i].form_id);
                    mFormationData.level = values[i].level;
                    formationListData.Add(mFormationData);
                }
            }
        }
    }
    /// <summary>
    /// 把武将的数据，转换成武将体系的数据
    /// </summary>
    /// <param name="mValue"></param>
    public void setHeroListData(List<HeroValue> mValue)
    {
        // Each GeneralsItemValue wraps the given HeroValue without other fields set. The two
        // events follow so views refresh after the list is rebuilt.
        allHeroValue.Clear();
        for (int i = 0; i < mValue.Count; i++)
        {
            GeneralsItemValue value = new GeneralsItemValue();
            value.hero = mValue[i];
            allHeroValue.Add(value);
        }
        NotifyAnObserver("updateHeroInfo", selectHero);
        NotifyAnObserver("updateHeroJunShi", null);
    }
    public void setPosData(FormValue value)
    {
        // Both lists are cleared first, so they always describe a single formation.
        mPos.Clear();
        mXmlHeroValue.Clear();
        mPos.Add(value.pos1);
        mPos.Add(value.pos2);
        mPos.Add(value.pos3);
        mPos.Add(value.pos4);
        mPos.Add(value.pos5);
        mPos.Add(value.pos6);
        mPos.Add(value.pos7);
        mPos.Add(value.pos8);
        mPos.Add(value.pos9);
        for (int i = 0; i < mPos.Count; i++)
        {
            // pos is the zero-based grid index, so a hero held in pos5 gets pos 4.
            if (mPos[i] > 0)
            {
                XmlHero mGetData = XmlModel.Get<XmlHero>(mPos[i]);
                mGetData.pos = i;
                mGetData.is_on = 1;
                mXmlHeroValue.Add(mGetData);
            }
        }
    }

    public void SetAllHeroList()
    {
        // Heroes are read from Heros by the cache's hero_id. A cache with is_on > 0 and
        // is_counsellor <= 0 goes to the lineup, and every other cache is sorted in the next step.
        mHeroCollection.Clear();
        mAllIsOnHeroList.Clear();
        List<GeneralsItemValue> noOnlist = new List<GeneralsItemValue>();
        List<GeneralsItemValue> canOnlist = new List<GeneralsItemValue>();
        for (int i = 0; i < mHeroValue.Count; i++)
        {
            GeneralsItemValue mValue = new GeneralsItemValue();
            mValue.hero = GetHeroByHeroid(mHeroValue[i].hero_id);
            if (mHeroValue[i].is_on > 0 && mHeroValue[i].is_counsellor <= 0)
            {
                mValue.isOn = true;
                mHeroCollection.Add(mValue);
                mAllIsOnHeroList.Add(mValue);
            }
            else
            {
                mValue.isOn = false;
                noOnlist.Add(mValue);
            }
        }
        // Heroes with is_counsellor > 0 that are not in the lineup go straight into the
        // collection, whatever their status.
        for (int i = 0; i < noOnlist.Count; i++)
        {
            if (noOnlist[i].hero.is_counsellor > 0)
            {
                mHeroCollection.Add(noOnlist[i]);
            }
            else
            {
                canOnlist.Add(noOnlist[i]);
            }
        }
        // Higher level first, then lower hero_id. For example, (level 30, id 7), (30, 3) and (25,
        // 1) end up as 3, 7, 1.
        canOnlist.Sort((left, right) =>
        {
            if (left.hero.level > right.hero.level)
            {
                return -1;
            }
            else if (left.hero.level < right.hero.level)
            {
                return 1;
            }
            else if (left.hero.hero_id < right.hero.hero_id)
            {
                return -1;
            }
            else if (left.hero.hero_id > right.hero.hero_id)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });
        for (int i = 0; i < canOnlist.Count; i++)
        {
            // Only heroes with status 1 from this sorted group reach the collection; others stay
            // out of mHeroCollection.
            if (canOnlist[i].hero.status == 1)//1为未受伤过   2为不能出征
            {
                mHeroCollection.Add(canOnlist[i]);
            }

        }
        //判断武将是否为选中状态
        if (selectHero != null)
        {
            // The previous selection is cleared before the new first entry is marked, so at most
            // one item in the collection shows as selected.
            selectHero.isSelected = false;
            mHeroCollection.UpdateItem(selectHero);
        }
        if (mHeroCollection != null && mHeroCollection.Count != 0)
        {
            selectHero = mHeroCollection[0] as GeneralsItemValue;
            selectHero.isSelected = true;
            mHeroCollection.UpdateItem(selectHero);
        }
    }
    public void UpdateFormSelected(FormationData value)
    {
        // The comparison is by reference. Passing the already selected object does nothing;
        // otherwise the old item is unmarked and the new one marked, and both are refreshed in the
        // list.
        if (formationSelect != value)
        {
            if (formationSelect != null)
            {
                formationSelect.isSelecte = false;
                formationListData.UpdateItem(formationSelect);
            }
            formationSelect = value;
            formationSelect.isSelecte = true;
            formationListData.UpdateItem(formationSelect);
        }
    }
    private void SetIsOnHeros(FormValue[] form)
    {
        // The loop takes the positions of the first formation with is_on 1. The pos values are
        // compared with hero_id, so each pos holds a hero id.
        List<int> formPos = new List<int>();
        for (int i = 0; i < form.Length; i++)
        {
            if (mFormImg[i].is_on == 1)
            {
                formPos = SetFormPos(mFormImg[i]);
                break;
            }
        }
        //判断武将在布阵里或补丁里，但不会改变布阵中的任何位置
        if (formPos.Count > 0)
        {
            for (int i = 0; i < mHeroValue.Count; i++)
            {
                mHeroValue[i].is_on = 0;
                for (int j = 0; j < formPos.Count; j++)
                {
                    if (formPos[j] == mHeroValue[i].hero_id)
                    {
                        mHeroValue[i].is_on = 1;
                        break;
                    }
                }
            }
        }
    }

    //把1-9的pos放到集合中
    public List<int> SetFormPos(FormValue FormValue)
    {
        // Only positive values are kept, in order pos1..pos9, so empty slots are dropped. For
        // example, pos1 12, pos2 0 and pos3 40 give [12, 40].
        List<int> mformPos = new List<int>();

        if (FormValue.pos1 > 0)
        {
            mformPos.Add(FormValue.pos1);
        }
        if (FormValue.pos2 > 0)
        {
            mformPos.Add(FormValue.pos2);
        }
        if (FormValue.pos3 > 0)
        {
            mformPos.Add(FormValue.pos3);
        }
        if (FormValue.pos4 > 0)
        {
            mformPos.Add(FormValue.pos4);
        }
        if (FormValue.pos5 > 0)
        {
            mformPos.Add(FormValue.pos5);
        }
        if (FormValue.pos6 > 0)
        {
            mformPos.Add(FormValue.pos6);
        }
        if (FormValue.pos7 > 0)
        {
            mformPos.Add(FormValue.pos7);
        }
        if (FormValue.pos8 > 0)
        {
            mformPos.Add(FormValue.pos8);
        }
        if (FormValue.pos9 > 0)
        {
            mformPos.Add(FormValue.pos9);
        }
        return mformPos;
    }
    /// <summary>
    /// 把当前布阵中的武将列出来
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public List<int> CurFormAllHero(int id)
    {
        // Returns an empty list before the first formation reply. Positions are gathered from
        // every formation whose form_id matches, in pos1..pos9 order.
        List<int> mFromPos = new List<int>();
        if (mFormImg == null)
        {
            return mFromPos;
        }
        for (int i = 0; i < mFormImg.Length; i++)
        {
            if (mFormImg[i].form_id == id)
            {
                if (mFormImg[i].pos1 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos1);
                }
                if (mFormImg[i].pos2 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos2);
                }
                if (mFormImg[i].pos3 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos3);
                }
                if (mFormImg[i].pos4 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos4);
                }
                if (mFormImg[i].pos5 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos5);
                }
                if (mFormImg[i].pos6 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos6);
                }
                if (mFormImg[i].pos7 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos7);
                }
                if (mFormImg[i].pos8 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos8);
                }
                if (mFormImg[i].pos9 > 0)
                {
                    mFromPos.Add(mFormImg[i].pos9);
                }
            }
        }
        return mFromPos;
    }

    /// <summary>
    /// 把符石的数据赋值给武将
    /// </summary>
    /// <param name="data"></param>
    public void AddRuneInHeros(List<StoneFuInfoVOListValue> data)
    {
        // A null or empty list leaves every cache's runeValue as it is. Otherwise each cache is
        // rebuilt with the entries whose heroid equals its hero_id.
        if (data != null && data.Count > 0)
        {
            for (int i = 0; i < mHeroValue.Count; i++)
            {
                mHeroValue[i].runeValue.Clear();
            }
            for (int j = 0; j < mHeroValue.Count; j++)
            {
                mHeroValue[j].runeValue.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].heroid == mHeroValue[j].hero_id)
                    {
                        mHeroValue[j].runeValue.Add(data[i]);
                    }
                }
            }
        }
    }

    private void OnGetBuildInfo(object data)
    {
        // Only counts the building reply toward "Complete".
        CheckStatus();
    }

    private void OnSetPush(object obj)
    {
        // The server flags are keyed by id. Dictionary.Add throws on a duplicate id, and the
        // lookup below throws KeyNotFoundException for a type-1 config id missing from the reply.
        Dictionary<int, int> mListPush = new Dictionary<int, int>();
        ListSettingPanelValue[] values = obj as ListSettingPanelValue[];
        foreach (ListSettingPanelValue item in values)
        {
            mListPush.Add(item.id, item.flag);
        }
        ArrayList datas = XmlModel.GetAll("XmlSetConfig");
        foreach (XmlSetConfig item in datas)
        {
            // Only type-1 configs are applied; a server flag of 0 turns the setting off and any
            // other value turns it on.
            if (item.type != 1)
            {
                continue;
            }
            SettingConfig.changeSet(item.key, mListPush[item.id] == 0 ? false : true);
        }
        CheckStatus();
    }
    private void GetWorldInfo(object data)
    {
        // CheckStatus runs before MilitaryData is stored in GetTecInfo. If this is the reply that
        // completes the count, "Complete" observers still see the old MilitaryData.
        CheckStatus();
        mPlaceModel.RemoveObserver("GetWorldInfo", GetWorldInfo);
    }
    private void GetTecInfo(object data)
    {
        CheckStatus();
        MilitaryData = data as MilitaryValue[];
        mTraningModel.RemoveObserver("teconologyView", GetTecInfo);
    }
    public float[] GetMilitaryData()
    {
        // Ten slots are allocated, although the stat methods read only slots 0 to 8. Each tech is
        // looked up by "tech_id_cur_level", so tech 3 at level 2 gives "3_2". It adds xmlTec.level
        // × 0.01 to slot yhnum - 1, so level 5 adds 0.05.
        float[] data = new float[10];
        for (int i = 0; i < MilitaryData.Length; i++)
        {
            string str = MilitaryData[i].tech_id + "_" + MilitaryData[i].cur_level;
            XmlTechnology xmlTec = XmlModel.Get<XmlTechnology>(str);
            XmlRunesAttribute xmlRune = XmlModel.Get<XmlRunesAttribute>(xmlTec.effect_type);
            data[xmlRune.yhnum - 1] += xmlTec.level * 0.01f;
        }
        return data;
    }
    public float[] GetCurFormAdd(int heroId)
    {
        float[] type = new float[9];
        // The formation bonus applies only to heroes in the lineup (mAllIsOnHeroList).
        if (mAllIsOnHeroList.Exists(on => on.hero.hero_id == heroId))
        {
            for (int i = 0; i < mFormImg.Length; i++)
            {
                if (mFormImg[i].form_id == currentFormId)
                {
                    // Formation levels above 25 give no bonus. Otherwise the value is in
                    // thousandths and assigned to one slot, so a value of 50 becomes 0.05.
                    if (mFormImg[i].level <= 25)
                    {
                        string str = currentFormId + "_" + mFormImg[i].level;
                        XmlUpdateFormation xmlUF = XmlModel.Get<XmlUpdateFormation>(str);
                        type[FormIdx[xmlUF.effect_type - 1]] = (float)(xmlUF.value * 0.001);
                    }
                    break;
                }

            }
        }
        return type;
    }

    private void GetTaskInfo(object data)
    {
        CheckStatus();
        TaskListValue[] values = data as TaskListValue[];
        // Recounted from scratch as the number of tasks with task_status 2. GetTaskReward then
        // lowers it by one per claimed reward.
        taskFlagNum = 0;
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].task_status == 2)
                {
                    taskFlagNum++;
                }
            }
        }
    }

    private void GetTaskReward(object data)
    {
        taskFlagNum--;
    }

    private void UpdateMailList(object data)
    {
        // The mail flag is recomputed from MailModel's counters before the reply is counted.
        CheckMailFlag();
        CheckStatus();
    }

    private void GetFriendInfo(object data)
    {

        List<FriendValue> values = data as List<FriendValue>;
        // The friend flag count becomes the list length, replacing any increments made by pushes.
        friendFlagNum = values.Count;
        CheckStatus();

    }

    private void GetSevenDay(object data)
    {
        SevenDayListValue values = data as SevenDayListValue;
        // The assignment inside the condition stores whether rewardTime is positive. The red-point
        // query is only subscribed to and sent in that case.
        if (isOpenSevenDay = values.rewardTime > 0)
        {
            mSevenDayModel.AddObserver("GET_REDPOINT", GetSevenDayRedPoint);
            mSevenDayModel.GetRedPoint(false);
        }
        mSevenDayModel.RemoveObserver("OPEN_SEVENDAY_VIEW", GetSevenDay);
        CheckStatus();
    }

    private void GetSevenDayRedPoint(object obj)
    {
        // A null payload clears the flag. Otherwise any true value in the nested dictionaries sets
        // it, and both loops stop. If no true value is found, mIsSevenRed keeps its earlier value.
        if (obj == null)
        {
            mIsSevenRed = false;
        }
        else
        {
            Dictionary<int, Dictionary<int, bool>> item = obj as Dictionary<int, Dictionary<int, bool>>;
            foreach (KeyValuePair<int, Dictionary<int, bool>> item1 in item)
            {
                foreach (KeyValuePair<int, bool> item2 in item1.Value)
                {
                    if (item2.Value)
                    {
                        mIsSevenRed = true;
                        break;
                    }
                }
                if (mIsSevenRed)
                {
                    break;
                }
            }
        }
        mSevenDayModel.RemoveObserver("GET_REDPOINT", GetSevenDayRedPoint);
        CheckStatus();
    }
    private void GetAchievementInfo(object data)
    {
        AchievementValue[] values = data as AchievementValue[];
        // Recounted from scratch as entries with status 1. GetAchievementReward lowers it by one
        // per claimed reward.
        achievementFlagNum = 0;
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i].status == 1)
            {
                achievementFlagNum++;
            }
        }
        CheckStatus();
    }

    private void GetAchievementReward(object data)
    {
        achievementFlagNum--;
    }

    private void GetActivityList(object data)
    {
        // Reset first, so a null payload leaves the count at 0; otherwise it counts entries with
        // active == 1.
        activityFlagNum = 0;
        if (data != null)
        {
            AllActivityListValue[] values = data as AllActivityListValue[];
            foreach (AllActivityListValue item in values)
            {
                if (item.active == 1)
                {
                    activityFlagNum++;
                }
            }
        }
        CheckStatus();
    }

    public void DoInitializeData()
    {
        // The expected reply count is set before any request goes out. CheckStatus raises
        // "Complete" when the counted replies and observer events reach 20.
        mRequestCount = 20;
        OpenHeroMedicamentView();
        RequestHeroList();
        RequestItemList();
        RequestLevyInfo();
        RequsetTreasuryList();
        TraningRequest();
        mPlaceModel.RequestWorldInfo();
        mTraningModel.requestMilitaryOpenView();
        mTaskModel.RequestOpenView();
        mFriendModel.RequestOpenFriendView();
        // Mail views 0, 1 and 2 are requested separately; CheckStatus is reached through the
        // "Update_mail" observer.
        mMailModel.ResquetOpenView(0);
        mMailModel.ResquetOpenView(1);
        mMailModel.ResquetOpenView(2);
        RequestPreBuyOrder();
        mSevenDayModel.OpenSevenDayView(1, 1);
        mAchievementModel.OpenAchievementView();
        OpenRunesView();
        RequestOpenView();
        mCityModel.RequsetBuildingInfo();
        mCityModel.RequsetSetPush();
        mActivityModel.RequestAllActivity();
    }

    public void OpenEquipView()
    {
        // Refreshes heroes and items together. Both replies still go through CheckStatus, which
        // pushes the counter further past mRequestCount.
        RequestHeroList();
        RequestItemList();
    }

    private void CheckStatus()
    {
        // The event fires only on the call that makes the counter equal mRequestCount. For
        // example, going from 19 to 20 fires it; later calls take the counter past 20 and do not
        // fire it again.
        mResponseCount++;
        if (mResponseCount == mRequestCount)
        {
            NotifyAnObserver("Complete", null);
        }
    }

    public List<ItemValue> GetItemByHeroID(int hero_id)
    {
        // Scans Items directly rather than the cache's hasPut, so it reflects RefreshEquip changes
        // that HeroPutItem has not yet redistributed.
        List<ItemValue> data = new List<ItemValue>();
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].hero_id == hero_id)
            {
                data.Add(Items[i]);
            }
        }
        return data;
    }
    /// <summary>
    /// 通过武将ID找出符文数据
    /// </summary>
    /// <param name="hero_id"></param>
    /// <returns></returns>
    public List<StoneFuInfoVOListValue> GetFuWenByHeroID(int hero_id)
    {
        List<StoneFuInfoVOListValue> data = new List<StoneFuInfoVOListValue>();
        // Filters FuWens by heroid in list order.
        for (int i = 0; i < FuWens.Count; i++)
        {
            if (FuWens[i].heroid == hero_id)
            {
                data.Add(FuWens[i]);
            }
        }
        return data;
    }

    /// <summary>
    /// 获取装备集合
    /// </summary>
    public ItemValue GetEquipByTID(int tid)
    {

        // Returns the first item with a matching tid, or null; later items with the same tid are
        // never returned.
        foreach (ItemValue item in Items)
        {
            if (item.tid == tid)
            {
                return item;
            }
        }
        return null;
    }

    public void RefreshEquip(ItemValue other)
    {
        // Not held with num > 0 adds the item; held with num > 0 copies the new count; num of 0 or
        // less removes it. For example, tid 12 held with 3 and a push with num 1 updates the count
        // to 1, while a push with num 0 removes the item.
        ItemValue value = GetEquipByTID(other.tid);
        if (value == null && other.num > 0)
        {
            AddEquip(other);
        }
        else if (other.num > 0)
        {
            UpdateEquip(other);
        }
        else
        {
            RemoveEquip(other);
        }
    }
    //学习或赠与，减少武学
    public ItemValue UpdateEquip(ItemValue value)
    {
        ItemValue equip = GetEquipByTID(value.tid);
        if (equip != null)
        {
            // Only num is copied from the pushed value; the item keeps its other fields.
            equip.num = value.num;
        }
        return equip;
    }

    public void AddEquip(ItemValue value)
    {
        if (value != null)
        {
            // Temporary items are marked the same way as in ItemListCallBack, and each add raises
            // the "Bag" flag.
            if (value.cancel_bind_time > 0)
            {
                value.isTemp = true;
            }
            Items.Add(value);
            CityController.AddFlag("Bag", 0);
        }
    }

    public void RemoveEquip(ItemValue value)
    {
        ItemValue equip = GetEquipByTID(value.tid);
        // The item is cleared and then taken out of Items.
        equip.Clear();
        Items.Remove(equip);
    }

    public void InitUser(PlayerValue user)
    {

        // The user data is copied first, then the per-second timer is started and the current
        // level is recorded as the baseline for lastUserLevel.
        mUser.SetData(user);
        UpdateUserTime();
        lastUserLevel = mUser.level;
    }

    private void InitHero(List<HeroValue> heros)
    {
        // The caches are rebuilt in Heros order, and the old caches and their filled-in data are
        // discarded.
        mHeroValue.Clear();
        if (heros.Count > 0)
        {
            for (int i = 0; i < heros.Count; i++)
            {
                mHeroValue.Add(new HeroValueCache(heros[i]));
            }
        }
    }

    public void SetZhengTime()
    {
        // The same handler is removed and then added with a one-second interval; the -1 argument
        // is passed unchanged to UpdateManager.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateBingTime);
        UpdateManager.GetInstance().AddTimerHandler(UpdateBingTime, 1f, -1);
    }

    private void UpdateUserTime()
    {
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1f, -1);
    }

    private void UpdateTime()
    {
        // migrate counts down to 0 and stays there.
        if (mUser.migrate > 0)
        {
            mUser.migrate--;
        }
        foreach (ItemValue item in Items)
        {
            if (item.isTemp)
            {
                // A temporary item is collected only on the tick after its countdown reaches 0.
                // For example, with cancel_bind_time 2, the first tick leaves 1, the second 0, and
                // the third removes the item.
                if (item.cancel_bind_time > 0)
                {
                    item.cancel_bind_time--;
                }
                else
                {
                    TimeoutItems.Add(item);
                }
            }
        }
        foreach (ItemValue item in TimeoutItems)
        {
            Items.Remove(item);
        }
        TimeoutItems.Clear();
        // Training countdowns advance on the same user timer, so they only run after InitUser has
        // started it.
        UpdateTranningTime();
    }

    private void UpdateBingTime()
    {
        // Stops at 0; the handler itself stays registered.
        if (ZhengValue.coldtime > 0)
        {
            ZhengValue.coldtime--;
        }
    }

    private void UpdateTranningTime()
    {
        if (AllTraingData != null)
        {
            for (int i = 0; i < AllTraingData.Length; i++)
            {
                // Each ctime is decremented only while it is later than TimeHelper.serverTime.
                if (AllTraingData[i].ctime - TimeHelper.serverTime > 0)
                {
                    AllTraingData[i].ctime--;
                }
            }
        }
    }

    public HeroValue GetHeroByHeroid(int id)
    {
        // Linear search by hero_id; returns null when no hero matches.
        foreach (HeroValue item in Heros)
        {
            if (item.hero_id == id)
            {
                return item;
            }
        }
        return null;
    }

    public UserValue User
    {
        get { return mUser; }
    }

    public List<HeroValueCache> HeroValue
    {
        get { return mHeroValue; }
    }

    public void ChangeMapID(int id)
    {
        mUser.map_id = id;
    }

    public static UserValue GetUser()
    {
        // Both static helpers go through ModelManager.GetModel, so they return the instance that
        // ModelManager manages.
        return GlobalModel.GetInstance().User;
    }

    public static GlobalModel GetInstance()
    {
        return ModelManager.GetModel<GlobalModel>();
    }
    /// <summary>
    /// 返回装备增加的数值
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public float[] GetAddEquipData(int heroId)
    {
        // For each item on the hero, each positive base stat adds the strengthen step ×
        // intensifyLv plus the base. For example, base attack 100, step 10 and intensifyLv 3 add
        // 130 to slot 0.
        float[] allData = new float[9];//0武力 1防御 2策略 3防御 4血量 5命中 6闪避 7暴击 8反击
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].hero_id == heroId)
            {
                XmlStrengthen xmlStrengthen = XmlModel.Get<XmlStrengthen>(Items[i].item_id);//根据装备ID找到要强化的XML
                if (Items[i].equip_phy_att > 0)//Xml强化加成
                {
                    allData[0] += xmlStrengthen.equip_phy_att * Items[i].intensifyLv + Items[i].equip_phy_att;
                }
                if (Items[i].equip_phy_def > 0)
                {
                    allData[1] += xmlStrengthen.equip_phy_def * Items[i].intensifyLv + Items[i].equip_phy_def;
                }
                if (Items[i].equip_magic_att > 0)
                {
                    allData[2] += xmlStrengthen.equip_magic_att * Items[i].intensifyLv + Items[i].equip_magic_att;
                }
                if (Items[i].equip_magic_def > 0)
                {
                    allData[3] += xmlStrengthen.equip_magic_def * Items[i].intensifyLv + Items[i].equip_magic_def;
                }
                if (Items[i].equip_hp > 0)
                {
                    allData[4] += xmlStrengthen.equip_hp * Items[i].intensifyLv + Items[i].equip_hp;
                }
                for (int j = 0; j < Items[i].property.Length; j++)
                {
                    // Washed properties are added unscaled into slots 6 to 8 through ItemIdx.
                    allData[ItemIdx[Items[i].property[j].idx - 1]] += Items[i].property[j].num;//强化洗练
                }

            }
        }
        return allData;
    }
    /// <summary>
    /// 返回符文增加的数值
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    private float[] GetFuItemData(int heroId)
    {
        // Each wash entry's value string is parsed as an int in thousandths, so "25" adds 0.025 to
        // slot yhnum - 1.
        float[] allType = new float[9];//0普1攻2谋3防4血5命6闪7暴8反
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].hero_id == heroId)
            {
                if (Items[i].wash_finall != null)
                {
                    for (int j = 0; j < Items[i].wash_finall.Length; j++)
                    {
                        XmlRunesAttribute xmlRunes = XmlModel.Get<XmlRunesAttribute>(Items[i].wash_finall[j].type);
                        allType[xmlRunes.yhnum - 1] += (float)(int.Parse(Items[i].wash_finall[j].value) * 0.001);
                    }
                }
            }
        }
        return allType;
    }
    //军师技能提供的数值
    private float[] GetJunShiAdd(int heroId)
    {
        float[] allData = new float[9];
        // Gives a result only for lineup heroes. For every hero with is_counsellor > 0, it adds 5%
        // of that hero's full stat in slot junShiIdx[is_counsellor - 1]. For example,
        // is_counsellor 2 with stat 400 in slot 2 adds 20. The inner GetAllDataTypeNum call runs
        // GetJunShiAdd again for that hero.
        for (int i = 0; i < mAllIsOnHeroList.Count; i++)
        {
            if (mAllIsOnHeroList[i].hero.hero_id == heroId)
            {
                for (int j = 0; j < Heros.Count; j++)
                {
                    if (Heros[j].is_counsellor > 0)
                    {
                        List<float> data = GetAllDataTypeNum(Heros[j]);
                        allData[junShiIdx[Heros[j].is_counsellor - 1]] += 0.05f * data[junShiIdx[Heros[j].is_counsellor - 1]];
                    }
                }
                break;
            }
        }
        return allData;
    }

    //计算战力
    public int setAllPower()
    {
        int allPower = 0;
        // Sums MathSLG.Power over the lineup. The talent count is the number of '_'-separated
        // parts, or 0 for an empty string, so "3_8_12" counts 3. Slot 9 of the rune array is
        // passed as the last argument.
        for (int i = 0; i < mAllIsOnHeroList.Count; i++)
        {
            XmlHero XmlHEs = XmlModel.Get<XmlHero>(mAllIsOnHeroList[i].hero.hero_id);
            string[] temp = mAllIsOnHeroList[i].hero.talent_id_arr.Split('_');
            XmlSkill xmlSk = XmlModel.Get<XmlSkill>(mAllIsOnHeroList[i].hero.skill_id);
            int specailNum = SpecailTalentNum(mAllIsOnHeroList[i]);
            int has = HeroHasSkillNums(mAllIsOnHeroList[i].hero.hero_id);
            float[] heroRunesAdd = GeneralsRunesController.HeroRunesAttributeAdd(mAllIsOnHeroList[i].hero.hero_id);
            allPower += MathSLG.Power(GetAllDataTypeNum(mAllIsOnHeroList[i].hero), XmlHEs.att_typeid, xmlSk.quality_lv, mAllIsOnHeroList[i].hero.skill_lv, mAllIsOnHeroList[i].hero.talent_id_arr == string.Empty ? 0 : temp.Length, specailNum, has, heroRunesAdd[9]);
        }
        return allPower;
    }
    /// <summary>
    /// 计算特殊天赋的个数
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public int SpecailTalentNum(GeneralsItemValue hero)
    {
        // A combination counts when every one of its '_'-separated talent ids appears among the
        // hero's talents. For example, talents "3_8_12" match "3_8" but not "3_9". A hero with a
        // null hero gives 0.
        List<XmlTalentCombination> list = XmlModel.GetAll<XmlTalentCombination>();
        int num = 0;
        if (hero.hero != null)
        {
            string[] talentStr = hero.hero.talent_id_arr.Split('_');
            int picckOut = 0;
            for (int i = 0; i < list.Count; i++)
            {
                string[] xmlTalentArr = list[i].talentId.Split('_');
                for (int j = 0; j < xmlTalentArr.Length; j++)
                {
                    for (int t = 0; t < talentStr.Length; t++)
                    {
                        if (xmlTalentArr[j] == talentStr[t])
                        {
                            picckOut++;
                            break;
                        }
                    }
                }
                if (picckOut == xmlTalentArr.Length)
                {
                    num++;
                }
                picckOut = 0;
            }
        }
        return num;
    }
    /// <summary>
    /// 计算武将你拥有的羁绊
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public int HeroHasSkillNums(int heroId)
    {
        // Counts the distinct active combinations (deduplicated by name) whose '|' condition list
        // contains heroId; each combination counts at most once.
        List<int> datas = deleteSame(ZuheSkill());
        int num = 0;
        for (int i = 0; i < datas.Count; i++)
        {
            XmlFate xmlFate = XmlModel.Get<XmlFate>(datas[i]);
            string[] str = xmlFate.condition.Split('|');
            for (int j = 0; j < str.Length; j++)
            {
                if (int.Parse(str[j]) == heroId)
                {
                    num++;
                    break;
                }
            }
        }
        return num;
    }
    /// <summary>
    /// 从羁绊中挑出重复的名字
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private List<int> deleteSame(List<int> list)
    {
        List<int> mList = new List<int>();
        // The first id seen for each combination name is kept, and later ids with the same name
        // are skipped.
        Dictionary<string, int> xmlSkillDic = new Dictionary<string, int>();
        for (int i = 0; i < list.Count; i++)
        {
            XmlFate xmlFate = XmlModel.Get<XmlFate>(list[i]);
            if (xmlSkillDic.ContainsKey(xmlFate.name))
            {
                continue;
            }
            else
            {
                xmlSkillDic.Add(xmlFate.name, xmlFate.id);
            }
        }
        foreach (int id in xmlSkillDic.Values)
        {
            mList.Add(id);
        }
        return mList;
    }
    /// <summary>
    /// 获取羁绊武将ID
    /// </summary>
    /// <returns></returns>
    public List<int> ZuheSkill()//组合技能
    {
        List<int> ids = new List<int>();
        // The ids come from every formation with the on-formation's form_id, with JunshiList ids
        // appended. Each of a member's two combinations is active when every '|' id in its
        // condition is present. The same combination can be added once per member that holds it.
        List<int> all = CurFormAllHero(isOnFormValue.form_id);
        for (int i = 0; i < JunshiList.Count; i++)
        {
            all.Add(JunshiList[i].hero_id);
        }
        if (all.Count >= 1)
        {
            for (int i = 0; i < all.Count; i++)
            {
                XmlHero xmlHero = XmlModel.Get<XmlHero>(all[i]);
                XmlFate xmlFate1 = XmlModel.Get<XmlFate>(xmlHero.group_1_id);
                XmlFate xmlFate2 = XmlModel.Get<XmlFate>(xmlHero.group_2_id);
                string[] str1 = xmlFate1.condition.Split('|');
                string[] str2 = xmlFate2.condition.Split('|');
                int num = 0;
                for (int j = 0; j < str1.Length; j++)
                {
                    for (int k = 0; k < all.Count; k++)
                    {
                        if (int.Parse(str1[j]) == all[k])
                        {
                            num++;
                            break;
                        }
                    }
                }
                // num counts condition ids found among the members. For example, condition
                // "101|102" with both present gives num 2, equal to the length, so the combination
                // is added.
                if (num == str1.Length)
                {
                    ids.Add(xmlHero.group_1_id);
                }
                num = 0;
                for (int j = 0; j < str2.Length; j++)
                {
                    for (int k = 0; k < all.Count; k++)
                    {
                        if (int.Parse(str2[j]) == all[k])
                        {
                            num++;
                            break;
                        }
                    }
                }
                if (num == str2.Length)
                {
                    ids.Add(xmlHero.group_2_id);
                }
            }
        }
        return ids;
    }


    public int orderCount
    {
        get { return mOrderCount; }
    }

    public int treasuryFree
    {
        get { return mTreasuryFree; }
        // Negative values are clamped, so setting -1 stores 0.
        set
        {
            mTreasuryFree = value;
            if (mTreasuryFree < 0)
            {
                mTreasuryFree = 0;
            }
        }
    }

    public void CheckAllFlag()
    {
        // Reapplies every city flag from the current counters and mail counts.
        CheckGeneralFlag();
        CheckTaskFlag();
        CheckActivityFlag();
        CheckSevenDayFlag();
        CheckFriendFlag();
        CheckAchievementFlag();
        CheckMailFlag();
    }

    public void CheckGeneralFlag()
    {
        // "Generals" is shown exactly while isGeneralsFlag is true.
        if (isGeneralsFlag)
        {
            CityController.AddFlag("Generals", 0);
        }
        else
        {
            CityController.RemoveFlag("Generals");
        }
    }
    public void CheckTaskFlag()
    {
        // The task flag is shown while taskFlagNum is positive and removed at 0 or below.
        if (taskFlagNum > 0)
        {
            CityController.AddFlag("Task", 0);
        }
        else
        {
            CityController.RemoveFlag("Task");
        }
    }

    public void CheckActivityFlag()
    {
        // Same rule as the task flag, applied to activityFlagNum.
        if (activityFlagNum > 0)
        {
            CityController.AddFlag("Activity", 0);
        }
        else
        {
            CityController.RemoveFlag("Activity");
        }
    }

    private void CheckSevenDayFlag()
    {
        // Adds "SevenDay" when mIsSevenRed is true and never removes it.
        if (mIsSevenRed)
        {
            CityController.AddFlag("SevenDay", 0);
        }
    }

    public void CheckFriendFlag()
    {
        // After setting the friend flag, CheckMoreFlag re-evaluates "More".
        if (friendFlagNum > 0)
        {
            CityController.AddFlag("Friend", 0);
        }
        else
        {
            CityController.RemoveFlag("Friend");
        }
        CheckMoreFlag();
    }

    public void CheckAchievementFlag()
    {
        // Same pattern as the friend flag, using achievementFlagNum.
        if (achievementFlagNum > 0)
        {
            CityController.AddFlag("Achievement", 0);
        }
        else
        {
            CityController.RemoveFlag("Achievement");
        }
        CheckMoreFlag();
    }

    public void CheckMailFlag()
    {
        // The three MailModel counts are summed and capped at 99 for the flag value, so 120 unread
        // shows as 99.
        int flagNum = mMailModel.systemMailNum + mMailModel.friendMailNum + mMailModel.battleMailNum;
        if (flagNum > 0)
        {
            CityController.AddFlag("Mail", flagNum > 99 ? 99 : flagNum);
        }
        else
        {
            CityController.RemoveFlag("Mail");
        }
        CheckMoreFlag();
    }

    public void CheckMoreFlag()
    {
        // "More" is shown while any of the Friend, Achievement or Mail flags is present. Each of
        // their checks calls this afterwards so it stays in step.
        bool hasFlag = CityController.HasFlag("Friend") ||
            CityController.HasFlag("Achievement") || CityController.HasFlag("Mail");
        if (hasFlag)
        {
            CityController.AddFlag("More", 0);
        }
        else
        {
            CityController.RemoveFlag("More");
        }
    }
    //药剂所提供的加成
    private int[] AddMedicalData(int heroId)
    {
        // If several medicine entries share the hero id, the last one wins. Each item's
        // contains_content is split on '_': part 1 picks the slot ("1", "2" or "3") and part 2 is
        // the amount. For example, "x_2_30" adds 30 to slot 1, and any other part-1 value is
        // ignored.
        int[] allData = new int[3];//0物理 1策略 2生命
        if (MedicamentValue == null || MedicamentValue.Length <= 0)
        {
            return allData;
        }
        HeroMedicamentValue heroM = new HeroMedicamentValue();
        for (int i = 0; i < MedicamentValue.Length; i++)
        {
            if (MedicamentValue[i].hero_id == heroId)
            {
                heroM = MedicamentValue[i];
            }
        }
        if (heroM.array != null)
        {
            for (int j = 0; j < heroM.array.Length; j++)
            {
                if (heroM.array[j].itemId > 0)//如果药剂ID大于0
                {
                    XmlEquip xmlEquip = XmlModel.Get<XmlEquip>(heroM.array[j].itemId);
                    string[] data = xmlEquip.contains_content.Split('_');
                    switch (data[1])
                    {
                        case "1":
                            allData[0] += int.Parse(data[2]);
                            break;
                        case "2":
                            allData[1] += int.Parse(data[2]);
                            break;
                        case "3":
                            allData[2] += int.Parse(data[2]);
                            break;
                        default:
                            break;
                    };
                }
            }
        }
        return allData;
    }

    //武将的基础数值
    private List<int> GetAllTypeNum(HeroValue heroData)
    {
        // Returns an empty list for a null hero. Otherwise it returns nine floored stats built
        // from the hero's XML base values, quality, added points, star and level, in the slot
        // order used by the bonus arrays.
        List<int> allType = new List<int>();
        if (heroData != null)
        {
            int[] medicalNum = AddMedicalData(heroData.hero_id);//药剂加成
            XmlHero mDataMsg = XmlModel.Get<XmlHero>(heroData.hero_id);

            allType.Add(Mathf.FloorToInt(SLGMath.Phy_att(SLGMath.Total(mDataMsg.strength, heroData.quality_id, heroData.strength_added, heroData.star), mDataMsg.strength, heroData.level)));
            allType.Add(Mathf.FloorToInt(SLGMath.Phy_def(SLGMath.Total(mDataMsg.strength, heroData.quality_id, heroData.strength_added, heroData.star), SLGMath.Total(mDataMsg.commander, heroData.quality_id, heroData.commander_added, heroData.star), heroData.level)));
            allType.Add(Mathf.FloorToInt(SLGMath.Phy_att(SLGMath.Total(mDataMsg.intelligence, heroData.quality_id, heroData.intelligence_added, heroData.star), mDataMsg.intelligence, heroData.level)));
            allType.Add(Mathf.FloorToInt(SLGMath.Phy_def(SLGMath.Total(mDataMsg.intelligence, heroData.quality_id, heroData.intelligence_added, heroData.star), SLGMath.Total(mDataMsg.commander, heroData.quality_id, heroData.commander_added, heroData.star), heroData.level)));
            allType.Add(Mathf.FloorToInt(SLGMath.Hero_hp(SLGMath.Total(mDataMsg.commander, heroData.quality_id, heroData.commander_added, heroData.star), heroData.level)));
            allType.Add(Mathf.FloorToInt(SLGMath.Hero_suxing(mDataMsg.hit, heroData.quality_id, heroData.star)));
            allType.Add(Mathf.FloorToInt(SLGMath.Hero_suxing(mDataMsg.miss, heroData.quality_id, heroData.star)));
            allType.Add(Mathf.FloorToInt(SLGMath.Hero_suxing(mDataMsg.crit, heroData.quality_id, heroData.star)));
            allType.Add(Mathf.FloorToInt(SLGMath.Hero_suxing(mDataMsg.counterattack, heroData.quality_id, heroData.star)));
        }
        return allType;
    }

    /// <summary>
    /// 除兵数之外的数值
    /// </summary>
    /// <param name="heroData"></param>
    /// <returns></returns>
    public List<float> GetAllDataTypeNum(HeroValue heroData)
    {
        // Flat equipment and counsellor bonuses are floored and added first. The percentage
        // bonuses below then multiply that raised value. For example, base 200 with equipment 50.7
        // becomes 250, and military 0.05 plus formation 0.1 then add 250 × 0.15 = 37.5, giving
        // 287.5.
        List<float> allData = new List<float>();
        if (heroData != null)
        {
            List<int> hero = GetAllTypeNum(heroData);//武将基础数值
            float[] itemNum = GetAddEquipData(heroData.hero_id);//装备提供的加成
            float[] juShi = GetJunShiAdd(heroData.hero_id);//军师提供的加成

            for (int i = 0; i < hero.Count; i++)
            {
                hero[i] += Mathf.FloorToInt(itemNum[i]);
                hero[i] += Mathf.FloorToInt(juShi[i]);
                allData.Add(hero[i]);
            }
            float[] miliType = GetMilitaryData();//军科技收集的信息
            float[] fuWenData = GetFuItemData(heroData.hero_id);//符文提供的值
            float[] formData = GetCurFormAdd(heroData.hero_id);//当前布阵的数据
            float[] officeData = GetOfficeAdd();//官衔的数值
            float[] allRunesAdd = GeneralsRunesController.HeroRunesAttributeAdd(heroData.hero_id);//武将符文碎片加成
            float[] zuheAdd = GetZuHeAdd(heroData);
            float[] talentAdd = GetTalentAdd(heroData.hero_id);//特殊天赋
            allData[0] += hero[0] * miliType[0] + hero[0] * fuWenData[0] + hero[0] * formData[0] + hero[0] * officeData[0] + hero[0] * allRunesAdd[0] + hero[0] * zuheAdd[0] + hero[0] * talentAdd[0];
            allData[1] += hero[1] * miliType[1] + hero[1] * fuWenData[1] + hero[1] * formData[1] + hero[1] * officeData[1] + hero[1] * allRunesAdd[1] + hero[1] * zuheAdd[1] + hero[1] * talentAdd[1];
            allData[2] += hero[2] * miliType[2] + hero[2] * fuWenData[2] + hero[2] * formData[2] + hero[2] * officeData[2] + hero[2] * allRunesAdd[2] + hero[2] * zuheAdd[2] + hero[2] * talentAdd[2];
            allData[3] += hero[3] * miliType[3] + hero[3] * fuWenData[3] + hero[3] * formData[3] + hero[3] * officeData[3] + hero[3] * allRunesAdd[3] + hero[3] * zuheAdd[3] + hero[3] * talentAdd[3];
            allData[4] += hero[4] * miliType[4] + hero[4] * fuWenData[4] + hero[4] * formData[4] + hero[4] * officeData[4] + hero[4] * allRunesAdd[4] + hero[4] * zuheAdd[4] + hero[4] * talentAdd[4];
            allData[5] += hero[5] * miliType[5] + hero[5] * fuWenData[5] + hero[5] * formData[5] + hero[5] * officeData[5] + hero[5] * allRunesAdd[5] + hero[5] * zuheAdd[5] + hero[5] * talentAdd[5];
            allData[6] += hero[6] * miliType[6] + hero[6] * fuWenData[6] + hero[6] * formData[6] + hero[6] * officeData[6] + hero[6] * allRunesAdd[6] + hero[6] * zuheAdd[6] + hero[6] * talentAdd[6];
            allData[7] += hero[7] * miliType[7] + hero[7] * fuWenData[7] + hero[7] * formData[7] + hero[7] * officeData[7] + hero[7] * allRunesAdd[7] + hero[7] * zuheAdd[7] + hero[7] * talentAdd[7];
            allData[8] += hero[8] * miliType[8] + hero[8] * fuWenData[8] + hero[8] * formData[8] + hero[8] * officeData[8] + hero[8] * allRunesAdd[8] + hero[8] * zuheAdd[8] + hero[8] * talentAdd[8];
        }
        return allData;
    }
    /// <summary>
    /// 官职的加成数值
    /// </summary>
    /// <returns></returns>
    private float[] GetOfficeAdd()
    {
        // Offices are treated as ordered by descending prestige_required. Prestige at or above the
        // first entry gives the first office, and prestige at or below the last gives the last.
        // Otherwise the office i + 1 whose requirement is at most the prestige, just below office
        // i, is used. For example, requirements 1000, 500 and 100 with prestige 600 give the 500
        // office.
        float[] addType = new float[9];
        List<XmlOffice> allOffice = XmlModel.GetAll<XmlOffice>();
        for (int i = 0; i < allOffice.Count; i++)
        {
            if (GetUser().prestige >= allOffice[0].prestige_required)
            {
                addType = GetOfficeData(allOffice[0]);
            }
            else if (GetUser().prestige <= allOffice[allOffice.Count - 1].prestige_required)
            {
                addType = GetOfficeData(allOffice[allOffice.Count - 1]);
            }
            else if (allOffice[i].prestige_required > GetUser().prestige && allOffice[i + 1].prestige_required <= GetUser().prestige)
            {
                addType = GetOfficeData(allOffice[i + 1]);
            }
        }
        return addType;
    }

    private float[] GetOfficeData(XmlOffice allOffice)
    {
        float[] addType = new float[9];
        // Every '|' effect type gets the same value in thousandths, so value 30 with "1|3" puts
        // 0.03 into each of those two types' slots.
        string[] str = allOffice.effect_type.Split('|');
        for (int j = 0; j < str.Length; j++)
        {
            XmlRunesAttribute xmlRunes = XmlModel.Get<XmlRunesAttribute>(int.Parse(str[j]));
            addType[xmlRunes.yhnum - 1] += (float)(allOffice.value * 0.001);
        }
        return addType;
    }

    private float[] GetZuHeAdd(HeroValue hero)
    {
        // The hero is looked up in mHeroCollection. If it is not there, heroData.hero stays null
        // and the result is all zeros.
        GeneralsItemValue heroData = new GeneralsItemValue();

        for (int i = 0; i < mHeroCollection.Count; i++)
        {
            if ((mHeroCollection[i] as GeneralsItemValue).hero.hero_id == hero.hero_id)
            {
                heroData = mHeroCollection[i] as GeneralsItemValue;
                break;
            }
        }

        List<int> datas = ZuheSkill();//获取当前布阵中所有的武将ID

        float[] allData = new float[9];
        if (datas.Count > 0 && heroData.hero != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                XmlFate xmlFate = XmlModel.Get<XmlFate>(datas[i]);
                for (int j = 0; j < SetZuHeData(xmlFate.target_effect_1, xmlFate.target_1, xmlFate.effect_type_1, xmlFate.value_1, heroData).Length; j++)
                {
                    allData[j] += SetZuHeData(xmlFate.target_effect_1, xmlFate.target_1, xmlFate.effect_type_1, xmlFate.value_1, heroData)[j];
                }
                // The second effect is applied only when effect_num is 2. Both effects add onto
                // the same nine slots.
                if (xmlFate.effect_num == 2)
                {
                    for (int k = 0; k < SetZuHeData(xmlFate.target_effect_2, xmlFate.target_2, xmlFate.effect_type_2, xmlFate.value_2, heroData).Length; k++)
                    {
                        allData[k] += SetZuHeData(xmlFate.target_effect_2, xmlFate.target_2, xmlFate.effect_type_2, xmlFate.value_2, heroData)[k];
                    }
                }
            }
        }
        return allData;
    }

    private float[] SetZuHeData(int target_effect, string target, string effect_type, int value, GeneralsItemValue heroData)
    {
        float[] allData = new float[9];
        // target_effect 1 matches the hero id in a '|' list, and 2 matches the hero's star
        // rendered as a string. For example, target "101|205" for hero 205 with effects "1|2" and
        // value 100 puts 0.1 into the slots of both types.
        if (target_effect == 1)
        {
            string[] str = target.Split('|');
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == heroData.hero.hero_id.ToString())
                {
                    string[] effects = effect_type.Split('|');
                    for (int j = 0; j < effects.Length; j++)
                    {
                        XmlRunesAttribute xmlRunes = XmlModel.Get<XmlRunesAttribute>(Int32.Parse(effects[j]));
                        // Slots are assigned rather than summed, so two effect types mapping to
                        // the same slot still give a single value.
                        allData[xmlRunes.yhnum - 1] = (float)(value * 0.001);
                    }
                    break;
                }
            }
        }
        else if (target_effect == 2)
        {
            if (heroData.hero.star.ToString() == target)
            {
                string[] effects = effect_type.Split('|');
                for (int i = 0; i < effects.Length; i++)
                {
                    XmlRunesAttribute xmlRunes = XmlModel.Get<XmlRunesAttribute>(Int32.Parse(effects[i]));
                    allData[xmlRunes.yhnum - 1] = (float)(value * 0.001);
                }
            }
        }
        return allData;
    }

    //特殊天赋提供的加成
    private float[] GetTalentAdd(int heroId)
    {
        float[] allData = new float[9];
        for (int i = 0; i < Heros.Count; i++)
        {
            if (Heros[i].hero_id == heroId)
            {
                // Empty parts from splitting are skipped, so an empty talent string gives all
                // zeros. Only talents with conctrl_if_client == 1 add their thousandths value, so
                // 40 becomes 0.04.
                string[] talentStr = Heros[i].talent_id_arr.Split('_');
                for (int j = 0; j < talentStr.Length; j++)
                {
                    if (talentStr[j] != string.Empty)
                    {
                        XmlTalent xmlTalent = XmlModel.Get<XmlTalent>(int.Parse(talentStr[j]));
                        if (xmlTalent.conctrl_if_client == 1)
                        {
                            XmlRunesAttribute xmlRunes = XmlModel.Get<XmlRunesAttribute>(xmlTalent.effect_type);
                            allData[xmlRunes.yhnum - 1] += xmlTalent.value * 0.001f;
                        }
                    }
                }
                break;
            }
        }
        return allData;
    }


}
