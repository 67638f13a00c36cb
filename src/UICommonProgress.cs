/*
 * Shows a count as "num/max" beside a progress bar, either set at once with setProgressBar or
 * animated toward a new count with SmoothChangeProgressBar. The animation is a chain of timer
 * callbacks to Change, each moving the bar by mSlideSpeed, and IsChange keeps a second chain from
 * being started.
 */
using UnityEngine;
using System;

public class UICommonProgress : UIScriptBehaviour
{
    public UIProgressBar mProgressBar;
    public UILabel mLabel;

    //缓动滑动速度
    private float mSlideSpeed = 0.01f;

    private int mNum;
    private int mNum_max;
    private float Target;
    private bool IsChange;

    protected override void Start()
    {
        // Looks up children named "Progress" and "Label", replacing anything assigned in the
        // inspector.
        this.mProgressBar = UnityHelper.Get<UIProgressBar>(this.transform, "Progress");
        this.mLabel = UnityHelper.GetLabel(this.transform, "Label");

        base.Start();
    }

    /// <summary>
    /// 改变进度条
    /// </summary>
    /// <param name="num">目标数量</param>
    /// <param name="num_max">最大总量</param>
    public void setProgressBar(int num, int num_max)
    {
        this.mNum = num;
        this.mNum_max = num_max;

        this.mLabel.text = this.mNum + "/" + this.mNum_max;
        // num 3 and num_max 10 give label "3/10" and value 0.3.
        float r = (float)this.mNum / (float)this.mNum_max;
        this.mProgressBar.value = r;
    }

    /// <summary>
    /// 进度条动态变化
    /// </summary>
    /// <param name="val">目标值</param>
    public void SmoothChangeProgressBar(int val)
    {
        // Divides by mNum_max, so setProgressBar or NumMax must have set it first. The label jumps
        // to the new count while the bar catches up.
        this.Target = (float)val / (float)this.mNum_max;
        this.mLabel.text = val + "/" + this.mNum_max;
        this.mNum = val;
        // While a chain is running only Target changes, and the running Change picks it up.
        if (!IsChange)
        {
            UpdateManager.GetInstance().AddTimerHandler(Change, 0.016f, 1);
            IsChange = true;
        }
    }

    void Change()
    {
        if (Target > this.mProgressBar.value)
        {
            // At 0.01 per 0.016-second callback, going from 0.2 to 0.5 takes 30 steps, about half
            // a second.
            this.mProgressBar.value += this.mSlideSpeed;
            if (Target > this.mProgressBar.value)
            {
                UpdateManager.GetInstance().AddTimerHandler(Change, 0.016f, 1);
            }
            else
            {
                IsChange = false;
            }
        }
        else
        {
            this.mProgressBar.value -= this.mSlideSpeed;
            if (Target < this.mProgressBar.value)
            {
                UpdateManager.GetInstance().AddTimerHandler(Change, 0.016f, 1);
            }
            else
            {
                IsChange = false;
            }
        }
    }

    public int Num
    {
        get { return this.mNum; }
        set { this.mNum = value; }
    }

    public int NumMax
    {
        get { return this.mNum_max; }
        set { this.mNum_max = value; }
    }
}
