/*
 * Drives a double progress bar: bar 1 with its own label showing str2, bar 2 whose foreground can
 * blink through an alpha tween, and a root label showing str1. Child lookups run lazily from Start
 * or the first SetData, whichever comes first, so SetData works even before Start.
 */
using UnityEngine;

public class CampProgressBarComponent : Script
{
    UIProgressBar mAminProgress;
    UIProgressBar mProgress;
    UILabel mLblAminProgress;
    UILabel mLblShow;
    UISprite mSpBg;
    TweenAlpha mTween;

    private bool mIsInitialize = false;


    protected override void Start()
    {
        if (!mIsInitialize)
        {
            Initialize();
        }
        base.Start();
    }

    protected void Initialize()
    {
        mAminProgress = UnityHelper.Get<UIProgressBar>(transform, "progressBar1");
        mProgress = UnityHelper.Get<UIProgressBar>(transform, "progressBar2");
        mLblAminProgress = UnityHelper.GetLabel(mAminProgress, "Label");
        mLblShow = UnityHelper.GetLabel(transform, "Label");
        mTween = UnityHelper.Get<TweenAlpha>(mProgress, "Foreground");
        mSpBg = UnityHelper.GetSprite(mProgress, "Foreground");

        mIsInitialize = true;
    }

    //設置顯示的成長條（进度条1为和缓缓动效果，进度条2为文字闪烁效果，progeressNum为进度条显示当前初值，progeressMaxNum为进度条最大值,str为动态显示的运算后的数值，isAnim为波动时候是否要有变化效果）
    public void SetData(float progeressNum1, float progeressMaxNum1, float progeressNum2, float progeressMaxNum2, string str1, string str2, bool isAnim)
    {
        if (!mIsInitialize)
        {
            Initialize();
        }
        // Bars take ratios, so each value is divided by its maximum; e.g. 30 of 120 gives 0.25.
        mAminProgress.value = progeressNum1 / progeressMaxNum1;
        mProgress.value = progeressNum2 / progeressMaxNum2;
        mLblShow.text = str1;
        mLblAminProgress.text = str2;
        if (isAnim)
        {
            mTween.enabled = true;
        }
        else
        {
            mTween.enabled = false;
            // Disabling the tween leaves the foreground at whatever alpha the fade had reached, so
            // it is reset to fully opaque.
            mSpBg.alpha = 1;
        }
    }
}
