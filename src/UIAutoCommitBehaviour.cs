/*
 * Defers CommitData until Start. Calling InvalidNow before Start only sets a pending flag, which
 * Start then flushes through Validate; calls after Start commit at once. onValidate fires only on
 * the deferred path, and Update is switched off because all work is driven by calls.
 */
using UnityEngine;

public class UIAutoCommitBehaviour : Script 
{
    public VoidEventHandler onValidate;
    protected bool mIsStart = false;
    protected bool mInvalidate = false;

    protected override void Start()
    {
        base.Start();

        mIsStart = true;
        enabled = false;
        Validate();
    }

    protected virtual void CommitData() { }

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
