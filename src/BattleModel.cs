/*
 * Client-side battle state. It sends fight and report requests over socket protocol 77 and keeps
 * the decoded result for the battle screens. RequestBattleFight (subcommand 1) and
 * RequestBattleKey (subcommand 2) both end in BattleFightCallback. That callback stores users,
 * armies, outcome and step list through ParseBattleData, updates heroes, notifies "Result" and,
 * when showing is on, opens the Battle module behind a cloud transition. Playback then pulls steps
 * one by one through GetNextCourse. Team reports go out on subcommand 4, and
 * TeamBattleFightCallback keeps the whole value for TeamInfo and TeamReportKey.
 */
using System.Collections.Generic;

public class BattleModel : Model
{
	private ArmyInfoValue[] mOwnerArmy = null;
	private ArmyInfoValue[] mEnemyArmy = null;
	private BattleUserInfoValue mOwnerUser = null;
	private BattleUserInfoValue mEnemyUser = null;
	private BattleMapResultValue mBattleResult = null;
	private TeamBattleFightValue mTeamFight = null;

	private FightingCourseValue[] mCourses = null;

	/// <summary>
	/// Index of the next step GetNextCourse returns; ParseBattleData resets it to 0.
	/// </summary>
	public int ActionIndex = 0;
	public int RoundCount = 0;

	public int TimeStep = 1;
	public float TimeScale = 1.0f;

	public string ReportKey;

	public BattleResult Result;

	public int lastLevel = 0;
	public int lastExp = 0;
	public int lastMaxExp = 0;
	public int lastNpc = 0;
	/// <summary>
	/// Filled by UpdateHeroData with clones taken before each hero's level, exp and skill fields
	/// are overwritten. Read back through GetOldHeroData.
	/// </summary>
	public List<HeroValue> lastHeros = null;

	private string mBattleType = BattleType.BATTLE_NONE;
	private bool mCanSkip = false;
	private bool mShowCity = true;
	private bool mIsShow = true;

	private GlobalModel mGlobalModel;
	private SocketManager mSocketManager;

	/// <summary>
	/// Subcommands 1 and 2 share a value type and callback, as do 3 and 4.
	/// </summary>
	public BattleModel()
	{
		mSocketManager = SocketManager.GetInstance();
		mSocketManager.RegisterProtocol(77, 1, typeof(BattleFightValue));
		mSocketManager.RegisterProtocol(77, 2, typeof(BattleFightValue));
		mSocketManager.RegisterProtocol(77, 3, typeof(TeamBattleFightValue));
		mSocketManager.RegisterProtocol(77, 4, typeof(TeamBattleFightValue));
		mSocketManager.RegisterCallback(77, 1, BattleFightCallback);
		mSocketManager.RegisterCallback(77, 2, BattleFightCallback);
		mSocketManager.RegisterCallback(77, 3, TeamBattleFightCallback);
		mSocketManager.RegisterCallback(77, 4, TeamBattleFightCallback);
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
	}

	public string battleType
	{
		set { mBattleType = value; }
		get { return mBattleType;}
	}

	public ArmyInfoValue[] ownerArmy { get { return mOwnerArmy; } }
	public ArmyInfoValue[] enemyArmy { get { return mEnemyArmy; } }
	public BattleUserInfoValue ownerUser { get { return mOwnerUser; } }
	public BattleUserInfoValue enemyUser { get { return mEnemyUser; } }
	public BattleMapResultValue battleResult { get { return mBattleResult; } }
	/// <summary>
	/// Both team properties read mTeamFight, which is null until a team callback succeeds, so they
	/// throw before then.
	/// </summary>
	public TeamInfoValue TeamInfo { get { return mTeamFight.teamInfo; } }
	public string TeamReportKey { get { return mTeamFight.battle_key; } }
	public bool canSkip { get { return mCanSkip;} }
	public bool showCity { get { return mShowCity; } }

	/// <summary>
	/// The meaning of arg1 to arg3 depends on type; for a map battle they are map id, npc id and
	/// army type. Types other than the four branches below send only battle_type.
	/// </summary>
	public void RequestBattleFight(string type, object arg1, object arg2, object arg3, bool canSkip, bool isShowBattle = true)
	{
		ASObject data = new ASObject();
		mBattleType = type;
		data["battle_type"] = mBattleType;
		lastNpc = 0;
		// needDelay is raised only for map battles. It is cleared again on error and in
		// CloseBattle.
		mGlobalModel.needDelay = mBattleType == BattleType.BATTLE_MAP;
		// The level and exp snapshot is taken before the request, so the win popup can compare it
		// with the user data read after the fight.
		KeepUserExp();
		if (mBattleType == BattleType.BATTLE_MAP)
		{
			data["map_id"] = arg1;
			data["npc_id"] = arg2;
			data["type_army"] = arg3;
			// arg2 must be a boxed int here, since unboxing any other type throws
			// InvalidCastException.
			lastNpc = (int)arg2;
		}
		else if (mBattleType == BattleType.BATTLE_PLACE)
		{
			data["defence_id"] = arg1;
			data["area_id"] = arg2;
		}
		else if (mBattleType == BattleType.BATTLE_FARM)
		{
			data["place_id"] = arg1;
			data["area_id"] = arg2;
			data["pos"] = arg3;
		}
		else if (mBattleType == BattleType.BATTLE_UNDERPALACE)
		{
			data["mausoleum_id"] = arg1;
			data["lay_id"] = arg2;
			data["npc_id"] = arg3;
		}
		mCanSkip = canSkip;
		mIsShow = isShowBattle;
		mShowCity = true;
		mSocketManager.PushMessage(77, 1, data);
	}

	public void RequestBattleKey(string key, bool showCity = true)
	{
		ASObject data = new ASObject();
		mBattleType = BattleType.BATTLE_REPORT;
		data["battle_key"] = key;
		KeepUserExp();
		// Report replays are always shown and always skippable, and showCity follows the caller.
		mIsShow = true;
		mCanSkip = true;
		mShowCity = showCity;
		mSocketManager.PushMessage(77, 2, data);
	}

	/// <summary>
	/// Level and experience before the fight (or the arena's report), kept so the victory popup can
	/// animate from here.
	/// </summary>
	private void KeepUserExp()
	{
		UserValue user = GlobalModel.GetUser();
		lastLevel = user.level;
		lastExp = user.exp;
		lastMaxExp = user.max_exp;
	}

	private void BattleFightCallback(ASObject response,ASObject request)
	{
		if(response != null)
		{
			BattleFightValue value = response["data"] as BattleFightValue;
			// On success the method returns early. A null response shows an alert, and both a null
			// response and a failed check fall through to the reset below.
			if (ActionResult.Check(value.actionResult))
			{
                ParseBattleData(value);
                if (value.fight_result != null)
                {
                    UpdateHeroData(value.fight_result.herolist);
                }
				// Observers are notified only after the data is parsed and the heroes are updated,
				// so they read the new state.
				NotifyAnObserver("Result");

				if (mIsShow)
				{
					CloudAlert.Show(() =>
					{
                        ModuleManager.Show("Battle");
					}, false, null, 0.4f);
				}
				return;
			}
		}
		else Alert.Show("Data is empty!", XmlModel.GetLanguage("com_tips"));
        // The failure path clears the map-battle delay, reports BattleResult.Error, and restores
        // showCity and lastNpc to their defaults.
        mGlobalModel.needDelay = false;
        NotifyAnObserver("Error", BattleResult.Error);
		mShowCity = true;
		lastNpc = 0;
	}

	public void RequestTeamBattleFight()
	{

	}

	public void RequestTeamBattleKey(string key)
	{
		ASObject data = new ASObject();
		data["battle_key"] = key;
        mSocketManager.PushMessage(77, 4, data);
	}

	private void TeamBattleFightCallback(ASObject response, ASObject request)
	{
		if(response != null)
		{
			TeamBattleFightValue value = response["data"] as TeamBattleFightValue;
			if (ActionResult.Check(value.actionResult))
			{
				mTeamFight = value;
				CloudAlert.Show(() =>
				{
					ModuleManager.Show("TeamBattle");
				}, false, null, 0.7f);
				return;
			}
		}
		// Unlike the single-battle callback, the alert is shown both for a null response and for a
		// failed check.
		NotifyAnObserver("Error", BattleResult.Error);
		Alert.Show("Data is empty!", XmlModel.GetLanguage("com_tips"));
	}

	private void ParseBattleData(BattleFightValue data)
	{
		mOwnerUser = data.battleInfo.akObj;
		mEnemyUser = data.battleInfo.dfObj;
		mOwnerArmy = data.battleInfo.akArmy;
		mEnemyArmy = data.battleInfo.dfArmy;
		// A btResult of 1 means victory; any other value counts as defeat.
		this.Result = data.battleInfo.btResult == 1 ? BattleResult.Victory : BattleResult.Defeat;
		mCourses = data.battleInfo.result;
		this.RoundCount = data.battleInfo.rounds;
		this.ReportKey = data.battleInfo.battleKey;
		// Resetting the index makes playback start from the first step of the new battle.
		this.ActionIndex = 0;
		mBattleResult = data.fight_result;
	}

	public FightingCourseValue GetNextCourse()
	{
		FightingCourseValue course = null;
		// Returns null when there are no steps or all have been read. Each hit advances the index,
		// even when the stored element is null.
		if (mCourses != null && mCourses.Length > ActionIndex)
		{
			course = mCourses[ActionIndex++];
			if (course != null)
			{ // 如果数据不存在，为了防止代码逻辑异常，初始化为空数组
				if (course.operKillerUpdate == null) course.operKillerUpdate = new FightKillValue[0];
				if (course.targetKillerUpdate == null) course.targetKillerUpdate = new FightKillValue[0];
			}
		}
		return course;
	}

	/// <summary>
	/// Linear search by hero_id. Returns null when the id is absent or UpdateHeroData has never
	/// filled the list.
	/// </summary>
	public HeroValue GetOldHeroData(int heroId)
	{
		if (lastHeros == null) return null;
		foreach (HeroValue hero in lastHeros)
		{
			if (hero.hero_id == heroId) return hero;
		}
		return null;
	}

	public void UpdateHeroData(MapHeroValue[] heros)
	{
		// A null list leaves lastHeros from the previous fight untouched.
		if (heros == null) return;
		if (lastHeros == null)
		{
			lastHeros = new List<HeroValue>();
		}
		else
		{
			lastHeros.Clear();
		}
		foreach (MapHeroValue mapHero in heros)
		{
			// Heroes the GlobalModel doesn't know are skipped and get no entry in lastHeros.
			HeroValue hero = mGlobalModel.GetHeroByHeroid(mapHero.hero_id);
			if (hero != null)
			{
				// The clone is taken before the four fields below receive the server's current
				// values.
				lastHeros.Add(hero.Clone());
				hero.level = mapHero.cur_level;
				hero.exp = mapHero.cur_exp;
				hero.skill_lv = mapHero.skill_lv;
				hero.skill_exp = mapHero.skill_exp;
			}
		}
	}

	public void CloseBattle()
	{
		mGlobalModel.needDelay = false;
		// "Close" observers get true only when Result is Victory.
		NotifyAnObserver("Close", Result == BattleResult.Victory);
	}
}
