/*
 * Lays out a pool of cloned item renderers on an arc and binds them to a ListCollection. Before
 * Start, setting ItemRenderer or DataProvider only marks the layout invalid; after Start, each
 * change runs Validate at once. Validate recreates the clones when the renderer changes, shows one
 * clone per data item, tweens the shown clones onto the arc and gives each its data item by index.
 * mRenderMap links each data item to its renderer, so an update event refreshes only that
 * renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICircleContent : MonoBehaviour 
{
    public enum Type
    {
        ALL,
        BYONE,        
    }

    public int itemSize = 12;
    public float angle = 20f;
    public float radius = 50f;
    public float offsetAngle;
    public float duration = 0.25f;
    public Type animType;

    public VoidEventHandler onValidate;

    protected float offset = 0;
    protected ListCollection mDataProvider;
    protected GameObject mItemRenderer;
    protected TypeEventHandler mHandler;
    /// <summary>
    /// Clones are kept in creation order, and the first N are the shown ones, which ResetPosition
    /// relies on.
    /// </summary>
    protected BetterList<Transform> mChildren = new BetterList<Transform>();
    protected Dictionary<object, UIItemRenderer> mRenderMap = new Dictionary<object, UIItemRenderer>();

    protected bool mIsStart = false;
    protected bool mInvalidData = false;
    protected bool mInvalidRenderer = false;

    protected Transform mTrans;

    private void Start ()
    {
        mTrans = transform;

        // Validating here applies any changes made before Start; Update is then turned off because
        // the component is driven only by calls and events.
        mIsStart = true;
        enabled = false;
        Validate();
	}

    private void Validate()
    {
        if (mInvalidRenderer)
        {
            mInvalidRenderer = false;
            // A new renderer prefab replaces every clone and forces the data pass below, since the
            // fresh clones hold no data.
            ClearChildren();
            CreateChildren();
            mInvalidData = true;
        }

        if (mInvalidData)
        {
            mInvalidData = false;
            CheckCount();
            ResetPosition();

            if (onValidate != null)
            {
                onValidate();
            }
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the provider from calling back into a destroyed component.
        if (mDataProvider != null)
        {
            mDataProvider.OnAddItem -= OnAddItem;
            mDataProvider.OnRemoveItem -= OnRemoveItem;
            mDataProvider.OnUpdateItem -= OnUpdateItem;
            mDataProvider.OnClearItem -= OnClearItem;
            mDataProvider = null;
        }
    }

    public ListCollection DataProvider
    {
        get
        {
            return mDataProvider;
        }
        set
        {
            // Handlers move from the old provider to the new one, and the refresh after this block
            // runs even when the same provider is assigned again.
            if (mDataProvider != value)
            {
                if (mDataProvider != null)
                {
                    mDataProvider.OnAddItem -= OnAddItem;
                    mDataProvider.OnRemoveItem -= OnRemoveItem;
                    mDataProvider.OnUpdateItem -= OnUpdateItem;
                    mDataProvider.OnClearItem -= OnClearItem;
                }
                mDataProvider = value;
                if (mDataProvider != null)
                {
                    mDataProvider.OnAddItem += OnAddItem;
                    mDataProvider.OnRemoveItem += OnRemoveItem;  
                    mDataProvider.OnUpdateItem += OnUpdateItem;
                    mDataProvider.OnClearItem += OnClearItem;          
                }
            }
            InvalidDateNow();
        }
    }

    public GameObject ItemRenderer 
    {
        set 
        {
            if (mItemRenderer != value)
            {
                mItemRenderer = value;
                InvalidRenderNow();          
            }
        }
    }

    public TypeEventHandler eventHandler
    {
        set
        {
            // The handler is pushed to existing clones here and again in CreateChildren, so it can
            // be set before or after ItemRenderer.
            if (mHandler != value)
            {
                mHandler = value;
                AddEventListener();
            }
        }
    }

    public void InvalidDateNow()
    {
        mInvalidData = true;
        if (mIsStart)
        {
            Validate();
        }
    }

    public void InvalidRenderNow()
    {
        mInvalidRenderer = true;
        if (mIsStart)
        {
            Validate();
        }
    }

    public virtual void ResetPosition(bool isClose = false)
    {
        mRenderMap.Clear();

        int count = 0;
        for (int i = 0; i < mChildren.size; i++)
        {
            if (mChildren[i].gameObject.activeSelf)
            {
                ++ count;
            }
        }

        if (count > 0)
        {
            // The spread is centered on offsetAngle. For 3 items at angle 20 and offsetAngle 0,
            // offset is 20, so the items sit at -20, 0 and 20 degrees. With radius 50 they land
            // near (47,17), (50,0) and (47,-17), so the index grows downward.
            offset = (count-1) * 0.5f * angle + offsetAngle;
            
            for (int i = 0; i < count; i++)
            {
                Vector3 position = Vector3.zero;
                // When closing, every shown item is sent back to the center.
                if (!isClose)
                {
                    float x = radius * Mathf.Cos((angle * i - offset)*Mathf.PI/180);
				    float y = -radius * Mathf.Sin((angle * i -offset)*Mathf.PI/180);
				    position.Set(x, y, 0);
                }
			    Transform item = mChildren[i];
                TweenPosition tween = TweenPosition.Begin(item.gameObject, duration, position);
                tween.method = UITweener.Method.EaseOut;
                if (animType == Type.BYONE)
                {
                    // This staggers the start times, so the fourth item waits 0.15 s.
                    tween.delay = i * 0.05f;
                }
                // The map was cleared at the top, so no old entries need removing here.
                UpdateItem(item, i, false);
            }
        }
    }

    public void PlayCloseAnim(EventDelegate.Callback onFinish = null)
    {
        ResetPosition(true);
        if (onFinish != null)
        {
            // Waits one tween duration; staggered tweens also wait 0.05 s per shown item, so four
            // items wait 0.25 + 4 * 0.05 = 0.45 s.
            if (animType == Type.ALL)
            {
                UIDelayCall.Begin(gameObject, duration, onFinish);
            }
            else
            {
                int count = 0;
                for (int i = 0; i < mChildren.size; i++)
                {
                    if (mChildren[i].gameObject.activeSelf)
                    {
                        ++ count;
                    }
                }
                UIDelayCall.Begin(gameObject, duration + count * 0.05f, onFinish);
            }
        }
    }

    protected virtual void UpdateItem(Transform item, int index, bool checkOriginal)
    {
        if (mDataProvider == null || mDataProvider.Count == 0 || index >= mDataProvider.Count)
        {
            return;
        }

        UIItemRenderer renderer = item.GetComponent<UIItemRenderer>();
        object originData = renderer.Data;
        object targetData = mDataProvider[index];
        if (checkOriginal)
        {
            if (originData != null && mRenderMap.ContainsKey(originData))
            {
                mRenderMap.Remove(originData);
            }
        }
        if (renderer != null) 
        {
            renderer.Data = targetData;
            // If the same object appears twice, the first renderer keeps the map entry, and an
            // update event refreshes only that renderer.
            if (!mRenderMap.ContainsKey(targetData))
            {
                mRenderMap.Add(targetData, renderer);
            }
        }
    }

    protected void CreateChildren()
    {
        if (mItemRenderer != null)
        {
            // Exactly itemSize clones are made whatever the data count, so data items beyond
            // itemSize get no renderer.
            for (int i = 0; i < itemSize; i++)
            {
                GameObject child = Object.Instantiate(mItemRenderer) as GameObject;
                child.transform.parent = mTrans;
                child.transform.localPosition = Vector3.zero;
                child.transform.localRotation = Quaternion.identity;
                child.transform.localScale = Vector3.one;
                child.name = "menu"+ i;
                child.SetActive(false);
                mChildren.Add(child.transform);
            }
            AddEventListener();
        }
    }

    protected void AddEventListener() 
    {
        if (mHandler != null && mChildren.size > 0)
        {
            for (int i = 0; i < mChildren.size; i++)
            {
                UIItemRenderer item = mChildren[i].gameObject.GetComponent<UIItemRenderer>();
                if (item != null)
                {
                    item.eventHandler = mHandler;
                }
            }
        }
    }

    protected void ClearChildren()
    {
        for (int i = 0; i < mChildren.size; i++)
        {
            // Destroy takes effect at the end of the frame, but the list is emptied at once.
            Destroy(mChildren[i].gameObject);
        }
        mChildren.Clear();
        mRenderMap.Clear();
    }

    protected void CheckCount()
    {
        int count = (mDataProvider != null) ? mDataProvider.Count : 0;
        for (int i = 0; i < mChildren.size; i++)
        {
            // Shows the first count clones and hides the rest; 5 items with 12 clones shows clones
            // 0 to 4.
            mChildren[i].gameObject.SetActive(i < count);
        }
    }

    /// <summary>
    /// Adds and removes rerun the whole data pass, because data is assigned to clones by index.
    /// </summary>
    protected void OnAddItem(object data)
    {
        InvalidDateNow();
    }

    protected void OnRemoveItem(object data)
    {
        InvalidDateNow();
    }

    protected void OnUpdateItem(object data)
    {
        // Only the renderer showing this object is refreshed, with no layout change; objects with
        // no renderer are ignored.
        if (mRenderMap.ContainsKey(data))
        {
            UIItemRenderer renderer = mRenderMap[data];
            renderer.InvalidNow();
        }
    }

    protected void OnClearItem(object data)
    {
        // A clear only hides clones; positions and the render map are left as they were.
        CheckCount();
    }
}
