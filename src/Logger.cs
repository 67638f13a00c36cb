/// <summary>
/// Sends messages to NGUIDebug.Log only while Config.IsLog is set; UILog skips that check.
/// </summary>
public static class Logger {

    public static void Log(string msg)
    {
        if (Config.IsLog)
        {
            UILog(msg);
        }
    }
	
	public static void Log(object msg)
	{
		// A null msg throws at ToString.
		Log(msg.ToString());
	}
	
	public static void UILog(params object[] objs)
	{
		NGUIDebug.Log(objs);
	}
}
