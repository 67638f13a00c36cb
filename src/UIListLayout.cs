using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the pooled list layouts (UIListLayoutHorizontal, UIListLayoutVertical,
/// UIListLayoutTiled). The base keeps one row per item in mChildren, made from ItemRenderer under
/// this transform; ResetPosition (the subclass) places the rows and binds each with UpdateItem,
/// CalculateBounds gives the scroll view its content size, and UpdateContent recycles rows that
/// scrolled out of the panel. With a row for every item nothing ever needs recycling, so the
/// subclass wrap rules leave the rows where ResetPosition put them.
/// Changes apply at once: assigning DataProvider or ItemRenderer, InvalidAnimateNow and every
/// add, remove or clear on the collection re-place the rows; an updated item only redraws its row.
/// </summary>
public class UIListLayout : MonoBehaviour
{
    protected BetterList<Transform> mChildren = new BetterList<Transform>();
    protected ListCollection mDataProvider;
    protected UIPanel mPanel;
    protected UIScrollView mScroll;
    /// <summary>
    /// Data index to the row showing it now.
    /// </summary>
    protected Dictionary<int, Transform> mRenderMap = new Dictionary<int, Transform>();

    protected GameObject mItemRenderer;
    protected TypeEventHandler mHandler;
    private Dictionary<Transform, object> mBound = new Dictionary<Transform, object>();
    private Vector3 mLastPanelPosition;
    private Vector2 mLastClipOffset;

    public ListCollection DataProvider
    {
        get { return mDataProvider; }
        set
        {
            if (mDataProvider != value)
            {
                Listen(false);
                mDataProvider = value;
                Listen(true);
            }
            Rebuild(true);
        }
    }

    public GameObject ItemRenderer
    {
        get { return mItemRenderer; }
        set
        {
            if (mItemRenderer != value)
            {
                mItemRenderer = value;
                SetCount(0);
                Rebuild(true);
            }
        }
    }

    public TypeEventHandler EventHandler
    {
        get { return mHandler; }
        set
        {
            mHandler = value;
            for (int i = 0; i < mChildren.size; i++)
            {
                UIItemRenderer item = mChildren[i].GetComponent<UIItemRenderer>();
                if (item != null)
                {
                    item.eventHandler = mHandler;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds now and rebinds every row. animation 0 shows the rows at once, 1 fades them all in
    /// together, 2 fades them in one after another (0.05 s apart).
    /// </summary>
    public void InvalidAnimateNow(int animation = 0)
    {
        Rebuild(true);
        if (animation > 0)
        {
            for (int i = 0; i < mChildren.size; i++)
            {
                ListRows.PlayShow(mChildren[i].gameObject, animation == 2 ? i * 0.05f : 0f);
            }
        }
    }

    /// <summary>
    /// Rows are recycled only when the panel has moved since the last frame.
    /// </summary>
    protected virtual void Update()
    {
        if (mPanel == null || mDataProvider == null || mChildren.size == 0)
            return;
        Vector3 position = mPanel.transform.localPosition;
        Vector2 clip = mPanel.clipOffset;
        if (position.x != mLastPanelPosition.x || position.y != mLastPanelPosition.y || clip.x != mLastClipOffset.x || clip.y != mLastClipOffset.y)
        {
            mLastPanelPosition = position;
            mLastClipOffset = clip;
            UpdateContent();
        }
    }

    protected virtual void OnDestroy()
    {
        Listen(false);
        mDataProvider = null;
    }

    protected virtual void UpdateContent()
    {
    }

    /// <summary>
    /// Default placement: rows at the origin in data order, each bound to its index.
    /// </summary>
    protected virtual void ResetPosition()
    {
        mRenderMap.Clear();
        for (int i = 0; i < mChildren.size; i++)
        {
            UpdateItem(mChildren[i], i, false);
        }
        mScroll.ResetPosition();
    }

    protected virtual void CalculateBounds()
    {
    }

    /// <summary>
    /// Shows item index in row t: the row is mapped to that index, gets the list's handler and the
    /// item as Data (a row already showing that object is left as it is). An index outside the data
    /// hides the row. animate fades a recycled row in.
    /// </summary>
    protected void UpdateItem(Transform t, int index, bool animate)
    {
        int old = -1;
        foreach (KeyValuePair<int, Transform> pair in mRenderMap)
        {
            if (pair.Value == t)
            {
                old = pair.Key;
                break;
            }
        }
        if (old >= 0)
        {
            mRenderMap.Remove(old);
        }
        if (mDataProvider == null || index < 0 || index >= mDataProvider.Count)
        {
            t.gameObject.SetActive(false);
            return;
        }
        t.gameObject.SetActive(true);
        mRenderMap[index] = t;
        object item = mDataProvider[index];
        UIScriptBehaviour renderer = t.GetComponent<UIScriptBehaviour>();
        if (renderer != null)
        {
            UIItemRenderer itemRenderer = renderer as UIItemRenderer;
            if (itemRenderer != null)
            {
                itemRenderer.eventHandler = mHandler;
            }
            object bound;
            if (!mBound.TryGetValue(t, out bound) || !ReferenceEquals(bound, item) || !ReferenceEquals(renderer.Data, item))
            {
                mBound[t] = item;
                renderer.Data = item;
            }
        }
        if (animate)
        {
            ListRows.PlayShow(t.gameObject, 0f);
        }
    }

    private void Listen(bool on)
    {
        ListRows.Follow(mDataProvider, on, OnAddItem, OnRemoveItem, OnUpdateItem, OnClearItem);
    }

    /// <summary>
    /// One row per item, then the subclass places and binds them and sizes the bounds. rebind
    /// hands every row its item again, so a refreshed collection redraws.
    /// </summary>
    protected void Rebuild(bool rebind)
    {
        FindScroll();
        if (rebind)
        {
            mBound.Clear();
        }
        SetCount((mDataProvider == null || mItemRenderer == null) ? 0 : mDataProvider.Count);
        mRenderMap.Clear();
        // Bounds first, so the scroll view resets against the new content size.
        CalculateBounds();
        if (mChildren.size > 0)
        {
            ResetPosition();
        }
    }

    private void FindScroll()
    {
        if (mPanel == null)
        {
            mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        }
        if (mScroll == null)
        {
            mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
            // The layouts always reset a scroll view; a view without one gets it on its panel.
            if (mScroll == null)
            {
                GameObject host = mPanel != null ? mPanel.gameObject : (transform.parent != null ? transform.parent.gameObject : gameObject);
                mScroll = host.AddComponent<UIScrollView>();
            }
        }
    }

    private void SetCount(int count)
    {
        if (mChildren.size > count)
        {
            List<Transform> keep = new List<Transform>();
            for (int i = 0; i < mChildren.size; i++)
            {
                if (i < count)
                {
                    keep.Add(mChildren[i]);
                }
                else
                {
                    mBound.Remove(mChildren[i]);
                    ListRows.Drop(mChildren[i]);
                }
            }
            mChildren.Clear();
            for (int i = 0; i < keep.Count; i++)
            {
                mChildren.Add(keep[i]);
            }
        }
        while (mChildren.size < count)
        {
            mChildren.Add(ListRows.Create(mItemRenderer, transform, mChildren.size, mHandler));
        }
    }

    private void OnAddItem(object data)
    {
        Rebuild(false);
    }

    private void OnRemoveItem(object data)
    {
        Rebuild(false);
    }

    private void OnClearItem(object data)
    {
        Rebuild(false);
    }

    /// <summary>
    /// Redraws the rows that show this item; an entry replaced through the indexer is handed over.
    /// </summary>
    private void OnUpdateItem(object data)
    {
        foreach (KeyValuePair<int, Transform> pair in mRenderMap)
        {
            if (pair.Key >= mDataProvider.Count || !Equals(mDataProvider[pair.Key], data))
                continue;
            UIScriptBehaviour renderer = pair.Value.GetComponent<UIScriptBehaviour>();
            if (renderer == null)
                continue;
            object item = mDataProvider[pair.Key];
            mBound[pair.Value] = item;
            if (ReferenceEquals(renderer.Data, item))
            {
                renderer.InvalidNow();
            }
            else
            {
                renderer.Data = item;
            }
        }
    }
}
