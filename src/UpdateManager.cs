using System;
using System.Collections.Generic;

/// <summary>
/// Frame scheduler pumped by Index.Update: per-frame handlers, repeating timers and delayed calls.
/// Handlers may add or remove handlers while they run; one removed meanwhile is not called.
/// </summary>
public class UpdateManager
{
    private class Timer
    {
        public TimerHandler handler;
        public float interval;
        public int repeat;
        public float elapsed;
    }

    private class Delay
    {
        public Delegate handler;
        public float time;
        public object data;
    }

    private static UpdateManager mInstance;

    private List<UpdateHandler> mUpdates = new List<UpdateHandler>();
    private List<Timer> mTimers = new List<Timer>();
    private List<Delay> mDelays = new List<Delay>();

    public static UpdateManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new UpdateManager();
        }
        return mInstance;
    }

    /// <summary>
    /// Calls handler every interval seconds, repeat times (-1: until removed). Adding a handler
    /// that is already there restarts it with the new interval and count.
    /// </summary>
    public void AddTimerHandler(TimerHandler handler, float interval = 1f, int repeat = -1)
    {
        if (handler == null || repeat == 0)
        {
            return;
        }
        RemoveTimerHandler(handler);
        mTimers.Add(new Timer { handler = handler, interval = interval, repeat = repeat });
    }

    public void RemoveTimerHandler(TimerHandler handler)
    {
        mTimers.RemoveAll(t => t.handler == handler);
    }

    public void AddUpdateHandler(UpdateHandler handler)
    {
        if (handler != null && !mUpdates.Contains(handler))
        {
            mUpdates.Add(handler);
        }
    }

    public void RemoveUpdateHandler(UpdateHandler handler)
    {
        mUpdates.Remove(handler);
    }

    /// <summary>
    /// Calls handler once after delay seconds.
    /// </summary>
    public void DelayCall(VoidEventHandler handler, float delay)
    {
        AddDelay(handler, delay, null);
    }

    /// <summary>
    /// Calls handler(data) once after delay seconds.
    /// </summary>
    public void DelayCall(EventHandler handler, float delay, object data)
    {
        AddDelay(handler, delay, data);
    }

    public void RemoveDelayCall(VoidEventHandler handler)
    {
        mDelays.RemoveAll(d => Equals(d.handler, handler));
    }

    /// <summary>
    /// Drops every handler, timer and delayed call.
    /// </summary>
    public void Clear()
    {
        mUpdates.Clear();
        mTimers.Clear();
        mDelays.Clear();
    }

    /// <summary>
    /// Runs one frame of dt seconds: update handlers, then timers (a long frame fires a timer as
    /// many times as its interval fits), then due delayed calls. An exception of one handler is
    /// logged and does not stop the others.
    /// </summary>
    public void Update(float dt)
    {
        foreach (UpdateHandler handler in mUpdates.ToArray())
        {
            if (mUpdates.Contains(handler))
            {
                Run(handler, h => h(dt));
            }
        }

        foreach (Timer timer in mTimers.ToArray())
        {
            timer.elapsed += dt;
            while (mTimers.Contains(timer) && timer.elapsed >= timer.interval)
            {
                timer.elapsed = timer.interval > 0 ? timer.elapsed - timer.interval : 0;
                if (timer.repeat > 0 && --timer.repeat == 0)
                {
                    mTimers.Remove(timer);
                }
                Run(timer.handler, h => h());
                if (timer.interval <= 0)
                {
                    break;
                }
            }
        }

        foreach (Delay delay in mDelays.ToArray())
        {
            delay.time -= dt;
            if (delay.time <= 0 && mDelays.Remove(delay))
            {
                if (delay.handler is VoidEventHandler)
                {
                    Run((VoidEventHandler)delay.handler, h => h());
                }
                else
                {
                    Run((EventHandler)delay.handler, h => h(delay.data));
                }
            }
        }
    }

    private void AddDelay(Delegate handler, float delay, object data)
    {
        if (handler != null)
        {
            mDelays.Add(new Delay { handler = handler, time = delay, data = data });
        }
    }

    private static void Run<T>(T handler, Action<T> call)
    {
        try
        {
            call(handler);
        }
        catch (Exception e)
        {
            UnityEngine.MonoBehaviour.print("Error: " + e);
        }
    }
}
