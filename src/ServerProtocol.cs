using System;
using ProtoBuf;


/// <summary>
/// 城战战斗队伍成员列表返回
/// </summary>
[ProtoContract()]
public class BattleTeamAwardListValue
{
	[ProtoMember(1)]
	public int userid;	//	成员玩家的ID	
	[ProtoMember(2)]
	public string Nickname;	//	成员玩家的昵称	
	[ProtoMember(3)]
	public int Num;	//	获取攻占次数	

}

/// <summary>
/// 城战参加军团列表
/// </summary>
[ProtoContract()]
public class BattleTeamJoinListValue
{
	[ProtoMember(1)]
	public string FamilyName;	//	军团名称	
	[ProtoMember(2)]
	public int FamilyPlayer;	//	军团人数	
	[ProtoMember(3)]
	public string FamilyHuid;	//	军团展示ID	
	[ProtoMember(4)]
	public int FamilyLevel;	//	军团等级	

}

/// <summary>
/// 城战成员列表返回
/// </summary>
[ProtoContract()]
public class BattleTeamMemberListValue
{
	[ProtoMember(1)]
	public int User_id;	//	成员玩家的ID	
	[ProtoMember(2)]
	public int AvatarID;	//	玩家头像	
	[ProtoMember(3)]
	public int Pos;	//	玩家的位置	
	[ProtoMember(4)]
	public string Nickname;	//	成员玩家的昵称	

}

/// <summary>
/// 城战排行版展示
/// </summary>
[ProtoContract()]
public class BattleTeamRankListValue
{
	[ProtoMember(1)]
	public string Family_huId;	//	霸主军团huid	
	[ProtoMember(2)]
	public string Family_name;	//	霸主军团名字	

}

/// <summary>
/// 城战军团战报
/// </summary>
[ProtoContract()]
public class BattleTeamReportListValue
{
	[ProtoMember(1)]
	public string Ak_family_huId;	//	进攻方军团展示id	
	[ProtoMember(2)]
	public string Ak_family_name;	//	进攻方军团名字	
	[ProtoMember(3)]
	public string Df_family_huId;	//	防守方军团展示id	
	[ProtoMember(4)]
	public string Df_family_name;	//	防守方军团名字	
	[ProtoMember(5)]
	public int Win_side;	//	获胜方，0是防守，1是进攻	
	[ProtoMember(6)]
	public string Battle_key;	//	战报数据key值，用于查看详情	

}

/// <summary>
/// Hit report for the boss. Kill_hp is the damage from this hit, while Hp is what remains
/// afterward.
/// </summary>
[ProtoContract()]
public class BossBloodValue {

	[ProtoMember(1)]
	public int Hp;	//	当前boss血量
	[ProtoMember(2)]
	public int Status;	//	0表示该数据不属于攻击者，1表示该数据属于自己，2表示属于其他玩家
	[ProtoMember(3)]
	public string NickName;	//	攻击者名称
	[ProtoMember(4)]
	public int Kill_hp;	//	被打掉血量
}

[ProtoContract()]
public class BossEndRewardValue {

	[ProtoMember(1)]
	public string Kill_name;	//	击杀者昵称
	/// <summary>
	/// Rewards are given for being the killer and may be null when the server sends none.
	/// </summary>
	[ProtoMember(2)]
	public CommonRewardValue[] Reward;	//	作为击杀者的奖励	
	[ProtoMember(3)]
	public int Order_num;	//	伤害排名	
	[ProtoMember(4)]
	public int Hurt_hp;	//	最大伤害量
}

/// <summary>
/// One entry of the boss damage ranking. Order_num is the rank and Hurt_hp is the damage of a
/// single hit, not a running total.
/// </summary>
[ProtoContract()]
public class BossTopListValue
{
	[ProtoMember(1)]
	public int User_id;	//	玩家id	
	[ProtoMember(2)]
	public string Nickname;	//	玩家名字	
	[ProtoMember(3)]
	public int Level;	//	玩家board等级	
	[ProtoMember(4)]
	public string Family_name;	//	贡献军团名字	
	[ProtoMember(5)]
	public int Order_num;	//	玩家排名	
	[ProtoMember(6)]
	public int Battle_num;	//	玩家战力	
	[ProtoMember(7)]
	public HeroOnFormListValue[] Hero_list;	//	可选要数组，hero_id,hero_lv	
	[ProtoMember(8)]
	public int AvatarID;	//	玩家avatar_id	
	[ProtoMember(9)]
	public int Hurt_hp;	//	单次伤害量	
	[ProtoMember(10)]
	public string Huid;	//	玩家楹联id	

}

/// <summary>
/// 战区返回值
/// </summary>
[ProtoContract()]
public class BossValue
{
	[ProtoMember(1)]
	public int Open_flag;	//	战区开启状态,1表示开启,0表示未开启,-1表示当前没有战区	
	[ProtoMember(2)]
	public int On_day;	//	这次战区开启倒数天数	
	[ProtoMember(3)]
	public int Left_time;	//	战区开启的剩余时间	
	[ProtoMember(4)]
	public string Name;	//	上次战区被击杀boss的名称	
	[ProtoMember(5)]
	public int Boss_id;	//	该boss的ID	
	[ProtoMember(6)]
	public int Boss_hp;	//	boss的当前血量	
	[ProtoMember(7)]
	public int Max_boss_hp;	//	boss的开局血量	
	[ProtoMember(8)]
	public int Ht_add;	//	军团的怪物加成百分比	
	[ProtoMember(9)]
	public int Level;	//	开启的boss是几级	
	[ProtoMember(10)]
	public int Free_call;	//	是否可以进行公开召唤	
	[ProtoMember(11)]
	public int Max_call;	//	自己军团可以召唤的亲信数量	
	[ProtoMember(12)]
	public int Cold_time;	//	鼓舞的冷却时间	
	/// <summary>
	/// Cost is in copper coins for each inspire.
	/// </summary>
	[ProtoMember(13)]
	public int Inspir_proc;	//	一次鼓舞的铜钱消耗	
	[ProtoMember(14)]
	public int Clean_proc;	//	清除召唤冷却的消耗	
	[ProtoMember(15)]
	public int Inspire_time;	//	可以鼓舞的次数	
	[ProtoMember(16)]
	public int[] Self_hurt;	//	玩家自己每次的伤害量	
	[ProtoMember(17)]
	public int Auto_attack;	//	一键进攻是否已经消耗	
	/// <summary>
	/// Null when the server omits the previous winner, for example before any kill has happened.
	/// </summary>
	[ProtoMember(18)]
	public FamilyKillBossValue Last_win_name;	//	上次活动开启击杀该boss的最后信息	
}

[ProtoContract()]
public class CircleValue
{
	/// <summary>
	/// 军团传送阵的Id
	/// </summary>
	[ProtoMember(1)]
	public int Id;

	/// <summary>
	/// 军团的Id
	/// </summary>
	[ProtoMember(2)]
	public int Family_id;

	/// <summary>
	/// 传送阵刻画数组
	/// </summary>
	[ProtoMember(3)]
	public RankingValue[] Sign_array;


}

/// <summary>
/// 创建军团返回数据结构
/// </summary>
[ProtoContract()]
public class CreateFamilyValue
{
	/// <summary>
	/// 创建军团操作结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 新创建的军团ID
	/// </summary>
	[ProtoMember(2)]
	public int family_id;
}

/// <summary>
/// 军团申请列表信息数据结构
/// </summary>
[ProtoContract()]
public class FamilyApplyListValue
{
	/// <summary>
	/// 执行结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 军团申请列表信息返给前台数组
	/// </summary>
	[ProtoMember(2)]
	public ApplyListValue[] listVO;
}

/// <summary>
/// Banquet reply. Read Info and RankInfo only after checking actionResult.
/// </summary>
[ProtoContract()]
public class FamilyBanquetValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;	//	响应结果	

	[ProtoMember(2)]
	public BanquetValue Info;	//	宴会信息	

	/// <summary>
	/// Donation ranking for the banquet. It may be null when there are no donors.
	/// </summary>
	[ProtoMember(3)]
	public RankingValue[] RankInfo;	//	宴会捐献榜	

}

/// <summary>
/// 城战城战UI中展示
/// </summary>
[ProtoContract()]
public class FamilyBattleTeamAwardValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 战队列表，按占领城池次数排名
	/// </summary>
	[ProtoMember(2)]
	public BattleTeamAwardListValue[] listVO;
	/// <summary>
	/// 本军团分奖次数
	/// </summary>
	[ProtoMember(3)]
	public int Award_num;	//	本军团分奖次数
}

/// <summary>
/// 城战城池攻略UI中展示
/// </summary>
[ProtoContract()]
public class FamilyBattleCityApplyInfoValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 战队列表
	/// </summary>
	[ProtoMember(2)]
	public BattleCityApplyInfoListValue List_vo;
}
/// <summary>
/// 军团制造战斗显示
/// </summary>
[ProtoContract()]
public class FamilyBattleCityIncomeInfoValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 收益列表
	/// </summary>
	[ProtoMember(2)]
	public BattleCityIncomeInfoListValue List_vo;
}
/// <summary>
/// 更改军团食物
/// </summary>
[ProtoContract()]
public class FamilyBattleCityInfoBaseValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 收益列表
	/// </summary>
	[ProtoMember(2)]
	public BattleCityInfoBaseListValue List_vo;
}
/// <summary>
/// 城战最佳城池
/// </summary>
[ProtoContract()]
public class FamilyBattleCityRankingInfoValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 安卓城池分奖列表
	/// </summary>
	[ProtoMember(2)]
	public BattleCityRankingInfoListValue[] List_vo;
}
/// <summary>
/// 城战获取战报
/// </summary>
[ProtoContract()]
public class FamilyBattleCityReportInfoValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 城池战报列表
	/// </summary>
	[ProtoMember(2)]
	public BattleCityReportInfoListValue List_vo;
}
/// <summary>
/// 城战状态获取
/// </summary>
[ProtoContract()]
public class FamilyBattleCityWarInfoValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 攻城守城列表
	/// </summary>
	[ProtoMember(2)]
	public BattleCityWarInfoListValue List_vo;
}
/// <summary>
/// 城池军团战斗前次序排列
/// </summary>
[ProtoContract()]
public class FamilyBattleCityWarOrderValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 军团战斗顺序列表
	/// </summary>
	[ProtoMember(2)]
	public BattleCityWarOrderListValue List_vo;
}

/// <summary>
/// Tournament bracket reply for city war, listing the knockout rounds from top 16 to the final.
/// </summary>
[ProtoContract()]
public class FamilyBattleTeamAgainstFigureValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;	//	响应结果	

	/// <summary>
	/// The bracket arrays shrink by round: sixteen, eight, four, then the semi-final. The final is
	/// one object, not an array. Rounds not yet played may be null.
	/// </summary>
	[ProtoMember(2)]
	public BattleTeamAgainstFigureListValue[] Evolutions_sixteen;	//	16强匹配结果	

	[ProtoMember(3)]
	public BattleTeamAgainstFigureListValue[] Evolutions_eight;	//	8强匹配结果	

	[ProtoMember(4)]
	public BattleTeamAgainstFigureListValue[] Evolutions_four;	//	4强匹配结果	

	[ProtoMember(5)]
	public BattleTeamAgainstFigureListValue[] Evolutions_two;	//	半决赛匹配结果	

	/// <summary>
	/// Single match, so this is a nested message and not an array. It is null until the final is
	/// known.
	/// </summary>
	[ProtoMember(6)]
	public BattleTeamAgainstFigureListValue Evolutions_one;	//	决赛匹配结果	

	/// <summary>
	/// Counts in seconds down to the battle start, as of the time the server sent it.
	/// </summary>
	[ProtoMember(7)]
	public int Countdown;	//	倒计时：距离战斗开始剩余时间，单位s	

}

/// <summary>
/// 城战报名列表
/// </summary>
[ProtoContract()]
public class FamilyBattleTeamJoinValue
{
	/// <summary>
	/// 数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 军团列表
	/// </summary>
	[ProtoMember(2)]
	public BattleTeamJoinListValue[] listVO;
}

[ProtoContract()]
public class FamilyBattleTeamMemberValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;	//	响应结果	

	[ProtoMember(2)]
	public BattleTeamMemberListValue[] List_register;	//	报名玩家列表	

	[ProtoMember(3)]
	public BattleTeamMemberListValue[] List_troupe;	//	军团入选玩家列表	

	/// <summary>
	/// Counts in seconds down to the registration close, as of the time the server sent it.
	/// </summary>
	[ProtoMember(4)]
	public int Countdown;	//	倒计时：距离报名结束剩余时间，单位s	

}

[ProtoContract()]
public class FamilyBattleTeamRankValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;	//	响应结果	

	/// <summary>
	/// Tags here are declared out of order (4, 3, 5, 2, 6). protobuf-net matches fields by tag
	/// number, not by declaration order, so keep each tag with its field; renumbering would break
	/// decoding of server messages.
	/// </summary>
	[ProtoMember(4)]
	public int Num;	//	霸主军团的攻占城池数	

	[ProtoMember(3)]
	public int Registration;	//	报名军团的剩余时间	

	/// <summary>
	/// Counts in seconds down to the battle end. Compare this with Registration, which is the time
	/// left for guild sign-up.
	/// </summary>
	[ProtoMember(5)]
	public int Countdown;	//	倒计时：距离战斗结束剩余时间，单位s	

	/// <summary>
	/// Tag 2 is the rank list even though it is declared after tags 3 to 5; the tag number alone
	/// decides which wire field fills it.
	/// </summary>
	[ProtoMember(2)]
	public BattleTeamRankListValue[] listVO;	//	城战排行版展示，队长的家族名称和家族huId	

	[ProtoMember(6)]
	public int Join;	//	军团获胜奖励倍数
}
/// <summary>
/// City-war battle reports grouped by round. Each entry's Battle_key is used to fetch the details.
/// </summary>
[ProtoContract()]
public class FamilyBattleTeamReportValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;	//	响应结果	

	/// <summary>
	/// Battle_key is unique within each report list and is the value to send when requesting the
	/// battle details.
	/// </summary>
	[ProtoMember(2)]
	public BattleTeamReportListValue[] Report_qualifiers;	//	预选赛战报，Battle_key是唯一标识	

	[ProtoMember(3)]
	public BattleTeamReportListValue[] Report_sixteen;	//	16强战报，Battle_key是唯一标识	

	[ProtoMember(4)]
	public BattleTeamReportListValue[] Report_eight;	//	8强，Battle_key是唯一标识	

	[ProtoMember(5)]
	public BattleTeamReportListValue[] Report_four;	//	4强战报，Battle_key是唯一标识	

	/// <summary>
	/// Only one final report, so this is a single message. It is null before the final has been
	/// fought.
	/// </summary>
	[ProtoMember(6)]
	public BattleTeamReportListValue Report_two;	//	决赛战报，Battle_key是唯一标识	

}

[ProtoContract()]
public class FamilyBossInspireValue {
	/// <summary>
	///数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	[ProtoMember(2)]
	public int Coldtime;	//	请求后的冷却时间

	/// <summary>
	/// Nonzero means the client should jump to the summon flow. Zero or absent means it stays.
	/// </summary>
	[ProtoMember(3)]
	public int Suc_flag;	//	是否跳转召唤
}

[ProtoContract()]
public class FamilyBossTopListValue {
	/// <summary>
	///数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	[ProtoMember(2)]
	public BossTopListValue[] listVO;	//	排序
}
/// <summary>
/// 军私战区列表返回
/// </summary>
[ProtoContract()]
public class FamilyBossValue {
	/// <summary>
	///数据操作结果
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 战区数据结构列表
	/// </summary>
	[ProtoMember(2)]
	public BossValue bossVO;

}

/// <summary>
/// 军团传送阵数据结构
/// </summary>
[ProtoContract()]
public class FamilyCircleValue
{
	/// <summary>
	/// 数据操作结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 军团传送阵数据结构
	/// </summary>
	[ProtoMember(2)]
	public CircleValue circle;
}

[ProtoContract()]

public class FamilyHistoryValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;

	[ProtoMember(2)]
	public HistoryValue[] listVO;	//	大事记列表	
}

/// <summary>
/// 军团内部信息数据结构
/// </summary>
[ProtoContract()]
public class FamilyInnerInfoValue
{
	/// <summary>
	/// 军团ID
	/// </summary>
	[ProtoMember(1)]
	public int Id;

	/// <summary>
	/// 军团名称
	/// </summary>
	[ProtoMember(2)]
	public string Name;

	/// <summary>
	/// 军团当前成员数
	/// </summary>
	[ProtoMember(3)]
	public int Cur_player;

	/// <summary>
	/// 军团成员数上限
	/// </summary>
	[ProtoMember(4)]
	public int Max_player;

	/// <summary>
	/// 军团住酒宣言
	/// </summary>
	[ProtoMember(5)]
	public string Inner_desc;

	/// <summary>
	///  团长名称
	/// </summary>
	[ProtoMember(6)]
	public string Owner_name;

	/// <summary>
	/// 军团长ID
	/// </summary>
	[ProtoMember(7)]
	public string Owner_id;

	/// <summary>
	/// 军团等级
	/// </summary>
	[ProtoMember(8)]
	public int Level;

	/// <summary>
	/// 军团战斗力
	/// </summary>
	[ProtoMember(9)]
	public int Allscore;

	[ProtoMember(10)]
	public string Huid;	//	军团展示ID	

	[ProtoMember(11)]
	public string Desc;	//	军团公告

	/// <summary>
	/// 1 means protected. Any other value, including an absent field decoded as 0, means not
	/// protected.
	/// </summary>
	[ProtoMember(12)]
	public int Is_check;	//	军团保护1为保护状态

	[ProtoMember(13)]
	public int Check_lv;
}

[ProtoContract()]
public class FamilyKillBossValue
{
	[ProtoMember(1)]
	public int Kuid;	//	用户id	

	[ProtoMember(2)]
	public int AvatarID;	//	形象ID	

	[ProtoMember(3)]
	public string Kname;	//	用户昵称	

	[ProtoMember(4)]
	public int Level;	//	等级	

}

/// <summary>
/// 军团信息列表数据结构
/// </summary>
[ProtoContract()]
public class FamilyListValue
{
	/// <summary>
	/// 执行结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 本人军团成员信息列表
	/// </summary>
	[ProtoMember(2)]
	public FamilyMemberInfoValue[] listMember;
	
	/// <summary>
	/// 本人军团所有信息
	/// </summary>
	[ProtoMember(3)]
	public FamilyInnerInfoValue familyVO;
	/// <summary>
	/// The explicit parameterless constructor lets protobuf-net create the instance before filling
	/// members. Keep it public and without parameters unless the type is configured to skip the
	/// constructor.
	/// </summary>
	public FamilyListValue() {
	}

	/// <summary>
	/// Tag 4 is declared after the constructor. Member placement in the class has no effect on the
	/// wire format; only the tag number matters.
	/// </summary>
	[ProtoMember(4)]
	public int num;	//	军团届数
}
/// <summary>
/// 军团成员本家族列表数据结构
/// </summary>
[ProtoContract()]
public class FamilyMemberInfoValue
{
	/// <summary>
	/// 家族贡献
	/// </summary>
	[ProtoMember(1)]
	public int Contribute;
	
	/// <summary>
	/// 成员昵称
	/// </summary>
	[ProtoMember(2)]
	public string Nickname;

	/// <summary>
	/// 成员等级
	/// </summary>
	[ProtoMember(3)]
	public int Level;

	/// <summary>
	/// 家族职务
	/// </summary>
	[ProtoMember(4)]
	public int Family_place;

	/// <summary>
	/// 成员用户唯一ID
	/// </summary>
	[ProtoMember(5)]
	public int User_id;
	
	/// <summary>
	/// 玩家头像
	/// </summary>
	[ProtoMember(6)]
	public int AvatarID;

	/// <summary>
	/// 玩家状态
	/// </summary>
	[ProtoMember(7)]
	public string Login_status;

	/// <summary>
	/// 玩家在线位置
	/// </summary>
	[ProtoMember(8)]
	public int Place_id;
	
	/// <summary>
	/// 玩家位置服务器ID
	/// </summary>
	[ProtoMember(9)]
	public int Region_id;

	/// <summary>
	/// 玩家战斗力
	/// </summary>
	[ProtoMember(10)]
	public int Battle_num;

	/// <summary>
	/// 军团声望
	/// </summary>
	[ProtoMember(11)]
	public int Prestige;

	/// <summary>
	/// 是否为好友
	/// </summary>
	[ProtoMember(12)]
	public int Friend;

}

[ProtoContract()]
public class FamilyRankingValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;	//	响应结果	

	[ProtoMember(2)]
	public RankingValue[] RankingList;	//	排行列表	

}

/// <summary>
/// 军团商店列表数据结构
/// </summary>
[ProtoContract()]
public class FamilyStoreValue
{
	/// <summary>
	/// 执行结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	
	/// <summary>
	/// 军团商店列表
	/// </summary>
	[ProtoMember(2)]
	public StoreValue[] listVO;

	/// <summary>
	/// 军团贡献
	/// </summary>
	[ProtoMember(3)]
	public int crontribute;
}

/// <summary>
/// Guild task reply. Info and RankInfo may be absent when the action failed.
/// </summary>
[ProtoContract()]
public class FamilyTaskValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;	//	响应结果	

	[ProtoMember(2)]
	public TaskValue Info;	//	任务消息	

	[ProtoMember(3)]
	public RankingValue[] RankInfo;	//	任务榜单	

}

/// <summary>
/// 军团科技数据结构列表返回
/// </summary>
[ProtoContract()]
public class FamilyTechValue
{
	/// <summary>
	/// 执行结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 科技数据结构
	/// </summary>
	[ProtoMember(2)]
	public TechValue[] listVO;

	/// <summary>
	/// 当前军团科技总数
	/// </summary>
	[ProtoMember(3)]
	public int curNum;

	/// <summary>
	/// 军团科技最大可累到的总数
	/// </summary>
	[ProtoMember(4)]
	public int maxNum;
	/// <summary>
	/// Same rule as the constructor in FamilyListValue: protobuf-net needs a way to construct this
	/// type with no arguments before it reads fields.
	/// </summary>
	public FamilyTechValue() {
	}
}

/// <summary>
/// 神庙攻打军团数据结构
/// </summary>
[ProtoContract()]
public class FamilyTempleCanWarFamilyListValue
{
	/// <summary>
	/// 执行结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 神庙攻打军团数据结构
	/// </summary>
	[ProtoMember(2)]
	public TempleCanWarFamilyValue[] FamilyList;
}

/// <summary>
/// 神庙返回信息
/// </summary>
[ProtoContract()]
public class FamilyTempleValue
{
	/// <summary>
	/// 执行结果数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 神庙返回信息
	/// </summary>
	[ProtoMember(2)]
	public TempleValue Temple;
}

/// <summary>
/// 建议战区可选英雄数据结构
/// </summary>
[ProtoContract()]
public class HeroOnFormListValue
{
	/// <summary>
	/// 英雄ID
	/// </summary>
	[ProtoMember(1)]
	public int hero_id;

	/// <summary>
	/// 英雄等级
	/// </summary>
	[ProtoMember(2)]
	public int hero_lv;

	[ProtoMember(3)]
	public int qua;
}

[ProtoContract()]
public class HistoryValue
{
	[ProtoMember(1)]
	public string desc;	//	描述	

	/// <summary>
	/// Integer time value from the server. Its unit and epoch are not defined in this contract.
	/// </summary>
	[ProtoMember(2)]
	public int mtime;	//	发生时间	

}

[ProtoContract()]
public class RankingValue
{
	/// <summary>
	/// 玩家id
	/// </summary>
	[ProtoMember(1)]
	public int UserId;

	/// <summary>
	/// 玩家昵称
	/// </summary>
	[ProtoMember(2)]
	public string Nickname;

	/// <summary>
	/// 玩家当前等级
	/// </summary>
	[ProtoMember(3)]
	public int Level;

	/// <summary>
	/// 玩家投入银币
	/// </summary>
	[ProtoMember(4)]
	public int Num;

	/// <summary>
	/// 排名
	/// </summary>
	[ProtoMember(5)]
	public int Order;

	[ProtoMember(6)]
	public int AvatarID;	//	玩家形象ID

}
/// <summary>
/// 军团商店列表数据结构
/// </summary>
[ProtoContract()]
public class StoreValue
{
	/// <summary>
	/// 商品物品ID
	/// </summary>
	[ProtoMember(1)]
	public int item_id;			
	
	/// <summary>
	/// 商品已购个数
	/// </summary>
	[ProtoMember(2)]
	public int has_buy;
	
	/// <summary>
	/// 商品个人已经购买个数
	/// </summary>
	[ProtoMember(3)]
	public int person_buy;
}

/// <summary>
/// Tag 4 is unused in this contract. If the server sends a field 4, protobuf-net skips it. Reusing
/// number 4 for a new member must match the server's meaning for it.
/// </summary>
[ProtoContract()]
public class TaskValue
{
	/// <summary>
	/// 军团任务的ID
	/// </summary>
	[ProtoMember(1)]
	public int Id;	//	军团任务的ID	

	/// <summary>
	/// 军团的Id
	/// </summary>
	[ProtoMember(2)]
	public int Family_id;	//	军团的Id	

	/// <summary>
	/// 军团任务索引数组
	/// </summary>
	[ProtoMember(3)]
	public int[] Task_array;	//	军团任务索引数组	

	/// <summary>
	/// 激活军团任务玩家的Id
	/// </summary>
	[ProtoMember(5)]
	public int Activate_id;	//	激活军团任务玩家的Id	

	/// <summary>
	/// 激活军团任务玩家的昵称
	/// </summary>
	[ProtoMember(6)]
	public string Activate_nickname;	//	激活军团任务玩家的昵称	

	[ProtoMember(7)]
	public int Progress;	//	军团任务完成进度

	/// <summary>
	/// Not the same as Id at tag 1. This is the task id on the server side, while Id identifies the
	/// guild task record.
	/// </summary>
	[ProtoMember(8)]
	public int Task_id;	//	军团任务完成进度云服务器对应任务Id

	/// <summary>
	/// Remaining seconds at the time the message was built. The client must count down from receipt
	/// time, because the value does not update by itself.
	/// </summary>
	[ProtoMember(9)]
	public int Ctime;	//	军团任务倒计时剩余秒数
}

/// <summary>
/// 科技数据结构
/// </summary>
[ProtoContract()]
public class TechValue
{
	/// <summary>
	/// 科技ID
	/// </summary>
	[ProtoMember(1)]
	public int tid;

	/// <summary>
	/// 科技等级
	/// </summary>
	[ProtoMember(2)]
	public int lv;

	/// <summary>
	/// 科技当前消耗
	/// </summary>
	[ProtoMember(3)]
	public int cur;

	/// <summary>
	/// 科技等级上限
	/// </summary>
	[ProtoMember(4)]
	public int max;
}

[ProtoContract()]
public class TempleCanWarFamilyValue
{
	/// <summary>
	/// 被攻打军团的Id
	/// </summary>
	[ProtoMember(1)]
	public int Id;
	/// <summary>
	///  被攻打军团的名称
	/// </summary>
	[ProtoMember(2)]
	public string Name;
	/// <summary>
	///  被攻打军团的等级
	/// </summary>
	[ProtoMember(3)]
	public int Level;
	/// <summary>
	/// 被攻打军团当前成员数
	/// </summary>
	[ProtoMember(4)]
	public int Cur_player;
	/// <summary>
	/// 被攻打军团最大成员数
	/// </summary>
	[ProtoMember(5)]
	public int Max_player;

	/// <summary>
	/// 被攻打军团 盒子数量
	/// </summary>
	[ProtoMember(6)]
	public int BoxNum;
}
[ProtoContract()]
public class TempleEventLogValue
{
	/// <summary>
	///  神庙事件的Id
	/// </summary>
	[ProtoMember(1)]
	public int Id;

	/// <summary>
	/// 神庙事件的发生时间
	/// </summary>
	[ProtoMember(2)]
	public int Time;

	/// <summary>
	/// 神庙事件的类型
	/// </summary>
	[ProtoMember(3)]
	public int Type;

	/// <summary>
	/// 神庙事件的攻击方军团Id
	/// </summary>
	[ProtoMember(4)]
	public int To_family_id;

	/// <summary>
	/// 神庙事件的攻击方军团名称
	/// </summary>
	[ProtoMember(5)]
	public string To_family_name;

	/// <summary>
	/// 神庙事件的防守方军团Id
	/// </summary>
	[ProtoMember(6)]
	public int From_family_id;

	/// <summary>
	/// 神庙事件的防守方军团名称
	/// </summary>
	[ProtoMember(7)]
	public string From_family_name;

	/// <summary>
	/// 神庙事件的攻击方玩家Id
	/// </summary>
	[ProtoMember(8)]
	public int To_user_id;

	/// <summary>
	/// 神庙事件的攻击方玩家昵称
	/// </summary>
	[ProtoMember(9)]
	public string To_user_name;

	/// <summary>
	/// 神庙事件的防守方玩家Id
	/// </summary>
	[ProtoMember(10)]
	public int From_user_id;

	/// <summary>
	///  神庙事件的防守方玩家昵称
	/// </summary>
	[ProtoMember(11)]
	public string From_user_name;

	/// <summary>
	///  神庙获取的盒子数量
	/// </summary>
	[ProtoMember(12)]
	 public int Num;
}
[ProtoContract()]
public class TempleInfoValue
{
	/// <summary>
	/// 神庙的Id
	/// </summary>
	[ProtoMember(1)]
	public int Id;

	/// <summary>
	/// 军团的Id
	/// </summary>
	[ProtoMember(2)]
	public int Family_id;

	/// <summary>
	/// 神庙的等级
	/// </summary>
	[ProtoMember(3)]
	public int Lv;

	/// <summary>
	/// 神庙建设度
	/// </summary>
	[ProtoMember(4)]
    public int Exp;
}
[ProtoContract()]
public class TempleValue
{
	/// <summary>
	/// 神庙信息
	/// </summary>
	[ProtoMember(1)]
	public  TempleInfoValue Info;

	/// <summary>
	/// 剩余盒子
	/// </summary>
	[ProtoMember(2)]
	public int FamilyBoxNum;

	/// <summary>
	/// 建设掉落盒子
	/// </summary>
	[ProtoMember(3)]
    public int BoxNum;

	/// <summary>
	/// 玩家掠夺神庙信息
	/// </summary>
	[ProtoMember(4)]
	public  TempleEventLogValue[] EventLogList;
}


/// <summary>
/// Result of a multi-draw star call. award_give and award_drop are separate reward lists, and
/// either may be null.
/// </summary>
[ProtoContract()]
public class GenuineEnergyCallMushValue
{
	/// <summary>
	/// 执行操作结构数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 给予物品数据结构
	/// </summary>
	[ProtoMember(2)]
	public CommonRewardValue[] award_give;
	/// <summary>
	/// 掉落物品数据结构
	/// </summary>
	[ProtoMember(3)]
	public CommonRewardValue[] award_drop;
	/// <summary>
	/// 可获得星星总数
	/// </summary>
	[ProtoMember(4)]
	public int sliver;
	/// <summary>
	///  当前X星数量；取大于等于X次的次数总数
	/// </summary>
	[ProtoMember(5)]
	public int num;
	/// <summary>
	/// 折扣价格
	/// </summary>
	[ProtoMember(6)]
    public int sale_price;
}
/// <summary>
/// Result of a single star draw, with one reward object instead of an array.
/// </summary>
[ProtoContract()]
public class GenuineEnergyCallOneValue
{
		/// <summary>
	/// 执行操作结构数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	[ProtoMember(2)]
	public int cur_star;	//	获得星星数量
	[ProtoMember(3)]
	public CommonRewardValue award;	//	给予物品数据结构
}
[ProtoContract()]
public class GenuineEnergyListValue
{
	/// <summary>
	/// 执行操作结构数据结构
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;
	/// <summary>
	/// 玩家获得的星星数量
	/// </summary>
	[ProtoMember(2)]
    public int cur_star;
}

/// <summary>
/// The fields describe the inviting player, despite the be_ prefix in their names.
/// </summary>
[ProtoContract()]
public class BeInvationUserValue
{
	/// <summary>
	/// 邀请者玩家ID
	/// </summary>
	[ProtoMember(1)]
	public int be_invate_id;

	/// <summary>
	///  邀请者玩家等级
	/// </summary>
	[ProtoMember(2)]
	public int be_invite_level;

	/// <summary>
	/// 邀请者玩家昵称
	/// </summary>
	[ProtoMember(3)]
	public string be_invite_name;
}

/// <summary>
/// Not a proto contract, so it is never serialized. It pairs a received FriendValue with a
/// client-side tag value.
/// </summary>
public class FriendData
{
	public FriendValue mValue;
	public int tag;
}

/// <summary>
/// 玩家列表详细信息
/// </summary>
[ProtoContract()]
public class FriendValue
{
	[ProtoMember(1)]
	public int user_id;

	[ProtoMember(2)]
	public string nickname;

	[ProtoMember(3)]
	public int level;

	[ProtoMember(4)]
	public int avatarID;

	[ProtoMember(5)]
	public int place_id;

	[ProtoMember(6)]
	public int region_id;

	[ProtoMember(7)]
	public string family_name;

	[ProtoMember(8)]
	public int power;

	/// <summary>
	/// Online-status value taken as the server sends it. This class gives no mapping for it.
	/// </summary>
	[ProtoMember(9)]
	public int onls;

	[ProtoMember(10)]
	public string huid;
}

[ProtoContract()]
public class InvationRewardValue
{
	/// <summary>
	/// 已邀请好友个数
	/// </summary>
	[ProtoMember(1)]
	public int num;

	/// <summary>
	/// 奖励领取状态 0-不可领取 1-可领取 2-已领取
	/// </summary>
	[ProtoMember(2)]
	public int stat;
}

/// <summary>
/// 玩家列表详细信息
/// </summary>
[ProtoContract()]
public class InvivationValue
{
	/// <summary>
	/// 邀请码
	/// </summary>
	[ProtoMember(1)]
	public string code_key;

	/// <summary>
	/// 助阵人数
	/// </summary>
	[ProtoMember(2)]
	public int cur;

	/// <summary>
	/// 总共10条数据
	/// </summary>
	[ProtoMember(3)]
	public InvationRewardValue[] reward;

	/// <summary>
	/// 邀请者信息
	/// </summary>
	[ProtoMember(4)]
	public BeInvationUserValue be_invate_info;
}

/// <summary>
/// 玩家列表
/// </summary>
[ProtoContract()]
public class ResultFriendListValue
{
	/// <summary>
	/// 操作结果反馈
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// May be null on an empty page. total_page and total_friend describe the current selection and
	/// not the length of this array.
	/// </summary>
	[ProtoMember(2)]
	public FriendValue[] listValue;

	/// <summary>
	/// 当前选项的总页数
	/// </summary>
	[ProtoMember(3)]
	public int total_page;

	/// <summary>
	/// 当前选项的好友数
	/// </summary>
	[ProtoMember(4)]
	public int total_friend;
}

/// <summary>
/// 玩家列表
/// </summary>
[ProtoContract()]
public class ResultInvivationListValue
{
	/// <summary>
	/// 操作结果反馈
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 邀请传递信息
	/// </summary>
	[ProtoMember(2)]
	public InvivationValue listvo;
}

[ProtoContract()]
public class AutoPutItemValue
{
	/// <summary>
	/// 操作结果反馈
	/// </summary>
	[ProtoMember(1)]
	public ActionResult actionResult;

	/// <summary>
	/// 旧的物品
	/// </summary>
	[ProtoMember(2)]
	public ItemValue[] oldItems;

	/// <summary>
	/// 新的物品
	/// </summary>
	[ProtoMember(3)]
	public ItemValue[] newItems;
}

/// <summary>
/// Client-only wrapper with no proto attributes. isSelect starts false for every new instance and
/// is never sent to the server.
/// </summary>
public class FormData
{
	public FormValue formValue;
	public bool isSelect = false;
}
