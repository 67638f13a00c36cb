/// <summary>
/// Outcome of a fight, kept in BattleModel.Result.
/// </summary>
public enum BattleResult
{
    Error = -1,
    Defeat = 0,
    Victory = 1
}
