/// <summary>
/// Field-only holder classes with no methods, so all behaviour lives in the code that fills and
/// reads them. Fourteen of the twenty carry an int index, usually beside a single value object.
/// Some add an isSelected flag. FamilyTianxiaRankData carries a rank instead of an index, and
/// FamilyTianxiaAgainstData pairs a figure value with a report value. FamilyIconData and
/// FamilySetWinData hold only primitives and a string.
/// </summary>
public class AllPerFamilyData
{
	public AllPerFamilyValue familyValue;
	public bool isMore;
	public bool isSelected;
	public int index;
}

public class ApplyListData
{
	public ApplyListValue value;
	public int index;
}

public class BattleCityApplyInfoBaseData
{
	public BattleCityApplyInfoBaseValue value;
	public int index;
}

public class BattleCityFamilyInfoData
{
	public BattleCityFamilyInfoValue value;
	public int index;
}

public class BattleCityRankingInfoListData
{
	public BattleCityRankingInfoListValue value;
	public int index;
}

public class BattleCityWarOrderInfoData
{
	public BattleCityWarOrderInfoValue value;
	public int index;
}

public class BattleTeamAwardListData
{
	public BattleTeamAwardListValue value;
	public int index;
}
public class BattleTeamJoinListData
{
	public BattleTeamJoinListValue value;
	public int index;
}

public class BattleTeamReportListData
{
	public BattleTeamReportListValue value;
	public int index;
}

public class FamilyBattleCityBaseData
{
	public bool isSelected;
	/// <summary>
	/// Capital V, unlike the lowercase value field of the index-based holders, so code reading this
	/// class and FamilyBattleCityReportMemberData must use Value.
	/// </summary>
	public BattleCityBaseValue Value;
}

public class FamilyBattleCityReportMemberData
{
	public bool isFail;
	public bool isAk;
	public BattleCityApplyInfoBaseValue Value;
}

public class FamilyHistoryData
{
	public HistoryValue value;
	public int index;
}

public class FamilyIconData
{
	public int pos;
	public int index;
	public bool isSelected;
	public int lvOpen;
	public bool isAccord;
}
public class FamilyMemberInfoData
{
	public FamilyMemberInfoValue value;
	public int index;
}
public class FamilySetWinData
{
	/// <summary>
	/// is_check is typed int, not bool, unlike the flag fields elsewhere in this file.
	/// </summary>
	public int  is_check;
	public int level;
	public string desc;
}
public class FamilyTechData
{
	public TechValue techValue;
	public bool isSelected;
}
public class FamilyTianxiaAgainstData
{
	public FamilyBattleTeamAgainstFigureValue figureValue;
	public FamilyBattleTeamReportValue reportValue;
}

public class FamilyTianxiaRankData
{
	public BattleTeamRankListValue value;
	public int rank;
}
public class TempleCanWarFamilyData
{
	public TempleCanWarFamilyValue value;
	public int index;
}		
public class TempleEventLogData
{
	public TempleEventLogValue value;
	public int index;
}
