/*
 * Shows one cooldown queue entry. SetData starts a one-second timer that counts down ctime on the
 * given data. At zero the entry asks its owner to delete it by sending "Delete" with qid. The sub
 * button sends "Click" with the data.
 */
using UnityEngine;

public class UITimeQueueItemRenderer : MonoBehaviour
{
    public TypeEventHandler eventHandler;

    private UILabel mLbTime;
    private UIButton mBtnSub;

    private ColdListValue mData;
    
    /// <summary>
    /// SetData can run before Start, so both check this flag to avoid wiring the button twice.
    /// </summary>
    private bool mIsInitialize = false;

    protected virtual void Start()
    {
        if (!mIsInitialize)
        {
            Initialize();
        }
    }

    protected virtual void Initialize()
    {
        mLbTime = UnityHelper.GetLabel(transform, "Time/Label");
        mBtnSub = UnityHelper.GetButton(transform, "btnSub");
        EventDelegate.Add(mBtnSub.onClick, OnClickSub);
        mIsInitialize = true;
    }

    public void SetData(ColdListValue data)
    {
        if (!mIsInitialize)
        {
            Initialize();
        }
        mData = data;
        if (mData != null)
        {
            StartColdTime();
        }
        else
        {
            // Null data stops the countdown.
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateColdTimer);
        }
    }

    private void StartColdTime()
    {
        UpdateColdTimer();

        UpdateManager.GetInstance().RemoveTimerHandler(UpdateColdTimer);
        UpdateManager.GetInstance().AddTimerHandler(UpdateColdTimer, 1.0f);
    }

    private void UpdateColdTimer()
    {
        // The timer stays registered here, so "Delete" repeats every second until the owner clears
        // the data or destroys this object.
        if (mData.ctime <= 0)
        {
            if (eventHandler != null)
            {
                eventHandler("Delete", mData.qid);
            }
            return;
        }
        mLbTime.text = "[ff0000]" + XmlModel.GetLanguage("city_buildlist") + " " + TimeHelper.GetString(mData.ctime) + "[-]";
        // The countdown lives in the data's ctime, not in a field of this renderer.
        mData.ctime--;
    }

    private void OnClickSub()
    {
        if (eventHandler != null)
        {
            eventHandler("Click", mData);
        }
    }

    protected void OnDestroy()
    {
        UpdateManager.GetInstance().RemoveTimerHandler(UpdateColdTimer);
    }
}
