using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// List widget: one instance of ItemRenderer per item of DataProvider, made under this transform
/// and named after it plus its index. Each row's renderer gets its item as Data and the list's eventHandler.
/// Rows follow the collection at once (add, remove, update, clear change only the rows involved),
/// then a UIGrid or UITable on this object repositions them, or they are stacked downward.
/// Assigning DataProvider or ItemRenderer, or calling InvalidAnimateNow, rebuilds at once and calls
/// onValidate at once; after changes made through the collection onValidate runs once, in the next
/// Update, so a loop of Adds is reported as one change.
/// </summary>
public class UIListContent : MonoBehaviour
{
    /// <summary>
    /// At most this many rows are made; 0 makes one row per item.
    /// </summary>
    public int childrenCount;
    public VoidEventHandler onValidate;

    protected ListCollection mDataProvider;
    protected GameObject mItemRenderer;
    protected TypeEventHandler mHandler;
    protected List<Transform> mChildren = new List<Transform>();
    protected List<object> mBound = new List<object>();
    protected bool mValidatePending;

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
            // Assigning the same collection again still refreshes every row.
            Rebuild(true, 0);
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
                ClearChildren();
                Rebuild(true, 0);
            }
        }
    }

    public TypeEventHandler eventHandler
    {
        get { return mHandler; }
        set
        {
            mHandler = value;
            for (int i = 0; i < mChildren.Count; i++)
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
        Rebuild(true, animation);
    }

    private void Update()
    {
        if (mValidatePending)
        {
            mValidatePending = false;
            if (onValidate != null)
            {
                onValidate();
            }
        }
    }

    private void OnDestroy()
    {
        Listen(false);
        mDataProvider = null;
    }

    private void Listen(bool on)
    {
        ListRows.Follow(mDataProvider, on, OnAddItem, OnRemoveItem, OnUpdateItem, OnClearItem);
    }

    private void Rebuild(bool rebind, int animation)
    {
        Sync(rebind);
        if (animation > 0)
        {
            for (int i = 0; i < mChildren.Count; i++)
            {
                ListRows.PlayShow(mChildren[i].gameObject, animation == 2 ? i * 0.05f : 0f);
            }
        }
        mValidatePending = false;
        if (onValidate != null)
        {
            onValidate();
        }
    }

    /// <summary>
    /// Makes the rows match the collection: row i shows item i. Rows whose item is unchanged are
    /// left alone unless rebind is set; surplus rows at the end are removed.
    /// </summary>
    protected void Sync(bool rebind)
    {
        int count = (mDataProvider == null || mItemRenderer == null) ? 0 : mDataProvider.Count;
        if (childrenCount > 0 && count > childrenCount)
        {
            count = childrenCount;
        }
        for (int i = 0; i < count; i++)
        {
            object item = mDataProvider[i];
            if (i >= mChildren.Count)
            {
                CreateChild(i);
                Bind(i, item);
            }
            else if (rebind || !Equals(mBound[i], item))
            {
                Bind(i, item);
            }
        }
        for (int i = mChildren.Count - 1; i >= count; i--)
        {
            Transform row = mChildren[i];
            mChildren.RemoveAt(i);
            mBound.RemoveAt(i);
            ListRows.Drop(row);
        }
        Reposition();
    }

    private void CreateChild(int index)
    {
        mChildren.Add(ListRows.Create(mItemRenderer, transform, index, mHandler));
        mBound.Add(null);
    }

    private void Bind(int index, object item)
    {
        mBound[index] = item;
        UIScriptBehaviour renderer = mChildren[index].GetComponent<UIScriptBehaviour>();
        if (renderer == null)
            return;
        UIItemRenderer itemRenderer = renderer as UIItemRenderer;
        if (itemRenderer != null)
        {
            itemRenderer.eventHandler = mHandler;
        }
        // The same object again only needs a redraw; a new one is handed over as Data.
        if (item != null && ReferenceEquals(renderer.Data, item))
        {
            renderer.InvalidNow();
        }
        else
        {
            renderer.Data = item;
        }
    }

    /// <summary>
    /// A UIGrid or UITable on this object places the rows; without one they are stacked downward,
    /// each below the widgets of the previous one.
    /// </summary>
    protected void Reposition()
    {
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
            return;
        }
        UITable table = GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
            return;
        }
        float y = 0f;
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            // Puts the top of the row's widgets at y; for example, a 40 high centred row goes to
            // y - 20 and the next row starts 40 lower.
            t.localPosition = new Vector3(0f, y - (b.min.y + b.size.y) * t.localScale.y, 0f);
            y -= b.size.y * t.localScale.y;
        }
    }

    private void ClearChildren()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            ListRows.Drop(mChildren[i]);
        }
        mChildren.Clear();
        mBound.Clear();
    }

    private void OnAddItem(object data)
    {
        Sync(false);
        mValidatePending = true;
    }

    private void OnRemoveItem(object data)
    {
        Sync(false);
        mValidatePending = true;
    }

    /// <summary>
    /// Only the rows showing that item are refreshed; an entry replaced through the indexer is
    /// handed to its row.
    /// </summary>
    private void OnUpdateItem(object data)
    {
        int count = Mathf.Min(mChildren.Count, mDataProvider.Count);
        for (int i = 0; i < count; i++)
        {
            if (Equals(mDataProvider[i], data))
            {
                Bind(i, mDataProvider[i]);
            }
        }
    }

    private void OnClearItem(object data)
    {
        Sync(false);
        mValidatePending = true;
    }
}
