/// <summary>
/// 数据模型，记录所有Xml数据
/// </summary>
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Plain data classes hold one row each of the game's lookup tables, and XmlModel stores those rows
/// by table name and row key in nested dictionaries. A table is filed under the simple name of its
/// row class, so the generic lookups can find it from the type alone. AddXml merges rows, and the
/// first value stored for a key wins. The static helpers go through an instance that is fetched
/// once from ModelManager and cached. When a table or key is missing, lookups log a warning and
/// return null, or an empty list for the GetAll methods.
/// </summary>
public class XmlAchievement 
{
	public int mission_number; //编号
	public string mission_name; //成就名称
	public int mission_icon; //成就Icon
	public string description; 	//任务描述
	public int mission_type; //任务类型
	public int number; //任务数目
	public int unlock; //解锁条件
	public string drop; //打开任务奖励
	public int star_now;//当前可激活的星级
	public int star_total;//成就总星级
}
public class XmlFate 
{
	public int id;
	public int source_id;
	public string name;
	public string details;
	public string condition;
	public string target_1;
	public string effect_type_1;
	public string operation_1;
	public int value_1;
	public string target_2;
	public string effect_type_2;
	public string operation_2;
	public int value_2;
	public int target_effect_1;
	public int target_effect_2;
	public int effect_num;
}
public class XmlFormation 
{
	public int id;//ID
	public string name;//名称
	public string desc;//描述1
	public string desc_2;//描述2
}
public class XmlLanguage
{
	public string key;
	public string value;
}
public class XmlMission 
{
	public int mission_number; //编号
	public int mission_type; //任务类型
	public string mission_name; //成就名称
	public string mission_icon; //成就Icon
	public string description; 	//任务描述
	public string target; //目标地点
	public int jump 	; //跳转按钮
	public int unlock; //解锁条件
	public int priority; //优先级
	public int open_mission; //开启任务
	public string drop_1; //任务奖励
}
public class XmlSkill 
{
	public int id;
	public int source_id;
	public string name;
	public string quality;//"兵器图片，品阶背景图名称"
	public int quality_lv;//"兵器/属性品阶标识（品阶用，与背景组合展现该兵器/属性图标"
	public int skill_type_id;//"技能类型（兵器类型）"
	public string details;
	public string arms;
	public int arms_id;//"兵器Id"
	public int animation_control;//" 动画控制，是否放动画"
	public int animation_id;//"动画Id"
	public int skill_round;//"回合数"
	public int client_1;//"客户端预留，动作1 技能"
	public int client_2;//"客户端预留，动作2 攻击"
	public int client_3;//"客户端预留，动作3无"
	public int client_4;//"客户端预留，动作4 受击"
}
public class XmlTeamModel
{
	public string id;
	public int type;//船型
	public int offsetX;//在战斗界面的偏移
	public int offsetY;//在战斗界面的偏移
	public string scale;//加成
	public string armry; //兵器（舰载机）
	/// <summary>
	/// Cache of armry split on '|'. It is filled on the first read of armrys, so later changes to
	/// armry are not seen.
	/// </summary>
	private string[] mArmrys;
	private string[] mScales;

	/// <summary>
	/// Splits armry on '|' only on the first call and returns the same array afterwards. For
	/// example, "3|5" gives {"3","5"}.
	/// </summary>
	public string[] armrys
	{
		get
		{
			if(mArmrys==null)
			{
				mArmrys = armry.Split(new char[]{'|'});
			}
			return mArmrys;
		}
	}
	/// <summary>
	/// Returns "0" for any index outside the split list. With armry "3|5", index 1 gives "5" and
	/// index 2 gives "0".
	/// </summary>
	public string GetArmry(int index)
	{
		if(index>=0 && index<armrys.Length)
			return armrys[index];
		return "0";
	}
	public string[] scales
	{
		get
		{
			if(mScales==null)
			{
				mScales = scale.Split(new char[]{'|'});
			}
			return mScales;
		}
	}
	/// <summary>
	/// Parses the chosen scale entry as a float and returns 0 for an out-of-range index. With scale
	/// "1.2|0.8", index 0 gives 1.2f and index 5 gives 0.
	/// </summary>
	public float GetScale(int index)
	{
		if(index>=0 && index<scales.Length)
			return float.Parse(scales[index]);
		return 0;
	}
}
public class XmlTeamModelA
{
	public float floor;
	public string position;
}
public class XmlTeamModelB
{
	public float floor;
	public string position;
}
public class XmlTechExp
{
	public int id;
	public int level_exp;
	public int tech_exp;
}
public class XmlTechnology
{
	public string key;
	public int id;
	public string name;
	public int level;
	public string upgrade_limit;
	public string description;
	public int effect_type;
	public string operation;
	public int value;
	public string cost;
}
public class XmlTemple
{
	public int temple_lv;	//神殿等级
	public int cost_exp;	//神殿升级需要点数
	public int divine_box_less;	//神器盒子最小数量
	public int divine_box_max;	//神器盒子最大数量
	public string cost_silver;	//高级献祭银币数量
	public string silver_contribution;	//银币献祭获得的贡献度
	public string silver_gain_exp;	//银币献祭获得的声望值
	public string cost_gold;	// 顶级献祭元宝数量
	public string gold_contribution;	//	元宝献祭获得的贡献度
	public string gold_gain_exp;	//元宝献祭获得的声望值
	public string box_sub;	//神器库存范围（只显示等级少于玩家军团）
}
public class XmlTrainup
{
	public int lv;
	public int cost;
}
public class XmlTreasury
{
	/// <summary>
	/// Starts at -1 until a position is assigned.
	/// </summary>
	public int index = -1;
	public int map_id;	//藏宝图编号
	public string name;	//藏宝图名字
	public string size;	//藏宝图尺寸
	public int lv;	//需要等级
	public string treasure;	//探索区域
	public int round;	//行动次数
	public int power;	//体力消耗
	public float exploration;	//探索度
	public bool isSelect;
}
public class XmlTreasuryElement
{
	public int element_id;	//元素ID
	public string name;	//元素名称
	public int element_type;	//元素类型
	public int treasury_date;	//藏宝图或者据点显示的所需确认的天数
	public string explain;	//元素属性（据点显示的图标位置）
}
public class XmlTreasuryMap
{
	public int sort;	//展示排序
	public int map_id;	//藏宝图id
	public int element_id;	//据点编号
	public string name;	//藏宝图名称
	public string tre_icon;	//据点图标
	public string coordinate;	//坐标（所在地图格子的位置）
}
public class XmlTreasuryTask
{
	public int task_id;	//任务编号
	public int task_type;	//任务类型
	public int date_1;	//触发日期1（时间格式 1001md、2001w、300day）
	public int date_2;	//触发日期2
	public int date_3;	//触发日期3
	public int reward_id;	//掉落物品编号
	public string start_dialogue;	//起始对话
	public string finish_dialogue;	//结束对话
}
public class XmlTreasuryWin
{
	public int map_id;
	public string displayicon;	//地图最上层显示的图
}
public class XmlUpdateFormation
{
	public string key;
	public int id;
	public string name;
	public int level;
	public string upgrade_limit;
	public string description;
	public int effect_type;
	public string operation;
	public int value;
	public string cost;
}
public class XmlVersion
{
	public string key;
	public int version;
	public int size;
	public int type;
	public string desc;
}
public class XmlWarBuff
{
	public int buff_id;	//Buff编号
	public string icon;	//Buff图标
	public string buff_name;//Buff名字
	public string explain; //名称说明
	public int buff_time;	//剩余时间
}
public class XmlWarehouse
{
	public int level; // 仓库等级
	public int coins_required; // 繁荣点消耗
	public int time_required; // 时间消耗
	public int prosperity_value; // 对应领土繁荣度
	public int vault; // 当前仓库增加容量
	public int granary; // 粮仓容量
}
public class XmlWorldBossReward
{
	public int id;//奖励段位
	public int player_lv;//玩家等级
	public string award_1;//奖励物品列表
}
public class XmlModel:Model
{
	public XmlModel()
	{
		// Outer key is the table name and inner key is the row key. Values are row objects stored
		// as object and cast back on lookup.
		mXmlData = new Dictionary<string, Dictionary<string, object>>();
	}
	/// <summary>
	/// Shared by all the static helpers. Destroy resets it to null so the next helper call fetches
	/// the model from ModelManager again.
	/// </summary>
	static XmlModel mInstance = null;
	//存储方式为Dictionary<XmlName, Dictionary<key,value>>
	private Dictionary<string, Dictionary<string, object>> mXmlData;

	//添加Xml，如果已经被添加过的Xml，则将Key和Value进行合并
	public void AddXml(string name, Dictionary<string, object> data)
	{
		// A new table name stores the caller's dictionary itself, not a copy. A known name only
		// adds keys it lacks, so a duplicate key keeps its old row and the new one is dropped.
		if(!mXmlData.ContainsKey(name))
		{
			mXmlData.Add(name, data);
		}
		else
		{
			foreach(KeyValuePair<string, object> pair in data)
			{
				if(!mXmlData[name].ContainsKey(pair.Key))
				{
					mXmlData[name].Add(pair.Key, pair.Value);
				}
			}
		}
	}

	//移除Xml
	public void RemoveXml(string name)
	{
		if(mXmlData.ContainsKey(name))
		{
			mXmlData.Remove(name);
		}
	}

	//获取Xml
	public Dictionary<string, object> GetXml(string name)
	{
		if(mXmlData.ContainsKey(name))
		{
			return mXmlData[name];
		}
		// A missing table is not an error here. Callers get null and must check for it.
		Logger.Log("Warning:" + name + ".xml is not found!");
		return null;
	}

	//根据泛型获取Xml的一项
	public T GetXmlItem<T>(string key)
	{
		// The table is chosen by the type's simple name, so GetXmlItem<XmlVersion>("a") looks in
		// table "XmlVersion". A miss gives null, which is fine for class types. A stored row of
		// another type makes the cast throw.
		System.Type type = typeof(T);
		return (T)GetXmlItem(type.Name, key);
	}

	//根据泛型获取Xml的一项
	public T GetXmlItem<T>(int key)
	{
		// The int key becomes its decimal string, so 101 looks up row "101".
		return this.GetXmlItem<T>(key.ToString());
	}

	//根据名字和Key获取Xml的一项
	public object GetXmlItem(string name, string key)
	{
		// Both the table and the key must exist. Otherwise it logs which key was missing and
		// returns null.
		if(mXmlData.ContainsKey(name) && mXmlData[name].ContainsKey(key))
		{
			return mXmlData[name][key];
		}
		Logger.Log("Warning:" + name + ".xml is not found key '" + key + "'");
		return null;
	}

	/// <summary>
	/// Clears the stored tables and drops the cached static instance.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
		mXmlData.Clear();
		mXmlData = null;
		mInstance = null;
	}
	#region 工具静态函数
	/// <summary>
	/// Lazily caches the model registered in ModelManager so repeated static calls skip the lookup.
	/// </summary>
	static XmlModel GetInstance()
	{
		if(mInstance == null)
		{
			mInstance = ModelManager.GetModel<XmlModel>();
		}
		return mInstance;
	}
	public static object Get(string name, string key)
	{
		return GetInstance().GetXmlItem(name, key);
	}
	/// <summary>
	/// The int key is turned into a string the same way as in GetXmlItem&lt;T&gt;(int), so 7 and
	/// "7" reach the same row.
	/// </summary>
	public static object Get(string name, int key)
	{
		return Get(name, key.ToString());
	}
	public static T Get<T>(string key)
	{
		return GetInstance().GetXmlItem<T>(key);
	}
	public static T Get<T>(int key)
	{
		return Get<T>(key.ToString());
	}
	/// <summary>
	/// Copies every row of the named table into a new untyped list, in the dictionary's enumeration
	/// order. A missing table gives an empty list after GetXml's warning.
	/// </summary>
	public static ArrayList GetAll(string name)
	{
		ArrayList result = new ArrayList();
		Dictionary<string, object> data = GetInstance().GetXml(name);
		if(data != null)
		{
			foreach(KeyValuePair<string, object> pair in data)
			{
				result.Add(pair.Value);
			}
		}
		return result;
	}
	/// <summary>
	/// Same as GetAll(string), with the table named after T. Each row is cast to T, so a row of
	/// another type throws.
	/// </summary>
	public static List<T> GetAll<T>()
	{
		List<T> result = new List<T>();
		System.Type type = typeof(T);
		Dictionary<string, object> data = GetInstance().GetXml(type.Name);
		if(data != null)
		{
			foreach(KeyValuePair<string, object> pair in data)
			{
				result.Add((T)pair.Value);
			}
		}
		return result;
	}
	/// <summary>
	/// Returns 0 when the key has no version row, so a missing entry reads as version 0.
	/// </summary>
	public static int GetVersion(string key)
	{
		XmlVersion xv = GetInstance().GetXmlItem<XmlVersion>(key);
		if(xv == null)
		{
			return 0;
		}
		return xv.version;
	}
	/// <summary>
	/// Returns null when the key has no language row. Callers must handle that instead of getting
	/// an empty string.
	/// </summary>
	public static string GetLanguage(string key)
	{
		XmlLanguage xl = GetInstance().GetXmlItem<XmlLanguage>(key);
		if(xl==null)
		{
			return null;
		}
		return xl.value;
	}
	/// <summary>
	/// Empties both observer collections and all tables but keeps the instance cached, unlike
	/// Destroy. Tables must be added again with AddXml before lookups succeed.
	/// </summary>
	public static void Clear()
	{
		GetInstance().mOnceObservers.Clear();
		GetInstance().mObservers.Clear();
		GetInstance().mXmlData.Clear();
	}
	#endregion
}
