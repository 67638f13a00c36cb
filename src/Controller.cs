using UnityEngine;

/// <summary>
/// Base of screen controllers. Like Script, a controller is bound to the class of the same simple
/// name in the hot-update assembly; Load reads views from the folder of its module.
/// </summary>
public class Controller : MonoBehaviour
{
    protected bool mIsCorss;

    protected virtual void Start()
    {
        CallMethod("Start");
    }

    /// <summary>
    /// Subclasses forward OnDestroy to their script themselves, so the base does nothing.
    /// </summary>
    protected virtual void OnDestroy()
    {
    }

    public object CallMethod(string name, params object[] args)
    {
        return ScriptManager.Instance.Call(this, name, args);
    }

    /// <summary>
    /// A view of this controller's module: name may hold a folder ("view/Bag").
    /// </summary>
    protected GameObject Load(string name)
    {
        return LoadAtModule(name, ModuleManager.GetModuleName(this));
    }

    protected GameObject LoadAtModule(string name, string module)
    {
        return AssetManager.LoadAtModule(name, module);
    }
}
