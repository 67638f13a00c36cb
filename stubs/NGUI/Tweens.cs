// Replacement for the NGUI kit: tweens (UITweener and TweenPosition, TweenScale, TweenAlpha, TweenColor), run by the engine's Update with Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a value from `from` to `to`. While enabled, each Update first waits out `delay` (counted
/// from the first Update after a (re)start), then advances tweenFactor by deltaTime / duration
/// (backwards when playing in reverse). The factor is eased by `method` and then by animationCurve
/// (when set) before it is applied. Once: at the end the final value is applied, the tween disables
/// itself and onFinished runs (UITweener.current set; one-shot entries removed; entries added by
/// the handlers run at the next finish). Loop: starts over.
/// PingPong: turns around at each end, forever.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private float mDelayLeft;
    private float mFactor;
    private float mDirection = 1f;

    /// <summary>Where the tween is, 0 (from) to 1 (to), before easing.</summary>
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    protected void Update()
    {
        Advance(Time.deltaTime);
    }

    private void Advance(float delta)
    {
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f)
            {
                return;
            }
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }
        float step = duration > 0f ? delta / duration : 1000f;
        mFactor += step * mDirection;
        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= System.MathF.Floor(mFactor);
            }
            else if (mFactor < 0f)
            {
                mFactor -= System.MathF.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - System.MathF.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= System.MathF.Floor(mFactor);
                mDirection = -mDirection;
            }
        }
        if (style == Style.Once && (duration == 0f || (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current != this)
            {
                UITweener before = current;
                current = this;
                // Handlers run from a copy, so ones they add wait for the next finish.
                List<EventDelegate> ran = onFinished;
                onFinished = new List<EventDelegate>();
                try
                {
                    EventDelegate.Execute(ran);
                }
                finally
                {
                    current = before;
                    foreach (EventDelegate del in ran)
                    {
                        if (del != null && !del.oneShot && !onFinished.Contains(del))
                        {
                            onFinished.Add(del);
                        }
                    }
                }
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>Applies the value at factor (0..1), eased by method and animationCurve.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        const float half = System.MathF.PI * 0.5f;
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - System.MathF.Sin(half * (1f - val));
                break;
            case Method.EaseOut:
                val = System.MathF.Sin(half * val);
                break;
            case Method.EaseInOut:
                val = val - System.MathF.Sin(val * 2f * System.MathF.PI) / (2f * System.MathF.PI);
                break;
            case Method.BounceIn:
                val = Bounce(val);
                break;
            case Method.BounceOut:
                val = 1f - Bounce(1f - val);
                break;
        }
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    private static float Bounce(float val)
    {
        if (val < 0.363636f)
        {
            return 7.5625f * val * val;
        }
        if (val < 0.727272f)
        {
            val -= 0.545454f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 0.909090f)
        {
            val -= 0.818181f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>Plays on from where it is, in the given direction.</summary>
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction (0 forward, 1 in reverse), delay counted again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null)
        {
            onFinished.Remove(del);
        }
    }

    /// <summary>
    /// The tween of type T on go (added if missing), restarted from factor 0, forward, style Once,
    /// with this duration; method, delay and onFinished are kept.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.animationCurve = null;
        comp.enabled = true;
        return comp;
    }

    /// <summary>With no duration the end value is applied at once and the tween stays off (no onFinished).</summary>
    protected static void FinishIfInstant(UITweener comp, float duration)
    {
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        FinishIfInstant(comp, duration);
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        FinishIfInstant(comp, duration);
        return comp;
    }
}

/// <summary>Tweens the alpha of the widget or panel on the object (or the first one under it).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect mRect;

    private UIRect rect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
                if (mRect == null)
                {
                    mRect = GetComponentInChildren<UIRect>();
                }
            }
            return mRect;
        }
    }

    public float value
    {
        get { return rect != null ? rect.alpha : 1f; }
        set
        {
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        FinishIfInstant(comp, duration);
        return comp;
    }
}

/// <summary>Tweens the colour of the widget on the object.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.color : Color.white;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = new Color(
            from.r + (to.r - from.r) * factor,
            from.g + (to.g - from.g) * factor,
            from.b + (to.b - from.b) * factor,
            from.a + (to.a - from.a) * factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        FinishIfInstant(comp, duration);
        return comp;
    }
}
