/*
 * Keeps the client-side state for the player's family features and exchanges messages with the
 * game server through SocketManager. The constructor registers, for each (module, command) pair,
 * the type that the response's "data" entry is cast to and the private callback that handles it.
 * Each public Request method builds an ASObject, or sends null, and pushes it with the same pair.
 * The matching callback checks the ActionResult, updates cached fields and notifies observers by
 * string key. Many requests park their arguments in private fields so the callback can apply the
 * change locally once the server accepts it. Refresh helpers re-broadcast cached replies by
 * calling the callbacks directly.
 */
using System;
public class FamilyModel : Model
{
    /// <summary>
    /// Singleton fetched once in the constructor; every registration and every PushMessage in this
    /// class goes through it.
    /// </summary>
    private SocketManager mSocketManager;
    /// <summary>
    /// The family currently being viewed. Only its familyValue.Have_apply is touched here: set to
    /// "1" after a successful join request and cleared after a successful cancel.
    /// </summary>
    public AllPerFamilyData nowFamilyValue ;
    public int nowFamilySelectedID;
    /// <summary>
    /// Next page to ask for. GetAllFamilyCallBack increments it only when a reply carries at least
    /// one family, so an empty page leaves it where it was.
    /// </summary>
    public int page;
    /// <summary>
    /// Total family count from the last non-empty list reply. RequestGetAllFamily derives its page
    /// limit from it.
    /// </summary>
    public int familyMaxNum;
    /// <summary>
    /// Copied from can_create on every list reply that passes its check, including replies with an
    /// empty list.
    /// </summary>
    public int canCreateFamily;
    public string findName;
    /// <summary>
    /// The player's own family, with its familyVO and member array. GetAllMemberCallBack replaces
    /// it wholesale, and the post, leader, kick, description, set and badge callbacks edit it in
    /// place before re-broadcasting it.
    /// </summary>
    public FamilyListValue selfFamilyValue;
    public int agreeNum;
	/// <summary>
	/// Donation counters, overwritten from curNum and maxNum on every tech reply that passes its
	/// check.
	/// </summary>
	public int donateCurNum;
	public int donateMaxNum;
	/// <summary>
	/// Only techValue.tid is read here: it selects which entry of a donation reply is announced as
	/// techLevelUp. The constructor allocates techValue so that read never meets a null.
	/// </summary>
	public FamilyTechData nowTechData;
	/// <summary>
	/// Last seen tech entry whose tid equals 19000101. Its lv is compared with each new reply to
	/// decide whether the family level changed.
	/// </summary>
	public TechValue levelTechData;
	/// <summary>
	/// Set to true only when a donation reply fails its check, just before the tech list is
	/// re-requested. Nothing in this class sets it back to false.
	/// </summary>
	public bool isNeedResetTechPopup;
    /// <summary>
    /// Contribution balance taken from store and purchase replies.
    /// </summary>
    public int crontribute;
    /// <summary>
    /// Matchup data from the last successful 15/2 reply. OpenTianxiaReportCallBack bundles it with
    /// the report.
    /// </summary>
    private FamilyBattleTeamAgainstFigureValue figureValue;
	/// <summary>
	/// Starts true. UpdateSendingTimer sets it back to true once the countdown reaches zero.
	/// Nothing in this class sets it to false.
	/// </summary>
	public bool isSendTianxiaMessage = true;
	/// <summary>
	/// Seconds left in the countdown that StartSendingTime starts.
	/// </summary>
	private int mTianxiaSendSecond = 0;
	/// <summary>
	/// City id used by the city-war callbacks that reload data after an action, whatever id the
	/// original request carried.
	/// </summary>
	public int nowCityID = 13000003;
	public bool isAnimate1 = true;
	public bool isAnimate2 = true;
	public bool isAnimate3 = true;
	public bool isAnimate4 = true;
	
    #region 心博协议

    /// <summary>
    /// Name handed to RequestCreateFamily, kept so CreateFamilyCallBack can copy it onto the user
    /// after the server agrees.
    /// </summary>
    private string familyName;//请求创建家族协议
   /// <summary>
   /// Badge string from the last RequestFamilyBadge call, in the form "a,b,c". It is applied to the
   /// user and the family only when the reply passes its check.
   /// </summary>
   public string lastEM;
    /// <summary>
    /// User object captured once in the constructor. The create and member callbacks write
    /// family_name and huid into it.
    /// </summary>
    private UserValue mUser;

    /// <summary>
    /// Last task reply that was accepted. RequestRefreshTask reads its first three Task_array
    /// entries, so the task panel must have been opened successfully first.
    /// </summary>
    private FamilyTaskValue taskValue;
    #endregion

    /// <summary>
    /// Allocates the cached objects before registering callbacks. Callbacks that write into
    /// selfFamilyValue, nowTechData.techValue or levelTechData can then run without null checks
    /// even before their first full reply.
    /// </summary>
    public FamilyModel()
    {
        mSocketManager = SocketManager.GetInstance();
        mUser = GlobalModel.GetUser();
        nowFamilyValue = new AllPerFamilyData();
        selfFamilyValue = new FamilyListValue();
		nowTechData = new FamilyTechData();
		nowTechData.techValue = new TechValue();
		levelTechData = new TechValue();
        figureValue = new FamilyBattleTeamAgainstFigureValue();

		#region 心博协议注册

        #region 家族
        // Module 12, commands 1 to 18, covers the core family actions. The type given to
        // RegisterProtocol is the type the paired callback casts response["data"] to, so a change
        // to one must be matched in the other.
        mSocketManager.RegisterProtocol( 12 , 1 , typeof(AllFamilyValue));        mSocketManager.RegisterCallback( 12 , 1, GetAllFamilyCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 2 , typeof(CreateFamilyValue));        mSocketManager.RegisterCallback( 12 , 2, CreateFamilyCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 3 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 3, UpdateDescCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 4 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 4, UpdateInnerDescCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 5 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 5, JoinFamilyCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 6 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 6, ApplyCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 7 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 7, KickMemberCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 8 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 8, GetOutFamilyCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 9 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 9, RefuseCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 10 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 10, CancelJoinCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 11 , typeof(AllFamilyValue));        mSocketManager.RegisterCallback( 12 , 11, FindFamilyCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 12 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 12, FamilySetCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 13 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 13, FamilyBadgeCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 14 , typeof(FamilyListValue));        mSocketManager.RegisterCallback( 12 , 14, GetAllMemberCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 15 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 15, ChangePostCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 16 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 16, ChangeLeaderCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 17 , typeof(FamilyApplyListValue));        mSocketManager.RegisterCallback( 12 , 17, GetAllApplyCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 18 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 18, TanLeaderCallBack , true);

        #endregion
        #region 家族科技

		// Both tech commands answer with FamilyTechValue, so the fetch and donate callbacks read
		// the same curNum, maxNum and listVO fields.
		mSocketManager.RegisterProtocol( 12 , 19 , typeof(FamilyTechValue));        mSocketManager.RegisterCallback( 12 , 19, GetFamilyTechCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 20 , typeof(FamilyTechValue));        mSocketManager.RegisterCallback( 12 , 20, DonateTechCallBack , true);
		
        #endregion
        #region 家族其他

		// Commands 21 to 32 handle history, store, boss, inspire, buying extra tries and rankings.
		mSocketManager.RegisterProtocol( 12 , 21 , typeof(FamilyHistoryValue));        mSocketManager.RegisterCallback( 12 , 21, GetFamilyHistoryCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 22 , typeof(FamilyStoreValue));        mSocketManager.RegisterCallback( 12 , 22, GetFamilyStoreCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 23 , typeof(FamilyStoreValue));        mSocketManager.RegisterCallback( 12 , 23, BuyStoreCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 24 , typeof(FamilyBossValue));        mSocketManager.RegisterCallback( 12 , 24, OpenBossCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 25 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 25, CallBossCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 26 , typeof(FamilyBossInspireValue));        mSocketManager.RegisterCallback( 12 , 26, InspireCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 29 , typeof(ActionResult));        mSocketManager.RegisterCallback( 12 , 29, DecreLiveCallBack , true);
		mSocketManager.RegisterProtocol( 12 , 32 , typeof(FamilyBossTopListValue));        mSocketManager.RegisterCallback( 12 , 32, GetTopListCallBack , true);
		// The module 100 entries (104 to 106) report boss blood, cold time and end rewards. No
		// Request method in this class sends them; only their callbacks handle them.
		mSocketManager.RegisterProtocol( 100 , 104 , typeof(BossBloodValue));        mSocketManager.RegisterCallback( 100 , 104, BossBloodCallBack , true);
		// Registered as plain int. BossColdTimeCallBack still parses data.ToString() rather than
		// casting it.
		mSocketManager.RegisterProtocol( 100 , 105 , typeof(int));        mSocketManager.RegisterCallback( 100 , 105, BossColdTimeCallBack , true);
		mSocketManager.RegisterProtocol( 100 , 106 , typeof(BossEndRewardValue));        mSocketManager.RegisterCallback( 100 , 106, BossEndRewardCallBack , true);
        #endregion
 
        #region 天下
        // Module 15, commands 1 to 10, covers the team battle called Tianxia here: ranking,
        // matchups, sign-up, participants, awards, lineup, reports and starting the fight.
        mSocketManager.RegisterProtocol( 15 , 1 , typeof(FamilyBattleTeamRankValue));        mSocketManager.RegisterCallback( 15 , 1, OpenTianxiaCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 2 , typeof(FamilyBattleTeamAgainstFigureValue));        mSocketManager.RegisterCallback( 15 , 2, GetTianxiaAgainstCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 3 , typeof(ActionResult));        mSocketManager.RegisterCallback( 15 , 3, TianxiaSignCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 4 , typeof(FamilyBattleTeamJoinValue));        mSocketManager.RegisterCallback( 15 , 4, OpenTianxiaJoinerCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 5 , typeof(FamilyBattleTeamAwardValue));        mSocketManager.RegisterCallback( 15 , 5, OpenTianxiaAwardCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 6 , typeof(ActionResult));        mSocketManager.RegisterCallback( 15 , 6, GiveTianxiaAwardCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 7 , typeof(FamilyBattleTeamMemberValue));        mSocketManager.RegisterCallback( 15 , 7, OpenTianxiaRedyCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 8 , typeof(ActionResult));        mSocketManager.RegisterCallback( 15 , 8, TianxiaChangePosCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 9 , typeof(FamilyBattleTeamReportValue));        mSocketManager.RegisterCallback( 15 , 9, OpenTianxiaReportCallBack , true);
		mSocketManager.RegisterProtocol( 15 , 10 , typeof(ActionResult));        mSocketManager.RegisterCallback( 15 , 10, OpenTianxiaWarCallBack , true);
        #endregion
        #region 名城争霸
		// Module 21 covers the city battle. Every request in this group sends a cityid, and the
		// follow-up reloads use nowCityID.
		mSocketManager.RegisterProtocol( 21 , 1 , typeof(FamilyBattleCityInfoBaseValue));        mSocketManager.RegisterCallback( 21 , 1, OpenCityWarCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 2 , typeof(FamilyBattleCityWarInfoValue));        mSocketManager.RegisterCallback( 21 , 2, OpenCityWarAllFamilyCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 3 , typeof(ActionResult));        mSocketManager.RegisterCallback( 21 , 3, GiveTokenCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 4 , typeof(FamilyBattleCityWarOrderValue));        mSocketManager.RegisterCallback( 21 , 4, OpenSelfCityWarCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 5 , typeof(FamilyBattleCityApplyInfoValue));        mSocketManager.RegisterCallback( 21 , 5, OpenCityApplyCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 6 , typeof(ActionResult));        mSocketManager.RegisterCallback( 21 , 6, JoinCityWarCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 7 , typeof(ActionResult));        mSocketManager.RegisterCallback( 21 , 7, CancelJoinCityWarCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 8 , typeof(FamilyBattleCityReportInfoValue));        mSocketManager.RegisterCallback( 21 , 8, OpenCityWarReportCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 9 , typeof(FamilyBattleCityRankingInfoValue));        mSocketManager.RegisterCallback( 21 , 9, OpenCityWarKillCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 10 , typeof(FamilyBattleCityRankingInfoValue));        mSocketManager.RegisterCallback( 21 , 10, OpenCityWarBuildCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 11 , typeof(FamilyBattleCityIncomeInfoValue));        mSocketManager.RegisterCallback( 21 , 11, OpenCityWarEarningCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 12 , typeof(ActionResult));        mSocketManager.RegisterCallback( 21 , 12, GetEarningCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 13 , typeof(FamilyBattleTeamAwardValue));        mSocketManager.RegisterCallback( 21 , 13, OpenCityWarAwardCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 14 , typeof(ActionResult));        mSocketManager.RegisterCallback( 21 , 14, GiveCityWarAwardCallBack , true);
		mSocketManager.RegisterProtocol( 21 , 16 , typeof(ActionResult));        mSocketManager.RegisterCallback( 21 , 16, BuildCityCallBack , true);
        #endregion

        #region 家族神庙
		// Module 16 is split by command number: 1 to 5 temple, 6 and 7 circle, 9 to 11 banquet, 12
		// to 15 tasks.
		mSocketManager.RegisterProtocol( 16 , 1 , typeof(FamilyTempleValue));        mSocketManager.RegisterCallback( 16 , 1, OpenTempleCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 2 , typeof(ActionResult));        mSocketManager.RegisterCallback( 16 , 2, TempleGiveCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 3 , typeof(FamilyRankingValue));        mSocketManager.RegisterCallback( 16 , 3, OpenTempleRankCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 4 , typeof(FamilyTempleCanWarFamilyListValue));        mSocketManager.RegisterCallback( 16 , 4, OpenTempleWarCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 5 , typeof(ActionResult));        mSocketManager.RegisterCallback( 16 , 5, MakeWarToFamilyCallBack , true);
		#endregion
		#region 家族黑曜晶
		mSocketManager.RegisterProtocol( 16 , 6 , typeof(FamilyCircleValue));        mSocketManager.RegisterCallback( 16 , 6, OpenCircleCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 7 , typeof(FamilyCircleValue));        mSocketManager.RegisterCallback( 16 , 7, MakeCircleCallBack , true);
		#endregion
		#region 家族盛宴
		mSocketManager.RegisterProtocol( 16 , 9 , typeof(FamilyBanquetValue));        mSocketManager.RegisterCallback( 16 , 9, OpenBanquetCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 10 , typeof(FamilyBanquetValue));        mSocketManager.RegisterCallback( 16 , 10, GiveBanquetCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 11 , typeof(FamilyBanquetValue));        mSocketManager.RegisterCallback( 16 , 11, GetBanquetCallBack , true);

		#endregion
		#region 家族委托
		mSocketManager.RegisterProtocol( 16 , 12 , typeof(FamilyTaskValue));        mSocketManager.RegisterCallback( 16 , 12, OpenTaskCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 13 , typeof(FamilyTaskValue));        mSocketManager.RegisterCallback( 16 , 13, RefreshTaskCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 14 , typeof(FamilyTaskValue));        mSocketManager.RegisterCallback( 16 , 14, ActivateTaskCallBack , true);
		mSocketManager.RegisterProtocol( 16 , 15 , typeof(FamilyTaskValue));        mSocketManager.RegisterCallback( 16 , 15, FinishTaskCallBack , true);
		#endregion

        #endregion
    }
    #region 家族
    /// <summary>
    /// 向GameServer请求所有家族
    /// </summary>
    public void RequestGetAllFamily( int page)
    {
        // The page limit is familyMaxNum / 10 + 1 in integer division. With 35 families the limit
        // is 4, so page 5 shows the "no more" alert and sends nothing. Before any reply
        // familyMaxNum is 0, so only page 1 or lower passes.
        if(page > familyMaxNum/10+1)
        {
            Alert.Show(XmlModel.GetLanguage("family_nomoreFamily"),string.Empty);
        }else{
            // Only the page number is sent. The reply handler advances page itself.
            ASObject aso = new ASObject ();
            aso ["page_id"] = page;
            mSocketManager.PushMessage(12, 1, aso);
        }
    }

    /// <summary>
    /// 请求所有家族的回调
    /// </summary>
    /// <param name="response">回调数据。</param>
    private void GetAllFamilyCallBack(ASObject response, ASObject request)
    {	
        // Casts data to AllFamilyValue and reads actionResult from it, so the reply must carry
        // that type.
        AllFamilyValue value = response["data"] as AllFamilyValue;
        if (ActionResult.Check(value.actionResult))
        {
            canCreateFamily = value.can_create;
            // A null or empty list skips the page increment, the total update and the
            // getFamilyList notification. A caller that keeps asking for the same page will get it
            // again.
            if(value.listVO!=null&&value.listVO.Length>0)
            {
                page++;
				familyMaxNum = value.total_num;
                NotifyAnObserver("getFamilyList",value.listVO);
            }
        }
    }

    /// <summary>
    /// 请求创建家族
    /// </summary>
    /// <param name="name">家族名字。</param>
    public void RequestCreateFamily(string name)
    {
        // ctype is always 1 and desc is always empty here. The chosen name is kept in familyName
        // for the callback.
        ASObject aso = new ASObject();
        familyName = name;
        aso["ctype"] = 1;
        aso["family_name"] = familyName;
        aso["desc"] = string.Empty;
        mSocketManager.PushMessage(12, 2, aso);
    }
    private void CreateFamilyCallBack(ASObject response, ASObject request)
    {
        CreateFamilyValue value = response["data"] as CreateFamilyValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Applied locally only after success. huid gets the three-number, comma-separated
            // badge form that RequestFamilyBadge also uses, and that string is passed to
            // createFamilySucceed observers.
            mUser.family_name = familyName;
            mUser.huid = "1,1,1";
            NotifyAnObserver("createFamilySucceed",mUser.huid);
        }
    }

    /// <summary>
    /// 请求修改宣言
    /// </summary>
    /// <param name="str">宣言。</param>
    public void RequestUpdateDesc(string str)
    {
        ASObject aso = new ASObject();
        // Held until UpdateDescCallBack so the cached family shows the new text only once the
        // server accepts it.
        strDesc = str;
        aso["desc"] = str;
        mSocketManager.PushMessage(12, 3, aso);
    }
    private string strDesc;
    private void UpdateDescCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Writes the kept text into the cached family, then RefreshSelfFamily re-sends
            // getSelfFamily without another server request.
            selfFamilyValue.familyVO.Desc = strDesc;
            RefreshSelfFamily();
        }
    }

    /// <summary>
    /// 请求修改内部宣言
    /// </summary>
    /// <param name="str">内部宣言。</param>
    public void RequestUpdateInnerDesc(string str)
    {
        // Stored for UpdateInnerDescCallBack, the same way as the public description.
        strInnerDesc = str;
        ASObject aso = new ASObject();
        aso["inner_desc"] = str;
        mSocketManager.PushMessage(12, 4, aso);
    }
    private string strInnerDesc;
    private void UpdateInnerDescCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Same pattern as UpdateDescCallBack, for the internal description.
            selfFamilyValue.familyVO.Inner_desc = strInnerDesc;
            RefreshSelfFamily();
        }
    }

    /// <summary>
    /// 请求加入家族
    /// </summary>
    /// <param name="id">家族id。</param>
    public void RequestJoinFamily(int id)
    {
        ASObject aso = new ASObject();
        // Only the family id is sent. The callback does not check it against nowFamilyValue; it
        // marks whichever family nowFamilyValue holds.
        aso["family_id"] = id;
        mSocketManager.PushMessage(12, 5, aso);
    }
    private void JoinFamilyCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // "1" marks the viewed family as applied to. CancelJoinCallBack puts back an empty
            // string, and changeSelectedFamilyState lets the view redraw either way.
            nowFamilyValue.familyValue.Have_apply = "1";
            NotifyAnObserver("changeSelectedFamilyState",null);
        }
    }

    /// <summary>
    /// 请求同意入会申请
    /// </summary>
    /// <param name="id">申请者id username。</param>
    /// <param name="isAll"> 1为删除的是全部申请,0为指定删除申请.</param>
    public void RequestApply(int id , bool isAll)
    {
        ASObject aso = new ASObject();
        // With isAll the id argument is ignored and apply_id 0 with is_batch 1 is sent. Otherwise
        // the given id goes with is_batch 0.
        if(isAll)
        {
            aso["apply_id"] = 0;
            aso["is_batch"] = 1;
        }else{
            aso["apply_id"] = id;
            aso["is_batch"] = 0;
        }
        mSocketManager.PushMessage(12, 6, aso);
    }
    private void ApplyCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Accepting changes both lists, so the apply list and the member list are both
            // requested again rather than edited locally.
            RequestGetAllApply();
            RequestGetAllMember();
        }
    }

    /// <summary>
    /// 请求踢人
    /// </summary>
    /// <param name="id">踢出去的id</param>
    public void RequestKickMember(int id)
    {
        // Kept for KickMemberSucceed, which removes that member from the cached list once the
        // server agrees.
        kickMemberID = id;
        ASObject aso = new ASObject();
        aso["member_id"] = id;
        mSocketManager.PushMessage(12, 7, aso);
    }
    private int kickMemberID;
    private void KickMemberCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            KickMemberSucceed();
        }
    }
    private void KickMemberSucceed()
    {
        // Rebuilds the member array one slot shorter, copying members in order while skipping
        // kickMemberID. Example: ids [5,7,9] with id 7 kicked give [5,9], and Cur_player drops by
        // one. The listMember.Length - 1 size needs a non-empty list.
        FamilyMemberInfoValue[] array = new FamilyMemberInfoValue[selfFamilyValue.listMember.Length - 1];
        int index = 0;
        for(int i=0;i<selfFamilyValue.listMember.Length;++i)
        {
            if(selfFamilyValue.listMember[i].User_id!=kickMemberID && index<array.Length)
            {
                array[index] = selfFamilyValue.listMember[i];
                ++index;
            }
        }
        selfFamilyValue.familyVO.Cur_player--;
        selfFamilyValue.listMember = array;

        // Re-broadcasts the edited cache instead of asking the server for the member list again.
        RefreshSelfFamily();
    }

    /// <summary>
    /// 请求离开家族
    /// </summary>
    public void RequestGetOutFamily()
    {
        // No payload; the server identifies the player from the session.
        mSocketManager.PushMessage(12, 8, null);
    }
    private void GetOutFamilyCallBack(ASObject response, ASObject request)
    {
        // Passes the whole response to ActionResult.Check and changes no local state afterwards.
        if (ActionResult.Check(response))
        {

        }
    }

    /// <summary>
    /// 请求拒绝入会申请
    /// </summary>
    /// <param name="id">申请的id username。</param>
    /// <param name="isAll"> 1为删除的是全部申请,0为指定删除申请.</param>
    public void RequestRefuse(int id , bool isAll)
    {
        ASObject aso = new ASObject();
        // Same batch rule as RequestApply: isAll sends apply_id 0 with is_batch 1.
        if (isAll)
        {
            aso["apply_id"] = 0;
            aso["is_batch"] = 1;
        }
        else
        {
            aso["apply_id"] = id;
            aso["is_batch"] = 0;
        }
        mSocketManager.PushMessage(12, 9, aso);
    }
    private void RefuseCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Refusing does not change membership, so only the apply list is reloaded.
            RequestGetAllApply();
        }
    }

    /// <summary>
    /// 请求取消加入家族
    /// </summary>
    /// <param name="id">家族id。</param>
    public void RequestCancelJoin(int id)
    {
        ASObject aso = new ASObject();
        aso["family_id"] = id;
        mSocketManager.PushMessage(12, 10, aso);
    }
    private void CancelJoinCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Clears the applied marker set by JoinFamilyCallBack so the viewed family shows as
            // not applied.
            nowFamilyValue.familyValue.Have_apply = string.Empty;
            NotifyAnObserver("changeSelectedFamilyState",null);
        }
    }

    /// <summary>
    /// 请求搜索家族
    /// </summary>
    /// <param name="name">搜索框的内容 名称模糊匹配。</param>
    public void RequestFindFamily(string name)
    {
        ASObject aso = new ASObject();
        // Matching is done by the server on the name text. This request does not touch page or
        // familyMaxNum.
        aso["family_name"] = name;
        mSocketManager.PushMessage(12, 11, aso);
    }
    private void FindFamilyCallBack(ASObject response, ASObject request)
    {
        AllFamilyValue value = response["data"] as AllFamilyValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Search results use their own observer key and leave the paging fields alone, so the
            // paged list stays intact behind a search.
            NotifyAnObserver("findFamilySucceed",value.listVO);
        }
    }

    /// <summary>
    /// 请求设置家族加入条件
    /// </summary>
    /// <param name="type">0自由 1不允许 2条件</param>
    /// <param name="level">最小等级。</param>
    public void RequestFamilySet(int type , int level)
    {
        // Both values are stored so the callback can write them into the cached family. Per the
        // doc comment, type 0 is free, 1 is closed and 2 is conditional with a minimum level.
        setType = type;
        setLevel = level;
        ASObject aso = new ASObject();
        aso["setid"] = type;
        aso["setlv"] = level;
        mSocketManager.PushMessage(12, 12, aso);
    }
    private int setType;
    private int setLevel;
    private void FamilySetCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Only the cache is updated. There is no RefreshSelfFamily here, so observers learn of
            // the new setting only on the next getSelfFamily broadcast.
            selfFamilyValue.familyVO.Is_check = setType;
            selfFamilyValue.familyVO.Check_lv = setLevel;
        }
    }

    /// <summary>
    /// 请求设置徽记
    /// </summary>
    /// <param name="str">三个位置，逗号分隔。</param>
    public void RequestFamilyBadge(string str)
    {
        ASObject aso = new ASObject();
        // The string must hold at least three comma-separated integers. Fewer parts make array
        // indexing throw, and non-numeric parts make int.Parse throw, both before anything is
        // sent. Example: "2,5,1" sends pos1 2, pos2 5 and pos3 1.
        string[] array = str.Split(',');
        aso["pos1"] = int.Parse(array[0]);
        aso["pos2"] = int.Parse(array[1]);
        aso["pos3"] = int.Parse(array[2]);
        lastEM = str;
        mSocketManager.PushMessage(12, 13, aso);
    }
    private void FamilyBadgeCallBack(ASObject response, ASObject request)
    {
        // Checks the response itself. On success it closes the badge popup, writes the kept string
        // into the global user and the cached family, asks CityModel to re-request building info,
        // and re-broadcasts the family.
        if (ActionResult.Check(response))
        {
            FamilyChangeIconPopup.Hide();
            GlobalModel.GetUser().huid = lastEM;
            selfFamilyValue.familyVO.Huid = lastEM;
            ModelManager.GetModel<CityModel>().RequsetBuildingInfo();
            RefreshSelfFamily();
        }
    }

    /// <summary>
    /// 请求家族成员信息
    /// </summary>
    public void RequestGetAllMember()
    {
        mSocketManager.PushMessage(12, 14, null);
    }
    /// <summary>
    /// Serves both real server replies and RefreshSelfFamily's synthetic ones, so it must not
    /// assume a request object; request is null in the synthetic case.
    /// </summary>
    private void GetAllMemberCallBack(ASObject response, ASObject request)
    {
        FamilyListValue value = response["data"] as FamilyListValue;
        // The cache is replaced before the check, so a failed reply still becomes selfFamilyValue.
        // Only the user fields and the notification wait for success.
        selfFamilyValue = value;
        if (ActionResult.Check(value.actionResult))
        {
            // Keeps the user's family name and badge in step with whatever family data was just
            // accepted or re-broadcast.
            mUser.family_name = value.familyVO.Name;
            mUser.huid = value.familyVO.Huid;
            NotifyAnObserver("getSelfFamily",value);
        }
    }
    /// <summary>
    /// Wraps the cached family as "data" and runs it through GetAllMemberCallBack. Local edits then
    /// reach observers through the usual getSelfFamily path. The notification still depends on the
    /// cached actionResult passing the check.
    /// </summary>
    private void RefreshSelfFamily()
    {
        ASObject aso = new ASObject();
        aso["data"]=selfFamilyValue;
        GetAllMemberCallBack(aso,null);
    }

    /// <summary>
    /// 请求修改职位
    /// </summary>
    /// <param name="type">0副团 1精英。</param>
    /// <param name="id">对象id。</param>
    public void RequestChangePost(int type,int id)
    {
        // Type and target are kept for the callback, because the reply is a bare ActionResult that
        // does not repeat them.
        changeType = type;
        changeID = id;
        ASObject aso = new ASObject();
        aso["type"] = type;
        aso["member_id"] = id;
        mSocketManager.PushMessage(12, 15, aso);
    }
    private int changeType;
    private int changeID;
    private void ChangePostCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Every member whose User_id matches changeID is updated. Type 0 sets Family_place 3
            // and type 1 sets 2. Any other type leaves the member unchanged but still triggers a
            // refresh.
            for(int i=0;i<selfFamilyValue.listMember.Length;++i)
            {
                if (changeID == selfFamilyValue.listMember[i].User_id)
                {
                    if (changeType == 0)//副团长
                    {
                        selfFamilyValue.listMember[i].Family_place = 3;
                    }else if(changeType==1)//精英
                    {
                        selfFamilyValue.listMember[i].Family_place = 2;
                    }
                    
                }
            }
            RefreshSelfFamily();
        }
    }

    /// <summary>
    /// 请求族长权限转让
    /// </summary>
    /// <param name="id">对象id。</param>
    public void RequestChangeLeader(int id)
    {
        // Kept so the callback knows who took over.
        changeLeaderID = id;
        ASObject aso = new ASObject();
        aso["member_id"] = id;
        mSocketManager.PushMessage(12, 16, aso);
    }
    private int changeLeaderID;
    private void ChangeLeaderCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // One pass: the new leader gets Family_place 1 and becomes owner_id and owner_name,
            // and the current player, found by global user id, gets place 3. That is the same code
            // ChangePostCallBack uses for type 0. Everyone else keeps their place.
            for(int i=0;i<selfFamilyValue.listMember.Length;++i)
            {
                if(changeLeaderID == selfFamilyValue.listMember[i].User_id)
                {   
                    selfFamilyValue.listMember[i].Family_place = 1;
                    selfFamilyValue.familyVO.Owner_id=changeLeaderID.ToString();
                    selfFamilyValue.familyVO.Owner_name=selfFamilyValue.listMember[i].Nickname;
                }else if(GlobalModel.GetUser().id == selfFamilyValue.listMember[i].User_id)
                {
                    selfFamilyValue.listMember[i].Family_place = 3;
                }
            }
            RefreshSelfFamily();
        }
    }

    /// <summary>
    /// 请求家族申请列表
    /// </summary>
    public void RequestGetAllApply()
    {
        mSocketManager.PushMessage(12, 17, null);
    }
    private void GetAllApplyCallBack(ASObject response, ASObject request)
    {
        FamilyApplyListValue value = response["data"] as FamilyApplyListValue;
        // The whole FamilyApplyListValue goes to getAllApply observers. Nothing from it is cached
        // here.
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("getAllApply",value);
        }
    }

    /// <summary>
    /// 请求弹劾族长
    /// </summary>
    public void RequestTanLeader()
    {
        mSocketManager.PushMessage(12, 18, null);
    }
    private void TanLeaderCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        // Calls Check with a second argument of true and takes no further action on success.
        if (ActionResult.Check(value,true))
        {

        }
    }
    #endregion

	#region 家族科技
	/// <summary>
	/// 请求家族科技信息
	/// </summary>
	public void RequestGetFamilyTech()
	{
		mSocketManager.PushMessage(12, 19, null);
	}
	private void GetFamilyTechCallBack(ASObject response, ASObject request)
	{
		// On success the donation counters and the level tech entry are updated before getAllTech
		// observers receive the list. A view reading donateCurNum during that notification
		// therefore sees the new value.
		FamilyTechValue value = response["data"] as FamilyTechValue;
		if (ActionResult.Check(value.actionResult))
        {
            donateCurNum = value.curNum;
            donateMaxNum = value.maxNum;
            setLevelTechData(value.listVO);
            NotifyAnObserver("getAllTech",value.listVO);
        }
	}

	/// <summary>
	/// 请求捐献科技
	/// </summary>
	public void RequestDonateTech(int tid , int num)
	{
		ASObject aso = new ASObject();
		// tid picks the tech and devote_num the amount donated.
		aso["tid"] = tid;
		aso["devote_num"] = num;
		mSocketManager.PushMessage(12, 20, aso);
	}
	private void DonateTechCallBack(ASObject response, ASObject request)
	{
		FamilyTechValue value = response["data"] as FamilyTechValue;
		if (ActionResult.Check(value.actionResult))
        {
            // The success path goes in this order: counters, family level via setLevelTechData,
            // hiding the donate popup, announcing techLevelUp for the selected tech, then the
            // success toast.
            donateCurNum = value.curNum;
            donateMaxNum = value.maxNum;
            setLevelTechData(value.listVO);
            FamilyTechPopup.Hide();
            CheckIfTechLevelUp(value.listVO);
			LabelAlert.Show(XmlModel.GetLanguage("family_techSuccess"));
        }else{
			// On failure the flag is raised and the full tech list is fetched again, so
			// GetFamilyTechCallBack repopulates the counters and list from the server.
			isNeedResetTechPopup = true;
			RequestGetFamilyTech();
		}
	}

	/// <summary>
	/// Scans every entry for tid 19000101. When its lv differs from the cached one, that lv becomes
	/// the family level and the family is re-broadcast. Example: cached lv 3 and reply lv 4 set
	/// Level to 4 and send getSelfFamily. The entry is cached in either case.
	/// </summary>
	private void setLevelTechData(TechValue[] list)
	{
		for(int i=0;i<list.Length;++i)
		{
			if(list[i].tid == 19000101)
			{	
				if(levelTechData.lv != list[i].lv)
				{
					selfFamilyValue.familyVO.Level = list[i].lv;
					RefreshSelfFamily();
				}
				levelTechData = list[i];
			}
		}
	}
	/// <summary>
	/// Announces techLevelUp for each entry whose tid matches the selected tech, whether or not its
	/// lv changed. The observer receives that entry.
	/// </summary>
	private void CheckIfTechLevelUp(TechValue[] list)
	{
		for(int i=0;i<list.Length;++i)
		{
			if(list[i].tid == nowTechData.techValue.tid)
			{
				NotifyAnObserver("techLevelUp",list[i]);
			}

		}
	}
	#endregion

    #region 家族其他
	/// <summary>
	/// 请求家族事件
	/// </summary>
	public void RequestGetFamilyHistory()
	{
		mSocketManager.PushMessage(12, 21, null);
    }
    private void GetFamilyHistoryCallBack(ASObject response, ASObject request)
    {
        // History is passed straight to getAllHistory observers and not cached.
        FamilyHistoryValue value = response["data"] as FamilyHistoryValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("getAllHistory",value);
        }
    }

	/// <summary>
	/// 请求家族商店
	/// </summary>
	public void RequestGetFamilyStore()
	{
		mSocketManager.PushMessage(12, 22, null);
    }
    private void GetFamilyStoreCallBack(ASObject response, ASObject request)
    {
        FamilyStoreValue value = response["data"] as FamilyStoreValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Contribution is taken from every successful store reply so other code can read the
            // current balance.
            crontribute = value.crontribute;
            NotifyAnObserver("getAllStore",value);
        }
    }

	/// <summary>
	/// 请求购买商品
	/// </summary>
	public void RequestBuyStore(int id , int num)
	{
		ASObject aso = new ASObject();
		aso["item_id"] = id;
		aso["num"] = num;
		// item_id and num describe the purchase. The reply carries the full store state.
		mSocketManager.PushMessage(12, 23, aso);
    }
    private void BuyStoreCallBack(ASObject response, ASObject request)
    {
        FamilyStoreValue value = response["data"] as FamilyStoreValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Reuses the getAllStore key, so the store view redraws from the post-purchase data
            // the same way it does on open.
            crontribute = value.crontribute;
            NotifyAnObserver("getAllStore",value);
        }
    }

	/// <summary>
	/// 请求boss信息
	/// </summary>
	public void RequestOpenBoss()
	{
		mSocketManager.PushMessage(12, 24, null);
    }
    /// <summary>
    /// Null until the first successful 12/24 reply. The blood and cold-time handlers return early
    /// while it is null.
    /// </summary>
    FamilyBossValue bossValue;
    private void OpenBossCallBack(ASObject response, ASObject request)
    {
        FamilyBossValue value = response["data"] as FamilyBossValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Cached so inspire, blood and cold-time updates can patch it and re-broadcast through
            // RefreshBoss.
            bossValue = value;
            NotifyAnObserver("openBoss",value.bossVO);
        }
    }
    /// <summary>
    /// Same wrapping trick as RefreshSelfFamily: the cached reply goes back through
    /// OpenBossCallBack, which sends openBoss again if its actionResult passes.
    /// </summary>
    private void RefreshBoss()
    {
        ASObject aso = new ASObject();
        aso["data"]=bossValue;
        OpenBossCallBack(aso,null);
    }

	/// <summary>
    /// 请求召唤boss
    /// </summary>
    public void RequestCallBoss()
    {
        mSocketManager.PushMessage(12, 25, null);
    }
    private void CallBossCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // A successful summon reloads the boss rather than patching the cache.
            RequestOpenBoss();
        }
    }

	/// <summary>
	/// 请求鼓舞
	/// </summary>
	public void RequestInspire(int type)
	{
		ASObject aso = new ASObject();
		aso["type"] = type;
		mSocketManager.PushMessage(12, 26, aso);
    }
    private void InspireCallBack(ASObject response, ASObject request)
    {
        FamilyBossInspireValue value = response["data"] as FamilyBossInspireValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Both outcomes need the reply to pass its check. Only Suc_flag 1 changes state:
            // Ht_add rises by 10 and Inspir_proc by 1, for example Ht_add 20 becomes 30, before
            // the boss is re-broadcast.
            if(value.Suc_flag==1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("worldboss_bossInspireSuccess"));
                bossValue.bossVO.Ht_add+=10;
                bossValue.bossVO.Inspir_proc++;
                RefreshBoss();
            }else{
                LabelAlert.Show(XmlModel.GetLanguage("worldboss_bossInspireFail"));
            }
        }
    }

    /// <summary>
    /// 请求购买宝物次数
    /// </summary>
    public void RequestDecreLive()
    {
        mSocketManager.PushMessage(12, 29, null);
    }
    private void DecreLiveCallBack(ASObject response, ASObject request)
    {   
        ActionResult value = response["data"] as ActionResult;
        // A result of 0 with msg "12_92" still notifies buyBossLive and returns before
        // ActionResult.Check runs. Any other reply notifies only if it passes the check.
        if(value.result==0 && value.msg == "12_92")
        {
            NotifyAnObserver("buyBossLive",null);
            return;
        }
        if (ActionResult.Check(value))
        {
           NotifyAnObserver("buyBossLive",null);
        }
    }

	/// <summary>
	/// 请求boss排行
	/// </summary>
	public void RequestGetTopList()
	{
		mSocketManager.PushMessage(12, 32, null);
    }
    private void GetTopListCallBack(ASObject response, ASObject request)
    {
        FamilyBossTopListValue value = response["data"] as FamilyBossTopListValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openBossRank",value);
        }
    }

	/// <summary>
	/// boss血量
	/// </summary>
    private void BossBloodCallBack(ASObject response, ASObject request)
    {
        BossBloodValue value = response["data"] as BossBloodValue;
        // The cast runs before this guard, but nothing is read from the value until bossValue
        // exists.
        if(bossValue==null){return;}
        // Compares the hitter's NickName with the current user's nickname. The player's own hits
        // trigger a full boss reload, while other players' hits only patch Boss_hp in the cache.
        // In both cases showBossHurt follows.
        if(value.NickName==GlobalModel.GetUser().nickname)
        {
            RequestOpenBoss();
        }else{
            bossValue.bossVO.Boss_hp = value.Hp;
            RefreshBoss();
        }
        NotifyAnObserver("showBossHurt",value);
    }

    private void BossColdTimeCallBack(ASObject response, ASObject request)
    {
        // Parses the data's string form as an int, which throws if the text is not numeric. That
        // happens before the null guard.
        int value = int.Parse(response["data"].ToString());
        if(bossValue==null){return;}
        bossValue.bossVO.Cold_time = value;
        RefreshBoss();
    }

    private void BossEndRewardCallBack(ASObject response, ASObject request)
    {
        // No ActionResult check here. The reward goes to showBossEnd and the boss is reloaded,
        // whether or not bossValue exists yet.
        BossEndRewardValue value = response["data"] as BossEndRewardValue;
        NotifyAnObserver("showBossEnd",value);
        RequestOpenBoss();
    }
	#endregion

    #region 天下
	/// <summary>
	/// 请求天下信息
	/// </summary>
	public void RequestOpenTianxia()
	{
		mSocketManager.PushMessage(15, 1, null);
    }
    private void OpenTianxiaCallBack(ASObject response, ASObject request)
    {
        // Sends the whole ranking reply to openTianxia observers without caching it.
        FamilyBattleTeamRankValue value = response["data"] as FamilyBattleTeamRankValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openTianxia",value);
        }
    }

	/// <summary>
	/// 请求天下对阵列表
	/// </summary>
	public void RequestOpenTianxiaAgainst()
	{
		mSocketManager.PushMessage(15, 2, null);
		
    }
    /// <summary>
    /// Fetching the matchups is the first step of two. The figure data is cached and the report is
    /// requested, and the openTianxiaAgainst notification comes only from the report callback.
    /// </summary>
    private void GetTianxiaAgainstCallBack(ASObject response, ASObject request)
    {
        FamilyBattleTeamAgainstFigureValue value = response["data"] as FamilyBattleTeamAgainstFigureValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Casts the same data object again; figureValue ends up holding the same reply as
            // value.
            figureValue = response["data"] as FamilyBattleTeamAgainstFigureValue;
            RequestOpenTianxiaReport();
        }
    }

	/// <summary>
	/// 请求天下报名
	/// </summary>
	public void RequestTianxiaSign()
	{
		mSocketManager.PushMessage(15, 3, null);
		
    }
    private void TianxiaSignCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // After signing up, both the overview and the lineup are reloaded, since both now
            // include the player.
            RequestOpenTianxia();
            RequestTianxiaRedy();
        }
    }

	/// <summary>
	/// 请求获取参战人员信息
	/// </summary>
	public void RequestTianxiaJoiner()
	{
		mSocketManager.PushMessage(15, 4, null);
    }
    private void OpenTianxiaJoinerCallBack(ASObject response, ASObject request)
    {
        // Participant data goes straight to openTianxiaJoiner observers and is not cached.
        FamilyBattleTeamJoinValue value = response["data"] as FamilyBattleTeamJoinValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openTianxiaJoiner",value);
        }
    }

	/// <summary>
	/// 天下战功领取信息（获取领取奖品）
	/// </summary>
	public void RequestTianxiaAward()
	{
		mSocketManager.PushMessage(15, 5, null);
    }
    private void OpenTianxiaAwardCallBack(ASObject response, ASObject request)
    {
        FamilyBattleTeamAwardValue value = response["data"] as FamilyBattleTeamAwardValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openTianxiaAward",value);
        }
    }

	/// <summary>
	/// 天下战功领取（领取奖品）
	/// </summary>
	public void RequestGiveTianxiaAward(int id)
	{
		ASObject aso = new ASObject();
		// The user id whose award is claimed.
		aso["userid"] = id;
		mSocketManager.PushMessage(15, 6, aso);
    }
    private void GiveTianxiaAwardCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Reloads the award list so the claimed entry's state comes from the server.
            RequestTianxiaAward();
        }
    }

	/// <summary>
	/// 天下出战整备
	/// </summary>
	public void RequestTianxiaRedy()
	{
		mSocketManager.PushMessage(15, 7, null);
    }
    /// <summary>
    /// Cached lineup. List_troupe holds placed members with a Pos and List_register holds signed-up
    /// members not placed. TianxiaChangePosCallBack edits both arrays locally and re-broadcasts
    /// through RefreshBattleMember.
    /// </summary>
    FamilyBattleTeamMemberValue battleTeamMemberValue;
    private void OpenTianxiaRedyCallBack(ASObject response, ASObject request)
    {
        FamilyBattleTeamMemberValue value = response["data"] as FamilyBattleTeamMemberValue;
        if (ActionResult.Check(value.actionResult))
        {
            battleTeamMemberValue = value;
            NotifyAnObserver("openTianxiaRedy",value);
        }
    }
    /// <summary>
    /// The last change-position request's member id, target position and mode, kept because the
    /// reply is a bare ActionResult. The Find helpers all read these fields.
    /// </summary>
    int mOldId ;
    int mNewPos ;
    int mFlag ;
	/// <summary>
	/// 天下员工调整
	/// </summary>
	public void RequestTianxiaChangePos(int oldID,int newPos,int flag)
	{
        // Stored before sending, so a second request before the first reply would overwrite what
        // the callback applies.
        mOldId = oldID;
        mNewPos = newPos;
        mFlag = flag;
		ASObject aso = new ASObject();
		aso["oldUserid"] = oldID;
		aso["chargNewPos"] = newPos;
		aso["flag"] = flag;
		mSocketManager.PushMessage(15, 8, aso);
    }
    private void TianxiaChangePosCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
            // Mode 1 moves a placed member to another position. If someone already holds mNewPos
            // they swap: A at 2 moving to 5 where B sits leaves B at 2 and A at 5. oldPos must be
            // read, and B updated, before A's Pos changes, or FindMemberByPos would find A.
            if(mFlag==1)
            {
                if(FindMemberByPos() != null)
                {
                    int oldPos = FindMemberById().Pos;
                    FindMemberByPos().Pos = oldPos;
                    FindMemberById().Pos = mNewPos;
                }else{
                    FindMemberById().Pos = mNewPos;
                }
                RefreshBattleMember();
            }
            if(mFlag == 2)
            {
                // Mode 2 moves a placed member back to the register. Pos is reset to 0, and the
                // member is appended to List_register; a null register becomes a one-element
                // array.
                FindMemberById().Pos = 0;
                int arrayLength = 0;
                if(battleTeamMemberValue.List_register==null)
                {
                    arrayLength = 1;
                }else{
                    arrayLength = battleTeamMemberValue.List_register.Length+1;
                }
                BattleTeamMemberListValue[] array = new BattleTeamMemberListValue[arrayLength];
                for(int i=0;i<arrayLength-1;++i)
                {
                    array[i] = battleTeamMemberValue.List_register[i];
                }
                array[arrayLength-1] = FindMemberById();
                battleTeamMemberValue.List_register = array;

                int deleteCount = 0;
                // Rebuilds the troupe one shorter while skipping mOldId. Example: ids [4,6,8] with
                // mOldId 6: i=0 copies 4, i=1 sees 6, so deleteCount becomes 1 and troupe[2] (8)
                // is copied, giving [4,8].
                BattleTeamMemberListValue[] array1 = new BattleTeamMemberListValue[battleTeamMemberValue.List_troupe.Length-1];
                for(int i=0;i<array1.Length;++i)
                {
                    if(battleTeamMemberValue.List_troupe[i].User_id!=mOldId)
                    {
                        array1[i] = battleTeamMemberValue.List_troupe[i+deleteCount];
                    }else{
                        deleteCount++;
                        array1[i] = battleTeamMemberValue.List_troupe[i+deleteCount] ;
                    }
                }
                battleTeamMemberValue.List_troupe = array1;
                RefreshBattleMember();
            }
            if(mFlag == 3)
            {
                // Mode 3 moves a registered member into the troupe at mNewPos. This branch covers
                // an empty target slot: the register shrinks by one using the same skip-copy and
                // the troupe grows by one.
                if(FindMemberByPos()==null)
                {
                    int deleteCount;
                    deleteCount = 0;
                    BattleTeamMemberListValue[] array = new BattleTeamMemberListValue[battleTeamMemberValue.List_register.Length-1];
                    for(int i = 0;i<array.Length;++i)
                    {
                        if(battleTeamMemberValue.List_register[i].User_id!=mOldId)
                        {
                            array[i] = battleTeamMemberValue.List_register[i+deleteCount];
                        }else{
                            deleteCount++;
                            array[i] = battleTeamMemberValue.List_register[i+deleteCount];
                        }
                    }
                    BattleTeamMemberListValue[] array1 = new BattleTeamMemberListValue[battleTeamMemberValue.List_troupe.Length+1];
                    for(int i=0;i<array1.Length-1;++i)
                    {
                        array1[i] = battleTeamMemberValue.List_troupe[i];
                    }
                    // FindMemberByIDInRegister must run while List_register is still the old
                    // array, which is assigned only a few lines later, or the moved member would
                    // not be found.
                    array1[array1.Length-1] = FindMemberByIDInRegister();
                    array1[array1.Length-1].Pos = mNewPos;

                    battleTeamMemberValue.List_register = array;
                    battleTeamMemberValue.List_troupe = array1;
                    RefreshBattleMember();
                }else{
                    {
                        // Target slot occupied: the moved member and the occupant trade lists, so
                        // both arrays keep their length. The register copies its entries while
                        // skipping mOldId into all but the last slot, which gets the displaced
                        // troupe member.
                        int deleteCount;
                        deleteCount = 0;
                        BattleTeamMemberListValue[] array = new BattleTeamMemberListValue[battleTeamMemberValue.List_register.Length];
                        for(int i = 0;i<array.Length-1;++i)
                        {
                            if(battleTeamMemberValue.List_register[i].User_id!=mOldId)
                            {
                                array[i] = battleTeamMemberValue.List_register[i+deleteCount];
                            }else{
                                deleteCount++;
                                array[i] = battleTeamMemberValue.List_register[i+deleteCount];
                            }
                        }
                        // Looks up the occupant while its Pos still equals mNewPos. Any later
                        // lookup would also match the newly placed member.
                        array[array.Length-1] = FindMemberByPosInRegister();

                        int deleteCount1;
                        deleteCount1 = 0;
                        // Copies the troupe while skipping the entry at mNewPos, then appends the
                        // registered member with Pos mNewPos. The displaced member's Pos is
                        // cleared to 0 only after both loops, because the loops identify it by
                        // that Pos.
                        BattleTeamMemberListValue[] array1 = new BattleTeamMemberListValue[battleTeamMemberValue.List_troupe.Length];
                        for(int i=0;i<array1.Length-1;++i)
                        {
                            if(battleTeamMemberValue.List_troupe[i].Pos == mNewPos)
                            {
                                deleteCount1++;
                            }
                            array1[i] = battleTeamMemberValue.List_troupe[i+deleteCount1];
                        }
                        array1[array1.Length-1] = FindMemberByIDInRegister();
                        array1[array1.Length-1].Pos = mNewPos;
                        //交换位置
                        array[array.Length-1].Pos = 0;
                        battleTeamMemberValue.List_register = array;
                        battleTeamMemberValue.List_troupe = array1;
                        RefreshBattleMember();
                    }
                }
            }
            
        }else{
            // When the server rejects the change, the cached lineup is re-broadcast unchanged.
            RefreshBattleMember();
        }
    }
    /// <summary>
    /// Sends the cached lineup back through OpenTianxiaRedyCallBack so openTianxiaRedy fires again,
    /// if the cached actionResult still passes.
    /// </summary>
    private void RefreshBattleMember()
    {
        ASObject aso = new ASObject();
        aso["data"] = battleTeamMemberValue;
        OpenTianxiaRedyCallBack(aso,null);
    }
    /// <summary>
    /// First troupe entry whose User_id equals mOldId, or null. Mode 1 and mode 2 use its result
    /// without a null check.
    /// </summary>
    private BattleTeamMemberListValue FindMemberById()
    {
        for(int i=0;i<battleTeamMemberValue.List_troupe.Length;++i)
        {
            if(battleTeamMemberValue.List_troupe[i].User_id == mOldId)
            {
                return battleTeamMemberValue.List_troupe[i];
            }
        }
        return null;
    }
    /// <summary>
    /// First troupe entry sitting at mNewPos, or null. Mode 1 calls it twice, so the second call
    /// depends on no Pos having changed in between.
    /// </summary>
    private BattleTeamMemberListValue FindMemberByPos()
    {
        for(int i=0;i<battleTeamMemberValue.List_troupe.Length;++i)
        {
            if(battleTeamMemberValue.List_troupe[i].Pos == mNewPos)
            {
                return battleTeamMemberValue.List_troupe[i];
            }
        }
        return null;
    }

    private BattleTeamMemberListValue FindMemberByIDInRegister()
    {
        for(int i=0;i<battleTeamMemberValue.List_register.Length;++i)
        {
            if(battleTeamMemberValue.List_register[i].User_id == mOldId)
            {
                return battleTeamMemberValue.List_register[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Scans List_troupe, the same way FindMemberByPos does, for the first entry at mNewPos.
    /// </summary>
    private BattleTeamMemberListValue FindMemberByPosInRegister()
    {
        for(int i=0;i<battleTeamMemberValue.List_troupe.Length;++i)
        {
            if(battleTeamMemberValue.List_troupe[i].Pos == mNewPos)
            {
                return battleTeamMemberValue.List_troupe[i];
            }
        }
        return null;
    }
	/// <summary>
	/// 天下对阵结果信息
	/// </summary>
	public void RequestOpenTianxiaReport()
	{
		mSocketManager.PushMessage(15, 9, null);
    }
    private void OpenTianxiaReportCallBack(ASObject response, ASObject request)
    {
        FamilyBattleTeamReportValue value = response["data"] as FamilyBattleTeamReportValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Bundles the cached figureValue with this report, so the view gets both halves
            // together. If 15/2 was never answered, figureValue is still the empty object from the
            // constructor.
            FamilyTianxiaAgainstData module = new FamilyTianxiaAgainstData();
            module.figureValue = figureValue;
            module.reportValue = response["data"] as FamilyBattleTeamReportValue;
            NotifyAnObserver("openTianxiaAgainst",module);
        }
    }

	/// <summary>
	/// 请求开战天下会
	/// </summary>
	public void RequestOpenTianxiaWar()
	{
		mSocketManager.PushMessage(15, 10, null);
    }
    private void OpenTianxiaWarCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			// An empty msg ends the flow. Any other msg is handed to BattleModel.RequestBattleKey
			// with true to continue into battle.
			if(value.msg==string.Empty)
			{
				return;
			} else{
				ModelManager.GetModel<BattleModel>().RequestBattleKey(value.msg,true);
			}
        }
    }
    #endregion

	#region 名城争霸
	/// <summary>
	/// 请求某城市信息
	/// </summary>
	public void RequestOpenCityWar(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 1, aso);
    }
    private void OpenCityWarCallBack(ASObject response, ASObject request)
    {
        FamilyBattleCityInfoBaseValue value = response["data"] as FamilyBattleCityInfoBaseValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Only the List_vo part reaches observers. The earning callback also uses the
            // openCityWar key.
            NotifyAnObserver("openCityWar",value.List_vo);
        }
    }

	/// <summary>
	/// 请求某城市全部报名家族信息
	/// </summary>
	public void RequestOpenCityWarAllFamily(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 2, aso);
    }
    private void OpenCityWarAllFamilyCallBack(ASObject response, ASObject request)
    {
		FamilyBattleCityWarInfoValue value = response["data"] as FamilyBattleCityWarInfoValue;
        if (ActionResult.Check(value.actionResult))
        {
            // The self-ranking callback sends its list under this same openCityWarAll key, so one
            // observer handles both views.
            NotifyAnObserver("openCityWarAll",value.List_vo);
        }
    }

	/// <summary>
	/// 请求某城市为指定家族发放名声
	/// </summary>
	public void RequestGiveToken(int id , int num)
	{
		ASObject aso = new ASObject();
		// The id goes out as cityid together with the amount, num.
		aso["cityid"] = id;
		aso["num"] = num;
		mSocketManager.PushMessage(21, 3, aso);
    }
    private void GiveTokenCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			// The reload uses nowCityID, not the id passed to RequestGiveToken, so the list shown
			// follows nowCityID.
			RequestOpenCityWarAllFamily(nowCityID);
        }
    }

	/// <summary>
	/// 请求城市本方报名排名信息
	/// </summary>
	public void RequestOpenSelfCityWar(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 4, aso);
    }
    private void OpenSelfCityWarCallBack(ASObject response, ASObject request)
    {
        FamilyBattleCityWarOrderValue value = response["data"] as FamilyBattleCityWarOrderValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openCityWarAll",value.List_vo);
        }
    }

	/// <summary>
	/// 请求名城大会报名出战信息
	/// </summary>
	public void RequestOpenCityApply(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 5, aso);
    }
    private void OpenCityApplyCallBack(ASObject response, ASObject request)
    {
        FamilyBattleCityApplyInfoValue value = response["data"] as FamilyBattleCityApplyInfoValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openCityRedy",value.List_vo);
        }
    }

	/// <summary>
	/// 请求名城大会报名
	/// </summary>
	public void RequestJoinCityWar(int id , int mainload)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		// mainload is sent unchanged beside the city id.
		aso["mainload"] = mainload;
		mSocketManager.PushMessage(21, 6, aso);
    }
    private void JoinCityWarCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			// Joining and cancelling both reload the apply view for nowCityID.
			RequestOpenCityApply(nowCityID);
        }
    }

	/// <summary>
	/// 请求名城大会撤下出战
	/// </summary>
	public void RequestCancelJoinCityWar(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 7, aso);
    }
    private void CancelJoinCityWarCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			RequestOpenCityApply(nowCityID);
        }
    }

	/// <summary>
	/// 请求名城大会战报
	/// </summary>
	public void RequestOpenCityWarReport(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 8, aso);
    }
    private void OpenCityWarReportCallBack(ASObject response, ASObject request)
    {
		FamilyBattleCityReportInfoValue value = response["data"] as FamilyBattleCityReportInfoValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openCityReport",value.List_vo);
        }
    }

	/// <summary>
	/// 请求名城大会击杀榜
	/// </summary>
	public void RequestOpenCityWarKill(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 9, aso);
    }
    private void OpenCityWarKillCallBack(ASObject response, ASObject request)
    {
        FamilyBattleCityRankingInfoValue value = response["data"] as FamilyBattleCityRankingInfoValue;
        if (ActionResult.Check(value.actionResult))
        {
            // Kill and build rankings send the whole ranking value, not just List_vo, under
            // separate keys.
            NotifyAnObserver("openCityKillBang",value);
        }
    }

	/// <summary>
	/// 请求名城大会修建榜
	/// </summary>
	public void RequestOpenCityWarBuild(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 10, aso);
	}
	private void OpenCityWarBuildCallBack(ASObject response, ASObject request)
	{
		FamilyBattleCityRankingInfoValue value = response["data"] as FamilyBattleCityRankingInfoValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openCityBuildBang",value);
        }
	}

	/// <summary>
	/// 请求名城大会产出信息
	/// </summary>
	public void RequestOpenCityWarEarning(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 11, aso);
	}
	private void OpenCityWarEarningCallBack(ASObject response, ASObject request)
	{
		FamilyBattleCityIncomeInfoValue value = response["data"] as FamilyBattleCityIncomeInfoValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openCityWar",value.List_vo);
        }
	}

	/// <summary>
	/// 请求名城大会领取产出
	/// </summary>
	public void RequestGetEarning(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 12, aso);
	}
	private void GetEarningCallBack(ASObject response, ASObject request)
	{
		ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			// Claiming earnings only shows a toast. No data is reloaded.
			LabelAlert.Show(XmlModel.GetLanguage("family_cityEarningGetSucceed"));
        }
	}
	/// <summary>
	/// 请求名城大会参与战功获取领取信息
	/// </summary>
	public void RequestOpenCityWarAward(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 13, aso);
	}
	private void OpenCityWarAwardCallBack(ASObject response, ASObject request)
	{
		FamilyBattleTeamAwardValue value = response["data"] as FamilyBattleTeamAwardValue;
        if (ActionResult.Check(value.actionResult))
        {
            NotifyAnObserver("openCityAward",value);
        }
	}

	/// <summary>
	/// 请求名城大会参与战功领取
	/// </summary>
	public void RequestGiveCityWarAward(int userid)
	{
		ASObject aso = new ASObject();
		aso["userid"] = userid;
		// Unlike the other city requests, this one takes no city argument and always sends
		// nowCityID.
		aso["cityid"] = nowCityID;
		mSocketManager.PushMessage(21, 14, aso);
	}
	private void GiveCityWarAwardCallBack(ASObject response, ASObject request)
	{
		ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			RequestOpenCityWarAward(nowCityID);
        }
	}
	/// <summary>
	/// 请求名城大会修整城市
	/// </summary>
	public void RequestBuildCity(int id)
	{
		ASObject aso = new ASObject();
		aso["cityid"] = id;
		mSocketManager.PushMessage(21, 16, aso);
	}
	private void BuildCityCallBack(ASObject response, ASObject request)
	{
		ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			// After repairing, the city info for nowCityID is reloaded.
			RequestOpenCityWar(nowCityID);
        }
	}
	#endregion
	#region 家族神庙
	public void RequestOpenTemple()
	{
		mSocketManager.PushMessage(16, 1, null);
	}
	/// <summary>
	/// Cached temple reply. TempleGiveCallBack writes exp and level into it, so a successful 16/1
	/// reply must come first.
	/// </summary>
	FamilyTempleValue mTempleValue;
	private void OpenTempleCallBack(ASObject response, ASObject request)
	{
		FamilyTempleValue value = response["data"] as FamilyTempleValue;
        if (ActionResult.Check(value.actionResult))
        {
			mTempleValue = value;
            NotifyAnObserver("openTemple",value.Temple);
        }
	}
	/// <summary>
    /// type领取type
    /// </summary>
    public void RequestTempleGive(int type)
    {
        ASObject aso = new ASObject();
        aso["type"] =type;
        mSocketManager.PushMessage(16, 2, aso);
    }
    private void TempleGiveCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			LabelAlert.Show(XmlModel.GetLanguage("family_templeAward"));
			// The new experience and level come from the exp and level fields of the ActionResult
			// itself, then openTemple is sent again with the patched temple.
			mTempleValue.Temple.Info.Exp = value.exp;
			mTempleValue.Temple.Info.Lv = value.level;
			NotifyAnObserver("openTemple",mTempleValue.Temple);
        }
    }

	/// <summary>
    /// 请求家族神庙排行信息
    /// </summary>
    public void RequestOpenTempleRank()
    {
        mSocketManager.PushMessage(16, 3, null);
    }
    private void OpenTempleRankCallBack(ASObject response, ASObject request)
    {
        FamilyRankingValue value = response["data"] as FamilyRankingValue;
        if (ActionResult.Check(value.actionResult))
        {
			NotifyAnObserver("openTempleRank",value);
        }
    }

	/// <summary>
    /// 请求家族神庙宣战列表
    /// </summary>
    public void RequestOpenTempleWar()
    {
        mSocketManager.PushMessage(16, 4, null);
    }
    private void OpenTempleWarCallBack(ASObject response, ASObject request)
    {
        FamilyTempleCanWarFamilyListValue value = response["data"] as FamilyTempleCanWarFamilyListValue;
        if (ActionResult.Check(value.actionResult))
        {
			NotifyAnObserver("openTempleWar",value);
        }
    }
	/// <summary>
    /// 请求宣战
    /// </summary>
    public void RequestMakeWarToFamily(int family_id)
    {
        ASObject aso = new ASObject();
        aso["family_id"] =family_id;
        mSocketManager.PushMessage(16, 5, aso);
    }
    private void MakeWarToFamilyCallBack(ASObject response, ASObject request)
    {
        ActionResult value = response["data"] as ActionResult;
        if (ActionResult.Check(value))
        {
			// Closes the war popup, then reloads the temple so it reflects the declaration.
			FamilyTempleWarPopup.Hide();
			RequestOpenTemple();
        }
    }
	#endregion
	#region 家族黑曜晶
	public void RequestOpenCircle()
    {
        mSocketManager.PushMessage(16, 6, null);
    }
    private void OpenCircleCallBack(ASObject response, ASObject request)
    {
        FamilyCircleValue value = response["data"] as FamilyCircleValue;
        if (ActionResult.Check(value.actionResult))
        {
			// Opening and summoning answer with the same type but notify under different keys,
			// openCircle and circleCall.
			NotifyAnObserver("openCircle",value);
        }
    }
	/// <summary>
    /// 请求召唤黑曜晶
    /// </summary>
    public void RequestMakeCircle()
    {
        mSocketManager.PushMessage(16, 7, null);
    }
    private void MakeCircleCallBack(ASObject response, ASObject request)
    {
        FamilyCircleValue value = response["data"] as FamilyCircleValue;
        if (ActionResult.Check(value.actionResult))
        {
			NotifyAnObserver("circleCall",value);
        }
    }
	#endregion
	#region 家族盛宴
	public void RequestOpenBanquet()
	{
		mSocketManager.PushMessage(16, 9, null);
	}
	private void OpenBanquetCallBack(ASObject response, ASObject request)
	{
		FamilyBanquetValue value = response["data"] as FamilyBanquetValue;
        if (ActionResult.Check(value.actionResult))
        {
			// All three banquet replies share the openBanquet key, so the view redraws from the
			// latest state each time.
			NotifyAnObserver("openBanquet",value);
        }
	}

	public void RequestGiveBanquet()
	{
		mSocketManager.PushMessage(16, 10, null);
	}
	private void GiveBanquetCallBack(ASObject response, ASObject request)
	{
		FamilyBanquetValue value = response["data"] as FamilyBanquetValue;
        if (ActionResult.Check(value.actionResult))
        {
			NotifyAnObserver("openBanquet",value);
        }
	}

	public void RequestGetBanquet()
	{
		mSocketManager.PushMessage(16, 11, null);
	}
	private void GetBanquetCallBack(ASObject response, ASObject request)
	{
		FamilyBanquetValue value = response["data"] as FamilyBanquetValue;
        if (ActionResult.Check(value.actionResult))
        {
			NotifyAnObserver("openBanquet",value);
        }
	}
	#endregion
	#region 家族委托
	public void RequestOpenTask()
	{
		mSocketManager.PushMessage(16, 12, null);
	}
	private void OpenTaskCallBack(ASObject response, ASObject request)
	{
		FamilyTaskValue value = response["data"] as FamilyTaskValue;
        if (ActionResult.Check(value.actionResult))
        {
			// Caching is required: RequestRefreshTask builds its payload from this value.
			taskValue = value;
			NotifyAnObserver("openTask",value);
        }
	}
	public void RequestRefreshTask()
	{
		ASObject aso = new ASObject();
		// Joins the first three Task_array entries with underscores. Example: [3,7,2] sends
		// "3_7_2". A null taskValue or fewer than three entries throws before sending.
		aso["task_array_str"] = taskValue.Info.Task_array[0].ToString()+"_"+taskValue.Info.Task_array[1].ToString()+"_"+taskValue.Info.Task_array[2].ToString();
		mSocketManager.PushMessage(16, 13, aso);
	}
	private void RefreshTaskCallBack(ASObject response, ASObject request)
	{
		FamilyTaskValue value = response["data"] as FamilyTaskValue;
        if (ActionResult.Check(value.actionResult))
        {
			taskValue = value;
			NotifyAnObserver("refreshTaskList",value);
        }else if(value.actionResult.result==2){
			taskValue = value;
            Alert.Show(XmlModel.GetLanguage("family_taskHasRefresh"),string.Empty);
			NotifyAnObserver("refreshTaskList",value);
        }
	}
	public void RequestActivateTask(int id)
	{
		ASObject aso = new ASObject();
		aso["task_id"] = id;
		mSocketManager.PushMessage(16, 14, aso);
	}
	private void ActivateTaskCallBack(ASObject response, ASObject request)
	{
		FamilyTaskValue value = response["data"] as FamilyTaskValue;
        if (ActionResult.Check(value.actionResult))
        {
			taskValue = value;
			// Accepting a task updates the cache and notifies getTaskSucceed, a different key from
			// the list refresh.
			NotifyAnObserver("getTaskSucceed",value);
        }
	}

	public void RequestFinishTask()
	{
		mSocketManager.PushMessage(16, 15, null);
	}
	private void FinishTaskCallBack(ASObject response, ASObject request)
	{
		FamilyTaskValue value = response["data"] as FamilyTaskValue;
        if (ActionResult.Check(value.actionResult))
        {
			taskValue = value;
			// Finishing reuses openTask so the panel redraws as if freshly opened.
			NotifyAnObserver("openTask",value);
        }
	}
	#endregion

	public void StartSendingTime(int second)
	{
		// The handler is removed before being added again, so repeated calls restart one countdown
		// rather than stacking several timers.
		mTianxiaSendSecond = second;
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateSendingTimer);
		UpdateManager.GetInstance().AddTimerHandler(UpdateSendingTimer , 1f);
	}
	/// <summary>
	/// Called by UpdateManager at the 1-second interval given above. Starting from 3, three ticks
	/// bring the count to 0 and the fourth sets isSendTianxiaMessage to true and unregisters
	/// itself.
	/// </summary>
	private void UpdateSendingTimer()
	{
		if(mTianxiaSendSecond>0)
		{
			mTianxiaSendSecond--;
		}else{
			isSendTianxiaMessage = true;
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateSendingTimer);
		}
	}
}
