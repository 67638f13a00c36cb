// Replacement for the NGUI kit: widgets that hold a value (UIToggle, UIInput, UIProgressBar, UISlider, UIPopupList).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A check box / tab. Toggles with the same non-zero group form a radio group among the enabled
/// ones: switching one on switches the others off, and a grouped toggle can't be switched off
/// directly (unless optionCanBeNone). Before Start, value only sets startsActive; Start applies it
/// (running onChange). onChange runs on every change with UIToggle.current set, except while
/// another toggle's onChange is running (as in NGUI). OnClick switches it on (grouped) or flips it.
/// </summary>
public class UIToggle : UIWidgetContainer
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive = true;
    private bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    protected void OnEnable()
    {
        list.Add(this);
    }

    protected void OnDisable()
    {
        list.Remove(this);
    }

    protected void Start()
    {
        if (mStarted)
        {
            return;
        }
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected void OnClick()
    {
        if (enabled && UICamera.IsHittable(gameObject))
        {
            value = !value;
        }
    }

    private void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group)
                {
                    if (other.mStarted)
                    {
                        other.Set(false);
                    }
                    else
                    {
                        other.startsActive = false;
                    }
                }
            }
        }
        mIsActive = state;
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

/// <summary>
/// A text field. Setting value (cut to characterLimit when that is above 0) runs onChange when the
/// text changes; Submit() runs onSubmit (as pressing Enter does). The player's `type` selects the
/// field, sets value, calls Submit() and deselects it. The optional label shows the value, or
/// defaultText while the value is empty.
/// </summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue = "";
    private string mDefaultText = "";
    private int mCharacterLimit;

    public string value
    {
        get { return mValue; }
        set
        {
            string text = value ?? "";
            if (mCharacterLimit > 0 && text.Length > mCharacterLimit)
            {
                text = text.Substring(0, mCharacterLimit);
            }
            if (text == mValue)
            {
                return;
            }
            mValue = text;
            UpdateLabel();
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public int characterLimit
    {
        get { return mCharacterLimit; }
        set
        {
            mCharacterLimit = value;
            this.value = mValue;
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value)
            {
                selection = this;
            }
            else if (selection == this)
            {
                selection = null;
            }
        }
    }

    /// <summary>Runs onSubmit with UIInput.current set (what Enter does).</summary>
    public void Submit()
    {
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onSubmit);
            }
            finally
            {
                current = null;
            }
        }
    }

    protected void OnClick()
    {
        isSelected = true;
    }

    protected void Start()
    {
        if (label != null && mDefaultText.Length == 0 && mValue.Length == 0)
        {
            mDefaultText = label.text;   // the label's own text is the hint, as in NGUI
        }
        UpdateLabel();
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = mValue.Length > 0 ? mValue : mDefaultText;
        }
    }
}

/// <summary>
/// A bar from 0 to 1. value is clamped and, with numberOfSteps above 1, read back snapped to the
/// steps. onChange runs once at Start and on each change after it, with UIProgressBar.current set.
/// </summary>
public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float mValue = 1f;
    private bool mStarted;

    public float value
    {
        get
        {
            if (numberOfSteps > 1)
            {
                return System.MathF.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (mStarted && before != this.value)
            {
                Notify();
            }
        }
    }

    protected void Start()
    {
        mStarted = true;
        Notify();
    }

    private void Notify()
    {
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UISlider : UIProgressBar
{
}

/// <summary>
/// A drop-down choice among items. value set runs onChange when it changes, with
/// UIPopupList.current set; at Start an empty value takes the first item.
/// </summary>
public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mSelected;

    public string value
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value)
            {
                return;
            }
            mSelected = value;
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    public void AddItem(string text)
    {
        items.Add(text);
    }

    protected void Start()
    {
        if (string.IsNullOrEmpty(mSelected) && items.Count > 0)
        {
            value = items[0];
        }
    }
}
