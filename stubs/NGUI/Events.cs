// Replacement for the NGUI kit: event delivery (EventDelegate, UIEventListener, UICamera, UIButton, drag and drop).
//
// How input reaches NGUI here: there is no camera ray-cast. Whoever plays (the Player) sends the
// engine messages that NGUI's UICamera would send, with GameObject.SendMessage (every component
// of the object whose method has that name is called, enabled or not):
//   click A:      UICamera.lastWorldPosition = A's position (optional); A.SendMessage("OnClick")
//                 (an "OnPress(true)" before and "OnPress(false)" after may be sent too)
//   drag A onto B: A.SendMessage("OnDragStart"); A.SendMessage("OnDrag", (Vector2)delta);
//                 UICamera.hoveredObject = B; A.SendMessage("OnDragEnd"); (then B "OnDrop"(A) if wanted)
//                 A UIDragDropItem on A releases onto UICamera.hoveredObject (B).
//   type into A:  see UIInput (value, then Submit()).
// Objects whose collider is disabled get no clicks from UIEventListener/UIButton, as NGUI's ray-cast
// would not hit them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A call to run later: either a C# callback, or a method (no parameters, or one bound to the raising
/// toggle's or input's value) by name on a component (what an inspector entry / a view file's
/// `&path:Type#Method` makes). A callback whose target
/// component has been destroyed is skipped, as in NGUI.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    private MonoBehaviour mTarget;
    private string mMethodName;
    private Callback mCallback;

    /// <summary>Removed from its list after it has run once (EventDelegate.Execute).</summary>
    public bool oneShot;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
    }

    public string methodName
    {
        get { return mMethodName; }
    }

    public bool isValid
    {
        get { return mCallback != null || ((object)mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    public void Set(Callback call)
    {
        mCallback = call;
        mTarget = call != null ? call.Target as MonoBehaviour : null;
        mMethodName = call != null ? call.Method.Name : null;
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mCallback = null;
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>Runs the call; false when there is nothing (left) to call.</summary>
    public bool Execute()
    {
        if ((object)mTarget != null && mTarget == null)
        {
            return false;   // the target component was destroyed
        }
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if ((object)mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(mTarget, null);
                return true;
            }
        }
        // An inspector entry may bind its one parameter to the value of the widget raising the
        // event: a bool from the toggle that changes, a string from the input that submits.
        foreach (MethodInfo m in mTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (m.Name != mMethodName || ps.Length != 1) continue;
            if (ps[0].ParameterType == typeof(bool) && UIToggle.current != null) { m.Invoke(mTarget, new object[] { UIToggle.current.value }); return true; }
            if (ps[0].ParameterType == typeof(string) && UIInput.current != null) { m.Invoke(mTarget, new object[] { UIInput.current.value }); return true; }
        }
        Debug.Log("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is Callback call)
        {
            if (call.Equals(mCallback))
            {
                return true;
            }
            return (object)mTarget != null && ReferenceEquals(call.Target, mTarget) && call.Method.Name == mMethodName;
        }
        if (obj is EventDelegate del)
        {
            if (mCallback != null)
            {
                return mCallback.Equals(del.mCallback);
            }
            return del.mCallback == null && ReferenceEquals(mTarget, del.mTarget) && mMethodName == del.mMethodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
    }

    public override string ToString()
    {
        return ((object)mTarget != null ? mTarget.GetType().Name : "") + "/" + mMethodName;
    }

    /// <summary>Runs every entry in order; one-shot entries are removed after they ran. Entries may change the list.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                {
                    break;
                }
                if (list[i] != del)
                {
                    continue;   // the list changed under us; look at this index again
                }
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    /// <summary>Replaces the list's contents by this one callback.</summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        list.Clear();
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>Adds the callback unless an equal one is already there (that one is returned).</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(callback))
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null)
        {
            return;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(ev))
            {
                return;
            }
        }
        EventDelegate copy = ev.mCallback != null ? new EventDelegate(ev.mCallback) : new EventDelegate(ev.mTarget, ev.mMethodName);
        copy.oneShot = ev.oneShot;
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i] != null && list[i].Equals(callback))
                {
                    list.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i] != null && list[i].Equals(ev))
                {
                    list.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }
}

/// <summary>Per-object C# callbacks for the input messages; Get adds it on first use.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public object parameter;
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    protected void OnClick()
    {
        if (onClick != null && UICamera.IsHittable(gameObject))
        {
            onClick(gameObject);
        }
    }

    protected void OnPress(bool isPressed)
    {
        if (onPress != null && UICamera.IsHittable(gameObject))
        {
            onPress(gameObject, isPressed);
        }
    }

    protected void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }
}

/// <summary>The input camera: only the state the code reads and Notify.</summary>
public class UICamera : MonoBehaviour
{
    /// <summary>World position of the last touch; the player may set it before a click.</summary>
    public static Vector3 lastWorldPosition;

    /// <summary>The object under the touch; the player sets it to the drop target before OnDragEnd.</summary>
    public static GameObject hoveredObject;

    /// <summary>Sends funcName (with obj, or with no argument when obj is null) to go's components.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null)
        {
            return;
        }
        if (obj == null)
        {
            go.SendMessage(funcName);
        }
        else
        {
            go.SendMessage(funcName, obj);
        }
    }

    /// <summary>False when the object's collider is switched off (NGUI's ray-cast would miss it).</summary>
    public static bool IsHittable(GameObject go)
    {
        Collider col = go.GetComponent<Collider>();
        return col == null || col.enabled;
    }
}

public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>Colour feedback of a button: nothing is drawn, so it holds no state.</summary>
public class UIButtonColor : UIWidgetContainer
{
}

/// <summary>A button: runs onClick on OnClick while isEnabled, with UIButton.current set meanwhile.</summary>
public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// Enabled and clickable. Setting it switches the collider when there is one (as NGUI does),
    /// else the component itself.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            return enabled && UICamera.IsHittable(gameObject);
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}

/// <summary>
/// Something that can be dragged and dropped. Messages: OnDragStart() begins (OnDragDropStart
/// remembers the parent in mParent and switches the collider off), OnDrag(delta) moves it
/// (OnDragDropMove), OnDragEnd() drops it on UICamera.hoveredObject (OnDragDropRelease: the base
/// puts it back under mParent where it started and switches the collider on again).
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
    protected Transform mTrans;
    protected Transform mParent;
    protected Collider mCollider;
    protected bool mDragging;
    private Vector3 mStartPosition;

    protected virtual void Start()
    {
        mTrans = transform;
        mCollider = GetComponent<Collider>();
    }

    protected virtual void OnDragStart()
    {
        if (!enabled || mDragging)
        {
            return;
        }
        mDragging = true;
        OnDragDropStart();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (mDragging)
        {
            OnDragDropMove(delta);
        }
    }

    protected virtual void OnDragEnd()
    {
        if (!mDragging)
        {
            return;
        }
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
        if (mTrans == null)
        {
            mTrans = transform;
        }
        if (mCollider == null)
        {
            mCollider = GetComponent<Collider>();
        }
        mParent = mTrans.parent;
        mStartPosition = mTrans.localPosition;
        if (mCollider != null)
        {
            mCollider.enabled = false;
        }
    }

    protected virtual void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition = mTrans.localPosition + new Vector3(delta.x, delta.y, 0f);
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mCollider != null)
        {
            mCollider.enabled = true;
        }
        mTrans.parent = mParent;
        mTrans.localPosition = mStartPosition;
        OnDragDropEnd();
    }

    protected virtual void OnDragDropEnd()
    {
    }
}

/// <summary>Passes drags on this object to the scroll view above it.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private UIScrollView Find()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
        return scrollView;
    }

    protected void OnPress(bool pressed)
    {
        if (enabled && Find() != null)
        {
            scrollView.Press(pressed);
        }
    }

    protected void OnDrag(Vector2 delta)
    {
        if (enabled && Find() != null)
        {
            scrollView.Drag(delta);
        }
    }

    protected void OnDragEnd()
    {
        if (enabled && Find() != null)
        {
            scrollView.Press(false);
        }
    }
}
