/*
 * A popup for picking an integer from 1 to a maximum with plus and minus buttons, a slider and a
 * text input, all kept in step through ChangeValue. Show builds it from a prefab and calls
 * SetData. Confirm passes the value to the handler and then destroys the popup, as Cancel does.
 */
using UnityEngine;

public class ValueAlert : MonoBehaviour
{
    public UILabel Title;
    public UIInput Input;
    public UISlider Slider;
    public UIButton Add;
    public UIButton Sub;
    public UIButton Confirm;
    public UIButton Cancel;
    public UILabel ConfirmLabel;
    public UILabel CancelLabel;

    private int mMax;
    private int mRate;
    private int mValue;

    private EventHandler mEventHandler;

    public EventHandler EventHandler
    {
        set { mEventHandler = value; }
    }

    public void SetData(int max, int rate, string title)
    {
        mMax = max;
        mRate = rate;
        mValue = mMax;
        Title.text = title;
        ConfirmLabel.text = XmlModel.GetLanguage("com_confirm");
        CancelLabel.text = XmlModel.GetLanguage("com_cancel");

        // With max under 20 the slider snaps to whole values; max 4 gives 5 steps at 0, 0.25, 0.5,
        // 0.75 and 1.
        if (mMax < 20)
        {
            Slider.numberOfSteps = mMax + 1;
        }
        Input.value = mValue.ToString();
        Slider.value = (float)mValue / (float)mMax;
    }

    public void OnAdd()
    {
        // rate is the step of each press; max 10, rate 3 and value 9 gives 12, which is clamped to
        // 10.
        ChangeValue(mValue + mRate);
    }

    public void OnSub()
    {
        ChangeValue(mValue - mRate);
    }

    public void OnChange()
    {
        // max 10 and slider 0.26 round to 3; slider 0 rounds to 0 and is clamped to 1.
        ChangeValue(Mathf.RoundToInt(mMax * Slider.value));
    }

    public void OnInput()
    {
        // An empty input sets 0 without the clamp, so Confirm right after reports 0.
        if (Input.value != string.Empty)
            ChangeValue(int.Parse(Input.value));
        else
        {
            mValue = 0;
            Slider.value = 0;
        }
    }

    private void ChangeValue(int num)
    {
        mValue = num;
        if (mValue > mMax)
        {
            mValue = mMax;
        }
        if (mValue < 1)
        {
            mValue = 1;
        }
        Input.value = mValue.ToString();
        Slider.value = (float)mValue / (float)mMax;
    }

    public void OnConfirm()
    {
        if (mEventHandler != null)
        {
            mEventHandler(mValue);
        }
        OnCancel();
    }

    public void OnCancel()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 显示弹窗
    /// </summary>
    public static void Show(int max, EventHandler eventHandler = null, string title = "", int rate = 1, Transform parent = null)
    {
        GameObject prefab = AssetManager.LoadAtCommon("ValueAlert");
        // Nothing opens when the prefab is missing or max is not positive.
        if (prefab == null || max <= 0)
        {
            return;
        }

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(go, true, false, parent);

        ValueAlert valueAlert = go.GetComponent<ValueAlert>();
        valueAlert.EventHandler = eventHandler;
        valueAlert.SetData(max, rate, title);
    }
}
