using UnityEngine;

/// <summary>
/// Base of item renderers and builds: holds a data value and commits it to the view, at once after
/// Start or deferred until Start when set earlier.
/// </summary>
public class UIScriptBehaviour : MonoBehaviour
{
    public VoidEventHandler onValidate;
    protected object mData;
    protected bool mInvalidate = false;
    protected bool mIsStart = false;

    public virtual object Data
    {
        get { return mData; }
        set
        {
            mData = value;
            InvalidNow();
        }
    }

    protected virtual void Start()
    {
        mIsStart = true;
        Validate();
    }

    protected virtual void CommitData() { }

    /// <summary>
    /// Runs a commit that was deferred, then onValidate.
    /// </summary>
    public virtual void Validate()
    {
        if (mInvalidate)
        {
            mInvalidate = false;
            CommitData();
            if (onValidate != null)
            {
                onValidate();
            }
        }
    }

    public virtual void InvalidNow()
    {
        if (mIsStart)
        {
            CommitData();
        }
        else
        {
            mInvalidate = true;
        }
    }
}
