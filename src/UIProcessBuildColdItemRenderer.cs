/*
 * Renders one build-queue slot and its cooldown. CommitData picks the state from qid. A positive
 * qid starts a countdown from ctime seconds, driven by an UpdateManager timer handler. The values
 * -1, -2 and any other non-positive value show fixed states and remove the timer. The add and
 * subtract buttons pass the row data to the list's event handler, and the add path may first show
 * a cost confirmation. A "Speedqueue" notification from CityModel, or destruction, also removes
 * the timer.
 */
using UnityEngine;

public class UIProcessBuildColdItemRenderer : UIItemRenderer
{
    private UILabel mLblShow;                         //显示标签

    private UIButton mBtnAdd;                           //添加按钮
    private UIButton mBtnSub;                           //减少按钮

    private int times;
    private CityModel mModel;
    private ColdListValue value;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<CityModel>();
        mModel.AddObserver("Speedqueue", removeTimeSuccess);
        // 绑定UI控件
        mLblShow = UnityHelper.GetLabel(transform, "Label");
        mBtnAdd = UnityHelper.GetButton(transform, "add");
        EventDelegate.Add(mBtnAdd.onClick, ClickAdd);
        mBtnSub = UnityHelper.GetButton(transform, "sub");
        EventDelegate.Add(mBtnSub.onClick, ClickSub);

        base.Start();
    }
    protected override void CommitData()
    {
        if (mData != null)
        {
            value = mData as ColdListValue;

            if (value.qid > 0)
            {
                mLblShow.text = "[ff0000]" + XmlModel.GetLanguage("city_duilie") + " 00:00:00[-]";
                mBtnSub.gameObject.SetActive(true);
                mBtnAdd.gameObject.SetActive(false);
                // times holds the remaining seconds, and UpdateServerTime decrements it each time
                // it draws.
                times = value.ctime;
                StartServerTime(times);
            }
            else
            {
                mBtnSub.gameObject.SetActive(false);
                mBtnAdd.gameObject.SetActive(true);

                // -1 shows a zeroed timer with both buttons hidden, and -2 shows the empty-slot
                // text with the add button enabled. Any other non-positive qid hides the whole
                // row.
                if (value.qid == -1)
                {
                    mLblShow.text = XmlModel.GetLanguage("city_duilie") + " 00:00:00";
                    mBtnAdd.gameObject.SetActive(false);
                    gameObject.SetActive(true);

                }
                else if (value.qid == -2)
                {
                    mLblShow.text = XmlModel.GetLanguage("city_duilienull");
                    mBtnAdd.isEnabled = true;
                    gameObject.SetActive(true);
                }
                else
                {
                    mLblShow.text = XmlModel.GetLanguage("city_duilienull");
                    mBtnAdd.isEnabled = true;
                    gameObject.SetActive(false);

                }
                // A recycled renderer may still have a countdown registered for earlier data, so
                // the handler is removed for every non-counting state.
                UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);

            }
        }
    }

    private void StartServerTime(long time)
    {
        if (time > 0)
        {
            UpdateServerTime();
            // Removing the handler first keeps a repeated CommitData on the same row from
            // registering it twice.
            UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
            UpdateManager.GetInstance().AddTimerHandler(UpdataCountDownTime, 1, -1);
        }
        else
        {
            mLblShow.text = XmlModel.GetLanguage("city_duilie") + " 00:00:00";
        }
    }

    private void UpdataCountDownTime()
    {
        UpdateServerTime();

        // Trace from times = 1: the first tick shows 00:00:01 and leaves 0, and the next tick
        // shows 00:00:00 and leaves -1. The timer then stops and both buttons end up hidden.
        if (times < 0)
        {
            UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
            mBtnSub.gameObject.SetActive(false);
            mBtnAdd.gameObject.SetActive(true);
            mLblShow.text = XmlModel.GetLanguage("city_duilie") + " 00:00:00";
            mBtnAdd.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新UI显示
    /// </summary>
    private void UpdateServerTime()
    {
        // Hours, minutes and seconds come from integer division, e.g. 3725 gives 01:02:05. The
        // label shows the value from before the decrement.
        mLblShow.text = "[ff0000]" + XmlModel.GetLanguage("city_duilie") + " " + string.Format("{0:00}:{1:00}:{2:00}", times / 3600, (times % 3600) / 60, (times % 3600) % 60) + "[-]";

        times--;
    }

    private void ClickAdd()
    {
        if (mModel.maxTimeCount >= 2 && SettingConfig.isGoldNewProcess)
        {
            // The confirmation quotes 2000 when maxTimeCount is above 2 and 500 when it is exactly
            // 2.
            Alert.Show(string.Format(XmlModel.GetLanguage("city_addTime"), mModel.maxTimeCount > 2 ? 2000 : 500), null, 15u, null, OnConfirmAdd);
        }
        else
        {
            OnConfirmAdd(1);
        }
    }

    private void OnConfirmAdd(uint type)
    {
        // Only choice 1 proceeds. The direct path in ClickAdd passes 1 without asking.
        if (type == 1 && eventHandler != null)
        {
            eventHandler.Invoke("ClickAddTeam", mData);
        }
    }

    private void ClickSub()
    {
        if (eventHandler != null)
            eventHandler.Invoke("ClickSubColdTime", mData);
    }

    void removeTimeSuccess(object data)
    {
        // This runs for any "Speedqueue" notification, so every renderer instance observing the
        // model stops its countdown.
        UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
    }

    private void OnDestroy()
    {
        UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
        if (mModel != null)
            mModel.RemoveObserver("Speedqueue", removeTimeSuccess);
    }
}
