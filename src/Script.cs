using UnityEngine;

/// <summary>
/// Base of scripted views: the logic lives in the class of the same simple name in the hot-update
/// assembly (see ScriptManager), reached through CallMethod.
/// </summary>
public class Script : MonoBehaviour
{
    /// <summary>
    /// Binds this component to its script object and runs the script's Start (once; a Start
    /// already called by name is not repeated).
    /// </summary>
    protected virtual void Start()
    {
        CallMethod("Start");
    }

    /// <summary>
    /// Binds the script object now without starting it, for popups that call Start by name
    /// themselves right after they are made.
    /// </summary>
    public void InitLight()
    {
        ScriptManager.Instance.Bind(this);
    }

    /// <summary>
    /// Calls the script's method of that name and returns its result; nothing happens when there
    /// is no script class or no such method.
    /// </summary>
    public object CallMethod(string name, params object[] args)
    {
        return ScriptManager.Instance.Call(this, name, args);
    }

    public object Call(string name)
    {
        return ScriptManager.Instance.Call(this, name, null);
    }
}
