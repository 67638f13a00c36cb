/*
 * Formats counts of seconds as clock text and keeps a server time in seconds that callers set from
 * outside. GetTime turns Unix seconds, either given or the stored server time, into a UTC DateTime
 * shifted back by hour and minute offsets from the language table, and ConvertDateTimeInt turns a
 * DateTime back into seconds since 1970.
 */
using System;


public class TimeHelper
{
    /// <summary>
    /// Server time in seconds since 1970, zero until the setter is called.
    /// </summary>
    private static long mServerTime = 0;
    //获取时间
    public static string GetString(int second)
    {
        // Hours wrap at 24, so 90061 seconds gives 25 % 24 = 1 hour, 1 minute, 1 second, shown as
        // 01:01:01.
        return string.Format("{0:00}:{1:00}:{2:00}", ((second/3600)%24), ((second%3600)/60), (((second%3600)%60)));
    }

    public static string GetStringWithoutHour(int second)
    {
        // Minutes are not capped at 60, so 3725 seconds is shown as 62:05.
        return string.Format("{0:00}:{1:00}", ((second / 60)), ((second % 60)));
    }

    public static string GetStringToChinese(int second)
    {
        // Splits out whole days first, so 90061 seconds gives 1 day, 1 hour, 1 minute and 1
        // second.
        int d = second / (60 * 60 * 24);
        int h = ((second % (60 * 60 * 24)) / 3600);
        int m = (((second % (60 * 60 * 24)) % 3600) / 60);
        int s = (((second % (60 * 60 * 24)) % 3600) % 60);
        string time = d + "天" + h + "时" + m + "分" + s + "秒";
        return time;
    }

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    /// <returns></returns>
    public static string GetServerTime()
    {
        // The long server time is cast to int before being formatted as a time of day.
        return GetString((int)serverTime);
    }


    //获取服务器时间
    public static long serverTime
    {
        get { return mServerTime;}
        set { mServerTime = value;}
    }


    //格式转换
    public static DateTime GetTime(long time)
    {
        DateTime d = new DateTime(1970, 1, 1);
        d = DateTime.SpecifyKind(d, DateTimeKind.Utc);
        d = d.AddSeconds(time);
        // int.Parse throws if either language entry is not an integer; the result keeps
        // DateTimeKind.Utc.
        d = d.AddHours(-int.Parse(XmlModel.GetLanguage("com_psthour")));
        d = d.AddMinutes(-int.Parse(XmlModel.GetLanguage("com_pstminute")));
        return d;
    }

    /// <summary>
    /// Same conversion as GetTime(long), using the stored serverTime.
    /// </summary>
    public static DateTime GetTime()
    {
        DateTime d = new DateTime(1970, 1, 1);
        d = DateTime.SpecifyKind(d, DateTimeKind.Utc);
        d = d.AddSeconds(serverTime);
        d = d.AddHours(-int.Parse(XmlModel.GetLanguage("com_psthour")));
        d = d.AddMinutes(-int.Parse(XmlModel.GetLanguage("com_pstminute")));
        return d;
    }

    //comvert time
    //to long
    public static long ConvertDateTimeInt(DateTime dateTime)
    {
        // The unspecified 1970 date is treated as UTC and moved to local time, so a local dateTime
        // gives Unix seconds with the fraction cut off by the cast.
        DateTime dt1970 = new DateTime(1970, 1, 1).ToLocalTime();
        TimeSpan toNow = dateTime.Subtract(dt1970);
        //返回相差的秒数
        return (long)toNow.TotalSeconds;
    }
}
