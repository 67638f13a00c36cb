using UnityEngine;

/// <summary>
/// Row work that the list controls (UIListContent, UIListLayout) share: making a row from the item
/// renderer, dropping it, fading it in, and following a ListCollection's changes.
/// </summary>
public static class ListRows
{
    /// <summary>
    /// Row index made from prefab under parent, at the parent's origin, named prefab name + index
    /// (e.g. TabItemRender0, as the guide looks rows up), active, with the list's handler.
    /// </summary>
    public static Transform Create(GameObject prefab, Transform parent, int index, TypeEventHandler handler)
    {
        GameObject child = Object.Instantiate(prefab) as GameObject;
        Transform t = child.transform;
        t.parent = parent;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        child.name = prefab.name + index;
        child.SetActive(true);
        UIItemRenderer item = child.GetComponent<UIItemRenderer>();
        if (item != null)
        {
            item.eventHandler = handler;
        }
        return t;
    }

    /// <summary>
    /// Takes a row out of the layout now; the engine destroys it at the end of the frame.
    /// </summary>
    public static void Drop(Transform row)
    {
        GameObject go = row.gameObject;
        go.SetActive(false);
        go.transform.parent = null;
        Object.Destroy(go);
    }

    /// <summary>
    /// Fades a row in after delay seconds; only a row whose root is a widget can fade.
    /// </summary>
    public static void PlayShow(GameObject go, float delay)
    {
        if (go.GetComponent<UIWidget>() == null)
            return;
        TweenAlpha tween = TweenAlpha.Begin(go, 0.25f, 1f);
        tween.from = 0f;
        tween.delay = delay;
    }

    /// <summary>
    /// Adds (on) or removes the list's handlers of the collection's four events.
    /// </summary>
    public static void Follow(ListCollection list, bool on, EventHandler add, EventHandler remove, EventHandler update, EventHandler clear)
    {
        if (list == null)
            return;
        if (on)
        {
            list.OnAddItem += add;
            list.OnRemoveItem += remove;
            list.OnUpdateItem += update;
            list.OnClearItem += clear;
        }
        else
        {
            list.OnAddItem -= add;
            list.OnRemoveItem -= remove;
            list.OnUpdateItem -= update;
            list.OnClearItem -= clear;
        }
    }
}
