/*
 * Carries a server reply's status, message and player totals, and decides success or failure.
 * Check gates on the result field and may show the message through LabelAlert. PrintMsg turns a
 * message code into localized text through XmlModel, filling format arguments taken from the code.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ActionResult
{
    public const int OK = 1;
    public const int FAIL = 0;

    public enum Type
    {
        NONE = 0,
        ALERT = 1,
        LABEL = 2
    }

    [ProtoMember(1)]
    public int status;
    [ProtoMember(2)]
    public int result;
    [ProtoMember(3)]
    public string msg;
	[ProtoMember(4)]
	public int gold;
	[ProtoMember(5)]
	public int silver;
	[ProtoMember(6)]
	public int orders;
	[ProtoMember(7)]
	public int exp;
	[ProtoMember(8)]
	public int max_exp;
	[ProtoMember(9)]
	public int level;
	[ProtoMember(10)]
	public int cold_time;
	
	/// <summary>
	/// Takes the "data" entry of the response as an ActionResult and applies the same check as the
	/// overload below.
	/// </summary>
	public static bool Check(ASObject response, bool showSuccess = false, bool showError = true)
	{
		ActionResult data = response["data"] as ActionResult;
		return Check(data, showSuccess, showError);
	}

    /// <summary>
    /// Returns true only when result equals OK (1). FAIL (0) may show the message and returns
    /// false. Any other value returns false with no message.
    /// </summary>
    public static bool Check(ActionResult result, bool showSuccess = false, bool showError = true)
    {
        if (result.result == ActionResult.OK)
        {
			if (showSuccess)
			{
            	ShowMsg(result.msg);
			}
			return true;
        }
        else if (result.result == ActionResult.FAIL)
        {
			if (showError)
			{
            	ShowMsg(result.msg);
			}
        }
        // Reached for FAIL and for any value other than OK or FAIL.
        return false;
    }

    public static void ShowMsg(string msg)
    {
        LabelAlert.Show(ActionResult.PrintMsg(msg), null);
    }

    /// <summary>
    /// For a code with three or more underscore parts, the first two parts form the language key
    /// and the rest become format arguments. Otherwise the whole code is the key. An unknown key
    /// returns the code unchanged.
    /// </summary>
    public static string PrintMsg(string code)
    {
        string[] arr = code.Split('_');
        if (arr.Length >= 3)
        {
            string res = XmlModel.GetLanguage(arr[0] + "_" + arr[1]);
            if (res == null)
                return code;

            string params_code = string.Empty;
            // Rejoins parts from index 2 with underscores. For "a_b_x#y" the key is "a_b",
            // params_code is "x#y", and the format arguments are {"x","y"}.
            for (int i = 2; i < arr.Length; i++)
            {
                params_code += i == 2 ? arr[i] : "_" + arr[i];
            }
            return string.Format(res, params_code.Split('#'));
        }
        // Only codes with fewer than three parts reach this whole-code lookup.
        string final_res = XmlModel.GetLanguage(code);
        if (final_res == null)
        {
            return code;
        }
        return final_res;
    }

}
