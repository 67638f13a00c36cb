//远征属性值

//不同章节不同难度值
public class ExpeditionDifficultyValue
{
    public int npc_id;
    public int difficulty;
}

//难度条目属性
public class ExpeditionItemValue
{
    public NpcListValue npcListValue;

    public bool isSelected;
}

//远征难度弹出信息
public class ExpeditionPopupValue
{
    public NpcListValue npcValue;

    /// <summary>
    /// Difficulty starts at 1 unless the caller sets it.
    /// </summary>
    public int difficulty = 1;

    public FightMapResultValue awardValue;
}
//远征扫荡
public class FightMapResultData
{
    public FightMapResultValue value;
    /// <summary>
    /// The sweep row renderer reads index as the round number, and values of 10000 or more as the
    /// end row.
    /// </summary>
    public int index;
}
