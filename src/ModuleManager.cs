using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the game's modules. A module "X" is the view Modules/X/X (or the bundle X), made through
/// AssetManager.LoadModule, named "X" and put under Parent: the UI root before the city exists
/// (Load, Login: each replaces the last), the city afterwards. Open modules form a stack whose top
/// is Current; the map (DragModules: Home, Expedition, World, Mine, Place) is CurDrag, lies beneath the windows,
/// is replaced by the next map and is left by Hide().
/// </summary>
public class ModuleManager
{
    /// <summary>
    /// Modules the player drags around as the city's map; one at a time.
    /// </summary>
    public static List<string> DragModules = new List<string> { "Home", "Expedition", "World", "Mine", "Place" };

    /// <summary>
    /// Modules that showing another with hideOthers leaves open (the guide ends only by itself).
    /// </summary>
    public static List<string> KeepModules = new List<string> { "Guide" };
    /// <summary>
    /// Modules shown over everything, under the UI root instead of the city (the battle screens,
    /// which play while a screen may have hidden the city); they close no other module.
    /// </summary>
    public static List<string> RootModules = new List<string> { "Battle", "TeamBattle" };

    /// <summary>
    /// The data given to the last Show, for the shown module to read when it starts.
    /// </summary>
    public static object Data;

    public static GameObject CurDrag;

    private static List<GameObject> mModules = new List<GameObject>();
    private static Dictionary<string, GameObject> mHidden = new Dictionary<string, GameObject>();
    private static Transform mRoot;
    private static Transform mParent;
    private static GameObject mCity;
    private static GameObject mUIPanel;

    /// <summary>
    /// The NGUI root of the scene (UIRoot.list[0]); one is made when the scene has none.
    /// </summary>
    public static Transform Root
    {
        get
        {
            if (mRoot == null)
            {
                if (UIRoot.list != null && UIRoot.list.Count > 0 && UIRoot.list[0] != null)
                {
                    mRoot = UIRoot.list[0].transform;
                }
                else
                {
                    GameObject go = new GameObject("UIRoot");
                    go.AddComponent<UIRoot>();
                    mRoot = go.transform;
                }
            }
            return mRoot;
        }
    }

    /// <summary>
    /// The city (set by PopupManager when the popup holding the CityController is added).
    /// </summary>
    public static GameObject City
    {
        get { return mCity; }
        set { mCity = value; }
    }

    /// <summary>
    /// The city's HUD, the city itself unless set otherwise.
    /// </summary>
    public static GameObject UIPanel
    {
        get { return mUIPanel != null ? mUIPanel : City; }
        set { mUIPanel = value; }
    }

    /// <summary>
    /// Where modules go: the city once it exists, else the UI root (unless set otherwise).
    /// </summary>
    public static Transform Parent
    {
        get
        {
            if (mParent != null)
            {
                return mParent;
            }
            return City != null ? City.transform : Root;
        }
        set { mParent = value; }
    }

    public static GameObject Current
    {
        get
        {
            Prune();
            return mModules.Count > 0 ? mModules[mModules.Count - 1] : null;
        }
    }

    public static void Show(string name, bool hideOthers = true)
    {
        Show(name, null, hideOthers, false);
    }

    /// <summary>
    /// Shows module name with data (ModuleManager.Data). hideOthers closes the other open modules
    /// but the map and KeepModules; asPopup adds it as a popup over everything instead (closed with
    /// PopupManager.RemovePopup). A module already open is brought to the top, one hidden earlier
    /// is shown again; otherwise it is loaded (at once, or when its bundle has come).
    /// </summary>
    public static void Show(string name, object data, bool hideOthers = false, bool asPopup = false)
    {
        Data = data;
        if (asPopup)
        {
            AssetManager.LoadModule(name, delegate (object go)
            {
                PopupManager.AddPopup(go as GameObject, true, false, null);
            });
            return;
        }

        Prune();
        GameObject open = mModules.Find(m => m.name == name);
        if (open == null && mHidden.TryGetValue(name, out open))
        {
            mHidden.Remove(name);
        }
        if (open != null)
        {
            mModules.Remove(open);
            open.SetActive(true);
            Open(open, hideOthers);
            return;
        }

        AssetManager.LoadModule(name, delegate (object module)
        {
            GameObject go = module as GameObject;
            if (go == null)
            {
                return;
            }
            go.name = name;
            go.transform.parent = RootModules.Contains(name) ? Root : Parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            Open(go, hideOthers);
        });
    }

    /// <summary>
    /// Closes (destroys) the current module, unless it is the map.
    /// </summary>
    public static void Hide()
    {
        GameObject current = Current;
        if (current != null && current != CurDrag)
        {
            Hide(current, true);
        }
    }

    /// <summary>
    /// Takes go off the screen: destroyed, or else made inactive and kept for the next Show of its
    /// name.
    /// </summary>
    public static void Hide(GameObject go, bool destroy = false)
    {
        if (go == null)
        {
            return;
        }
        mModules.Remove(go);
        if (go == CurDrag)
        {
            CurDrag = null;
        }
        if (destroy)
        {
            Object.Destroy(go);
        }
        else
        {
            go.SetActive(false);
            mHidden[go.name] = go;
        }
    }

    /// <summary>
    /// Forgets every module (the scene is going).
    /// </summary>
    public static void Clear()
    {
        mModules.Clear();
        mHidden.Clear();
        CurDrag = null;
        Data = null;
        mCity = null;
        mUIPanel = null;
        mParent = null;
        mRoot = null;
    }

    /// <summary>
    /// Name of the module that holds component: the nearest open module (or the city) above it,
    /// else its class name without "Controller" or "View" (TreasuryView -> Treasury).
    /// </summary>
    public static string GetModuleName(Component component)
    {
        Prune();
        for (Transform t = component.transform; t != null; t = t.parent)
        {
            GameObject go = t.gameObject;
            if (mModules.Contains(go) || go == City)
            {
                return go.name;
            }
        }
        string name = component.GetType().Name;
        if (name.EndsWith("Controller") && name.Length > 10)
        {
            return name.Substring(0, name.Length - 10);
        }
        if (name.EndsWith("View") && name.Length > 4)
        {
            return name.Substring(0, name.Length - 4);
        }
        return name;
    }

    private static void Open(GameObject go, bool hideOthers)
    {
        string name = go.name;
        bool isDrag = DragModules.Contains(name);
        // Before the city exists the screens (Load, Login) replace each other.
        bool closeAll = City == null;
        foreach (GameObject other in mModules.ToArray())
        {
            if (other == go)
            {
                continue;
            }
            if (closeAll
                || (isDrag && other == CurDrag)
                || (hideOthers && other != CurDrag && !KeepModules.Contains(other.name) && !RootModules.Contains(name)))
            {
                Hide(other, true);
            }
        }
        if (isDrag)
        {
            // The map stays beneath the open windows.
            CurDrag = go;
            mModules.Insert(0, go);
        }
        else
        {
            mModules.Add(go);
        }
    }

    private static void Prune()
    {
        // Destroyed objects compare equal to null (the scene may have been reloaded).
        mModules.RemoveAll(m => m == null);
        if (CurDrag == null)
        {
            CurDrag = null;
        }
        if (mCity == null)
        {
            mCity = null;
        }
    }
}
