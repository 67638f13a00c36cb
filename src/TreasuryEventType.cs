/// <summary>
/// Seven distinct string constants whose values are the constant names, capitalized and written
/// without underscores.
/// </summary>
public class TreasuryEventType
{
	public const string OPEN = "Open";
	public const string UPDATE = "Update";
	public const string ENTER = "Enter";
	public const string FASTPASS = "FastPass";
	public const string ADDARMY = "AddArmy";
	public const string MOVE = "Move";
	public const string EXIT = "Exit";
}
