using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Observable list used as the data provider of the list widgets. Add, Remove, UpdateItem and Clear
/// raise OnAddItem, OnRemoveItem, OnUpdateItem and OnClearItem with the item (Clear passes null),
/// so a list shown on screen follows every change.
/// </summary>
public class ListCollection : IEnumerable
{
    private List<object> mList = new List<object>();

    public event EventHandler OnAddItem;
    public event EventHandler OnRemoveItem;
    public event EventHandler OnUpdateItem;
    public event EventHandler OnClearItem;

    public int Count
    {
        get { return mList.Count; }
    }

    /// <summary>
    /// Setting an entry only replaces it; callers follow with UpdateItem to refresh its row.
    /// </summary>
    public object this[int index]
    {
        get { return mList[index]; }
        set { mList[index] = value; }
    }

    public void Add(object item)
    {
        mList.Add(item);
        if (OnAddItem != null)
        {
            OnAddItem(item);
        }
    }

    /// <summary>
    /// An item that is not in the list is ignored and raises nothing.
    /// </summary>
    public void Remove(object item)
    {
        if (mList.Remove(item) && OnRemoveItem != null)
        {
            OnRemoveItem(item);
        }
    }

    /// <summary>
    /// The item changed in place; only the rows showing it are refreshed.
    /// </summary>
    public void UpdateItem(object item)
    {
        if (OnUpdateItem != null)
        {
            OnUpdateItem(item);
        }
    }

    public void Clear()
    {
        mList.Clear();
        if (OnClearItem != null)
        {
            OnClearItem(null);
        }
    }

    public int IndexOf(object item)
    {
        return mList.IndexOf(item);
    }

    public IEnumerator GetEnumerator()
    {
        return mList.GetEnumerator();
    }
}
