/*
 * Holds back the first frame by delay plus a random extra of up to random seconds. After every
 * full cycle it pauses again for wait plus a fresh random extra. Both pauses work by pushing the
 * frame timer below zero.
 */
using UnityEngine;

public class UIDelayAnimation : UIAnimation 
{
    public float delay;
    public float wait;
    public float random;

    protected override void Start()
    {
        base.Start();
        // The negative timer has to climb back above one frame's length before anything advances,
        // so delay 1 at framerate 10 shows the next frame after about 1.1 s.
        mDelta -= delay + Random.Range(0f, random);
    }

    protected override void Update()
    {
        if (isPlay && mSpriteNames.Count > 1 && Application.isPlaying && framerate > 0f)
        {
            mDelta += Time.deltaTime;
            float rate = 1f / framerate;

            if (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    isPlay = loop;
                    // The pause applies even when looping, so each cycle ends with a new random
                    // gap.
                    mDelta -= wait + Random.Range(0f, random);
                    if (!loop)
                    {
                        if (onFinished != null)
                        {
                            onFinished();
                        }
                        if (destroyOnFinish)
                        {
                            Object.Destroy(gameObject);
                        }
                    }
                }

                if (!loop && mFrameEvent != null && mFrameEvent.ContainsKey(mIndex))
                {
                    mFrameEvent[mIndex]();
                }
                
                if (isPlay)
                {
                    mSprite.spriteName = mSpriteNames[mIndex];
                    if (pixelSnap) mSprite.MakePixelPerfect();
                }
            }
        }
    }
}
