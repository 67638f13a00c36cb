/// <summary>
/// 倒计时使用,不包含毫秒
/// </summary>
public class TimeValue
{
    /// <summary>
    /// CalculateTime divides and takes remainders by these two public, non-readonly fields, so any
    /// change to them changes every conversion.
    /// </summary>
    public static int MINUTE = 60;

    public static int SECOND = 60;

    private int mHour;

    private int mMinute;

    private int mSecond;

    public TimeValue()
    {
        mHour = mMinute = mSecond = 0;
    }

    public TimeValue(int hour, int minute, int second)
    {
        SetTime(hour, minute, second);
    }

    public void SetTime(int hour, int minute, int second)
    {
        // A field outside its range is set to 0, with no carry: SetTime(1, 75, 30) gives 01:00:30.
        // Hour has no upper limit.
        mHour = hour < 0 ? 0 : hour;
        mMinute = minute < 0 || minute > 59 ? 0 : minute;
        mSecond = second < 0 || second > 59 ? 0 : second;
    }

    /// <summary>
    /// 时分秒是否都为零
    /// </summary>
    /// <returns></returns>
    public bool IsEqualZero()
    {
        return mHour == 0 && mMinute == 0 && mSecond == 0;
    }

    /// <summary>
    /// 按秒计算时间
    /// </summary>
    /// <param name="nTime"></param>
    /// <returns></returns>
    public static TimeValue CalculateTime(int nTime)
    {
        // For 3725: hour = 3725/60/60 = 1, the remainder 125 gives minute 2 and second 5, so the
        // result is 01:02:05. A negative input gives negative parts, and SetTime turns those into
        // 0.
        int hour = nTime / MINUTE / SECOND;
        nTime %= MINUTE * SECOND;

        int minute = nTime / SECOND;
        int second = nTime % SECOND;

        return new TimeValue(hour, minute, second);
    }

    public override string ToString()
    {
        // The "00" format sets only a minimum width, so 123 hours prints as 123:00:00.
        return string.Format("{0:00}:{1:00}:{2:00}", mHour, mMinute, mSecond);
    }

    /// <summary>
    /// The operator changes the instance passed in and returns that same object. It stops at
    /// 00:00:00, and each borrow cascades, so 01:00:00 becomes 00:59:59.
    /// </summary>
    public static TimeValue operator -- (TimeValue time)
    {
        if (time.IsEqualZero())
            return time;

        if (--time.mSecond < 0)
        {
            time.mSecond = 59;
            if (--time.mMinute < 0)
            {
                time.mMinute = 59;

                if (--time.mHour < 0)
                {
                    time.mHour = time.mMinute = time.mSecond = 0;
                }
            }
        }
        return time;
    }


}
