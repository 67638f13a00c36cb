/*
 * Forwards Unity's trigger enter, stay and exit messages for this object's required collider to
 * three assignable handlers, passing the other collider; an unassigned handler simply drops that
 * event.
 */
using UnityEngine;

[RequireComponent (typeof (Collider))]
public class ColliderObserver : MonoBehaviour
{
    public ColliderEventHandler onEnterTrigger;
    public ColliderEventHandler onStayTrigger;
    public ColliderEventHandler onExitTrigger;

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (onEnterTrigger != null)
            onEnterTrigger(other);
    }

    protected virtual void OnTriggerStay(Collider other)
    {
        if (onStayTrigger != null)
            onStayTrigger(other);
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        if (onExitTrigger != null)
            onExitTrigger(other);
    }
}
