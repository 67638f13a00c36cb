/*
 * Plays a flipbook on the required NGUI UISprite by cycling through the atlas sprites whose names
 * start with prefix. RebuildSpriteList collects and sorts those names, and it has to run again
 * after prefix or the atlas changes. While isPlay is set, Update advances one frame every
 * 1/framerate seconds. A non-looping run stops at the end, invokes onFinished, destroys or
 * deactivates the object, and can fire per-frame callbacks added with AddEvent.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UISprite))]
public class UIAnimation : MonoBehaviour
{
	public EventDelegate.Callback onFinished;

    public int framerate = 30;
    public string prefix = string.Empty;
	public bool pixelSnap;
	public bool destroyOnFinish;
    public bool disableOnFinish;
    public bool isPlay;
    public bool loop = true;

    protected UISprite mSprite;
    protected float mDelta;
    protected int mIndex;
    protected bool mIsBuild;
    protected List<string> mSpriteNames = new List<string>();
    protected Dictionary<int, EventDelegate.Callback> mFrameEvent;

    public bool isPlaying 
    { 
        get { return isPlay; } 
    }

	protected virtual void Start()
    {
        if (!mIsBuild)
        {
            RebuildSpriteList();
        }
    }
    
    protected virtual void Update()
	{
        // Nothing advances when there are fewer than two frames, outside play mode, or when
        // framerate is not positive.
        if (isPlay && mSpriteNames.Count > 1 && Application.isPlaying && framerate > 0f)
        {
            mDelta += Time.deltaTime;
            float rate = 1f / framerate;

            // At most one frame advances per call, and the remaining time carries over: at
            // framerate 30, a 0.05 s frame moves one frame and keeps about 0.017 s toward the
            // next.
            if (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    // A non-looping run stops here with the last frame still showing, because the
                    // sprite update below is skipped once isPlay is false.
                    isPlay = loop;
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
                        else if (disableOnFinish)
                        {
                            gameObject.SetActive(false);
                        }
                    }
                }

                // Frame callbacks fire only when loop is off, and only after the index has moved,
                // so a callback registered at frame 0 fires when the run wraps at its end.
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
	
    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        
		if (mSprite != null && mSprite.atlas != null)
        {
            List<UISpriteData> sprites = mSprite.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i)
            {
                UISpriteData sprite = sprites[i];
                if (string.IsNullOrEmpty(prefix) || sprite.name.StartsWith(prefix))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            // Names sort as text, so numbered frames follow character order; for example, walk_10
            // comes before walk_2.
            mSpriteNames.Sort();

            if (mSpriteNames.Count > 0)
            {
                mSprite.spriteName = mSpriteNames[0];
            }
        }
    }
    
	public void Play() { isPlay = true; }

	public void Pause() { isPlay = false; }
	
	public void ResetToBeginning()
	{
        isPlay = true;
		mIndex = 0;

		if (mSprite != null && mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            if (isPlay && pixelSnap) mSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// A frame past the current list length is logged but still registered, and a second callback
    /// for the same frame is ignored in favour of the first.
    /// </summary>
    public void AddEvent(int frame, EventDelegate.Callback callback)
    {
        if (frame > mSpriteNames.Count)
        {
            Logger.Log("Error: " + name + " Wrong event callback!");
        }

        if (mFrameEvent == null)
        {
            mFrameEvent = new Dictionary<int, EventDelegate.Callback>();
        }

        if (!mFrameEvent.ContainsKey(frame))
        {
            mFrameEvent.Add(frame, callback);
        }
    }

    public void ClearFrameEvent()
    {
        if (mFrameEvent != null) mFrameEvent.Clear();
        mFrameEvent = null;
    }

    public int height
    {
        get
        {
            // The sprite is looked up lazily so these accessors work even before Start has run.
            if (mSprite == null) mSprite = GetComponent<UISprite>();
            return mSprite.height; 
        }
        set
        {
            if (mSprite == null) mSprite = GetComponent<UISprite>();
            mSprite.height = value;
        }
    }

    public int width
    {
        get
        {
            if (mSprite == null) mSprite = GetComponent<UISprite>();
            return mSprite.width; 
        }
        set
        {
            if (mSprite == null) mSprite = GetComponent<UISprite>();
            mSprite.width = value;
        }
    }

    public int depth
    {
        set
        {
            if (mSprite == null) mSprite = GetComponent<UISprite>();
            mSprite.depth = value;
        }
    }

    /// <summary>
    /// Only the index changes here; the sprite updates at the next frame advance, which increments
    /// first, so setting 3 shows frame 4.
    /// </summary>
    public int CurrentFrame
    {
        set { mIndex = value; }
    }
}
