using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popups over the modules: each goes under the given parent or the UI root, keeps its own name
/// ("Alert(Clone)"), and is destroyed by RemovePopup. Popups added with an animation or overlay
/// get panel depths above DepthConfig.Popup, each above the ones before.
/// </summary>
public class PopupManager
{
    private const int DEPTH_STEP = 10;

    private static List<GameObject> mPopups = new List<GameObject>();

    /// <summary>
    /// Adds go as a popup. isAnim scales it in; isAnim or isOverlay put it on the popup layer (its
    /// panels raised above DepthConfig.Popup and earlier popups). Plain adds (the city, tips)
    /// keep their own depths. The popup holding the CityController becomes ModuleManager.City.
    /// </summary>
    public static void AddPopup(GameObject go, bool isAnim = true, bool isOverlay = false, Transform parent = null)
    {
        if (go == null)
        {
            return;
        }
        mPopups.RemoveAll(p => p == null);
        mPopups.Remove(go);

        go.transform.parent = parent != null ? parent : ModuleManager.Root;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        if (go.GetComponent<CityController>() != null)
        {
            ModuleManager.City = go;
        }

        if (isAnim || isOverlay)
        {
            RaiseDepth(go, DepthConfig.Popup + DEPTH_STEP * (mPopups.Count + 1));
        }
        if (isAnim)
        {
            go.transform.localScale = Vector3.one * 0.8f;
            TweenScale.Begin(go, 0.15f, Vector3.one);
        }
        mPopups.Add(go);
    }

    /// <summary>
    /// Destroys the popup at once (there is no closing animation, whatever isAnim says).
    /// </summary>
    public static void RemovePopup(GameObject go, bool isAnim = false)
    {
        if (go == null)
        {
            return;
        }
        mPopups.Remove(go);
        Object.Destroy(go);
    }

    /// <summary>
    /// Shifts all panels of go so its lowest one is at least depth; never lowers them.
    /// </summary>
    private static void RaiseDepth(GameObject go, int depth)
    {
        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
        if (panels.Length == 0)
        {
            return;
        }
        int lowest = int.MaxValue;
        foreach (UIPanel panel in panels)
        {
            lowest = Mathf.Min(lowest, panel.depth);
        }
        if (lowest >= depth)
        {
            return;
        }
        foreach (UIPanel panel in panels)
        {
            panel.depth += depth - lowest;
        }
    }
}
