/// <summary>
/// Holds animation name parts and per-state settings. STATE_RATE, STATE_LOOP and STATE_STR are
/// parallel four-entry arrays indexed by the same state number; their last entry has rate 0, no
/// loop and an empty prefix. DIRE_STR lists eight direction prefixes plus an empty ninth entry.
/// </summary>
public class AnimationConfig
{
	public static int[] STATE_RATE = new int[]{6, 8, 8, 0 };
	public static bool[] STATE_LOOP = new bool[]{ true, true, false , false };
	public static string[] STATE_STR = new string[]{ STAND, MOVE, ATTACK , string.Empty };
	public static string[] DIRE_STR = new string[]{ UP, DOWN, LEFT, RIGHT, LEFTUP, LEFTDOWN, RIGHTUP, RIGHTDOWN, string.Empty };
	public const string STAND = "stand_";
	public const string MOVE = "move_";
	public const string ATTACK = "attack_";
	public const string UP = "up_";
	public const string DOWN = "down_";
	public const string LEFT = "left_";
	public const string RIGHT = "right_";
	public const string LEFTUP = "leftup_";
	public const string LEFTDOWN = "fore_";
	public const string RIGHTUP = "back_";
	public const string RIGHTDOWN = "rightdown_";
	public const string FIRE = "Fire";
	public const string FLY = "Fly";
	public const string HIT = "Hit";
}
