/// <summary>
/// Runs the seven-day task window. Picking a day or page button stores the choice in the static
/// UISevenDayItemRender.INDEX and PAGE, asks SevenDayModel for that day and page, and rebuilds the
/// reward list when OPEN_SEVENDAY_VIEW answers. The first answer also starts two one-second
/// countdowns and is kept for drawing the day list. Each answer also asks for red-point data, which
/// returns through GET_REDPOINT to redraw the day and page lists. Claims go through the model, and
/// GET_REWARD marks the claimed row.
/// </summary>
public class SevenDayController : Window {
    private const int DAY = 7;

    private const int PAGE = 3;

    public const int DEFAULT = 1;

    private SevenDayModel mModel;

    public CityModel mCityModel;

    public UIListContent mDayList;

    public UIListContent mPageList;

    private UIListContent mRewardList;

    /// <summary>
    /// All XmlSevenTasks rows; SetRewardView filters them to the selected day and page on each
    /// answer.
    /// </summary>
    private System.Collections.ArrayList mXmlSevenTasks;

    /// <summary>
    /// XmlMissionInterface rows, searched by interface_number when a reward row reports a Click.
    /// </summary>
    private System.Collections.ArrayList mXmlJumpModule;

    public bool mIsFirstDayAction = true;

    public bool mIsFirstPageAction = true;

    /// <summary>
    /// True until the first OPEN_SEVENDAY_VIEW answer, which it makes force a red-point request and
    /// start the countdowns; later answers skip both.
    /// </summary>
    private bool mIsFirstOpen = true;

    private UILabel mLbRemainTime;

    private UILabel mLbRewardTime;

    private TimeValue mRemainTime;

    private TimeValue mRewardTime;

    /// <summary>
    /// The first server answer, reused by every red-point redraw of the day list.
    /// </summary>
    private SevenDayListValue mDayListData;


    protected override void InitView() {
        this.HideTab();
        CityController.RemoveFlag("SevenDay");
        this.mLbTitle.text = XmlModel.GetLanguage("sevenday_title");
        this.mLbRemainTime = UnityHelper.GetLabel(base.transform, "Panel/lbTitle/lblActivityTime");
        this.mLbRewardTime = UnityHelper.GetLabel(base.transform, "Panel/lbTitle/lblGetRewardTime");
        UILabel lbRemainTimeTip = UnityHelper.GetLabel(base.transform, "Panel/lbTitle/lblActivityTimeTip");
        lbRemainTimeTip.text = XmlModel.GetLanguage("sevenday_remain_time");
        UILabel lbRewardTimeTip = UnityHelper.GetLabel(base.transform, "Panel/lbTitle/lblGetRewardTimeTip");
        lbRewardTimeTip.text = XmlModel.GetLanguage("sevenday_reward_time");
        this.mDayList = UnityHelper.Get<UIListContent>(base.transform, "dayButton/listContent");
        this.mDayList.ItemRenderer = this.Load("SevenDayDayItemRender");
        this.mDayList.eventHandler = new TypeEventHandler(this.OnSelectBtn);
        this.mPageList = UnityHelper.Get<UIListContent>(base.transform, "pageButton/listContent");
        this.mPageList.ItemRenderer = this.Load("SevenDayItemRender");
        this.mPageList.eventHandler = new TypeEventHandler(this.OnSelectBtn);
        this.mRewardList = UnityHelper.Get<UIListContent>(base.transform, "rewardView/listContent");
        this.mRewardList.ItemRenderer = this.Load("SevenDayRewardItemRender");
        this.mRewardList.eventHandler = new TypeEventHandler(this.OnGetReward);
        // The three observers added here are the ones RemoveModelObserver takes off again, with
        // the same handler methods.
        this.mModel = ModelManager.GetModel<SevenDayModel>();
        this.mModel.AddObserver("OPEN_SEVENDAY_VIEW", new NotificationObserver(this.DisplayView));
        this.mModel.AddObserver("GET_REWARD", new NotificationObserver(this.GetRewardSuccess));
        this.mModel.AddObserver("GET_REDPOINT", new NotificationObserver(this.GetRedPoint));
        this.mCityModel = ModelManager.GetModel<CityModel>();
        this.mXmlSevenTasks = XmlModel.GetAll("XmlSevenTasks");
        this.mXmlJumpModule = XmlModel.GetAll("XmlMissionInterface");
    }

    protected override void OnDestroy() {
        this.CallMethod("OnDestroy", (object)null);
    }

    public void OpenSevenDayView() {
        // Reads the static day and page, so callers must update UISevenDayItemRender.INDEX and
        // PAGE first, as OnSelectBtn does.
        this.mModel.OpenSevenDayView(UISevenDayItemRender.INDEX, UISevenDayItemRender.PAGE);
    }

    public void RemoveModelObserver() {
        // Does nothing when mModel was never set.
        if (this.mModel != null) {
            this.mModel.RemoveObserver("OPEN_SEVENDAY_VIEW", new NotificationObserver(this.DisplayView));
            this.mModel.RemoveObserver("GET_REWARD", new NotificationObserver(this.GetRewardSuccess));
            this.mModel.RemoveObserver("GET_REDPOINT", new NotificationObserver(this.GetRedPoint));
        }
    }

    /// <summary>
    /// Handles both the day list and the page list; any event type other than "Select" is ignored.
    /// </summary>
    private void OnSelectBtn(string type, object data) {
        if (type == "Select") {
            AudioManager.PlayButtonSound();
            DayBtnValue dayValue = data as DayBtnValue;
            // Day first, then page, then the request, so the request is built from the newly
            // stored INDEX and PAGE.
            this.UpdateDayList(dayValue);
            this.UpdatePageList(dayValue);
            this.OpenSevenDayView();
        }
    }

    private void UpdateDayList(DayBtnValue dayValue) {
        this.CallMethod("UpdateDayList", dayValue);
    }

    private void UpdatePageList(DayBtnValue dayValue) {
        // A value whose page is -1 leaves the page list and PAGE untouched, so the request keeps
        // the current page.
        if (dayValue.page == -1) {
            return;
        }
        // Must search with the old PAGE before it is overwritten below: the first item on the
        // previously selected page is deselected and pushed back into the list; if none matches,
        // nothing changes.
        System.Collections.IEnumerator enumerator = this.mPageList.DataProvider.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                DayBtnValue value = (DayBtnValue)enumerator.Current;
                if (value.page != UISevenDayItemRender.PAGE) {
                    continue;
                }
                value.isSelect = false;
                this.mPageList.DataProvider.UpdateItem(value);
                break;
            }
        }
        finally {
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        UISevenDayItemRender.PAGE = dayValue.page;
    }

    private void OnGetReward(string type, object data) {
        switch (type) {
            // The data is the task id string, sent to the model as a claim.
            case "RewardEquip":
                this.mModel.GetReward(data as string);
                break;
            case "Click":
                // The data must be a boxed int; the first XmlMissionInterface row with that
                // interface_number goes to JudgeIfJump, and no match does nothing.
                System.Collections.IEnumerator enumerator = this.mXmlJumpModule.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        XmlMissionInterface value = (XmlMissionInterface)enumerator.Current;
                        if (value.interface_number != (int)data) {
                            continue;
                        }
                        this.JudgeIfJump(value);
                        break;
                    }
                }
                finally {
                    System.IDisposable disposable = enumerator as System.IDisposable;
                    if (disposable != null) {
                        disposable.Dispose();
                    }
                }
                break;
        }
    }

    private void JudgeIfJump(XmlMissionInterface value) {
        this.CallMethod("JudgeIfJump", value);
    }

    private void JumpToModule(string module, int page) {
        // Closes this window before opening the target window on the given page.
        this.OnClose(null);
        Window.Show(module, page);
    }

    private void DisplayView(object data) {
        SevenDayListValue value = data as SevenDayListValue;
        // A reward time of 0 means the view cannot open: an alert is shown and the window closes
        // without building anything.
        if (value.rewardTime == 0) {
            LabelAlert.Show(XmlModel.GetLanguage("sevenday_openfail"), null);
            this.OnClose(null);
            return;
        }
        ListSevenTaskValue[] taskValue = value.info;
        // Runs before FirstOpenView clears mIsFirstOpen, so the first answer requests fresh red
        // points and later ones reuse the model's cache.
        this.mModel.GetRedPoint(this.mIsFirstOpen);
        // Must run before SetRewardView, which reads the mRemainTime set up here on the first
        // answer.
        this.FirstOpenView(value);
        this.SetRewardView(taskValue);
    }

    private void FirstOpenView(SevenDayListValue data) {
        if (!this.mIsFirstOpen) {
            return;
        }
        this.mIsFirstOpen = false;
        this.mDayListData = data;
        this.CalculateTime(data);
    }

    private void CalculateTime(SevenDayListValue data) {
        // Both countdowns are built only from the first answer; later answers never reset them.
        this.mRemainTime = TimeValue.CalculateTime(data.remainingTime);
        this.mRewardTime = TimeValue.CalculateTime(data.rewardTime);
        // Schedules the first tick by method name one second from now, so renaming StartCountdown
        // would stop the timer.
        this.Invoke("StartCountdown", 1f);
    }

    private void StartCountdown() {
        // Each tick lowers both times by one step through TimeValue's decrement operator, then
        // redraws the labels.
        this.mRemainTime--;
        this.mRewardTime--;
        this.SetTimeText();
        // When the reward time reaches zero, the same alert as a failed open is shown and the
        // window closes.
        if (this.mRewardTime.IsEqualZero()) {
            LabelAlert.Show(XmlModel.GetLanguage("sevenday_openfail"), null);
            this.OnClose(null);
        }
        // Reschedules itself, so ticks repeat once a second.
        this.Invoke("StartCountdown", 1f);
    }

    private void SetTimeText() {
        // At zero the remaining-time label switches to the closed text, while the reward-time
        // label keeps counting.
        if (this.mRemainTime.IsEqualZero()) {
            this.mLbRemainTime.color = new UnityEngine.Color(255f, 255f, 255f);
            this.mLbRemainTime.text = XmlModel.GetLanguage("sevenday_activityclose");
        } else {
            this.mLbRemainTime.text = this.mRemainTime.ToString();
        }
        this.mLbRewardTime.text = this.mRewardTime.ToString();
    }

    private void SetDayList(SevenDayListValue data, System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> redData) {
        this.CallMethod("SetDayList", data, redData);
    }

    private void SetPageList(System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> redData) {
        this.CallMethod("SetPageList", redData);
    }

    private void SetRewardView(ListSevenTaskValue[] taskValue) {
        // A fresh collection replaces the DataProvider at the end, so rows of the previous day or
        // page do not linger.
        ListCollection rewardListData = new ListCollection();
        System.Collections.IEnumerator enumeratorSevenTasks = this.mXmlSevenTasks.GetEnumerator();
        try {
            while (enumeratorSevenTasks.MoveNext()) {
                XmlSevenTasks xml = (XmlSevenTasks)enumeratorSevenTasks.Current;
                // Keeps only rows for the selected day and page, in table order; INDEX 2 and PAGE
                // 1, for example, keep rows with open_day 2 and task_page 1.
                if (UISevenDayItemRender.INDEX != xml.open_day || UISevenDayItemRender.PAGE != xml.task_page) {
                    continue;
                }
                RewardValue rewardValue = new RewardValue(xml, true);
                // Once the remaining time is zero, rows are still listed but disabled.
                if (this.mRemainTime.IsEqualZero()) {
                    rewardValue.isEnable = false;
                }
                System.Collections.IEnumerator enumeratorTaskValues = taskValue.GetEnumerator();
                try {
                    while (enumeratorTaskValues.MoveNext()) {
                        ListSevenTaskValue task = (ListSevenTaskValue)enumeratorTaskValues.Current;
                        // The server task whose id, parsed as an int, equals the row's ratio
                        // supplies the progress (num) and finish state; a row with no such task
                        // keeps the values RewardValue was built with.
                        if (int.Parse(task.id) == xml.ratio) {
                            rewardValue.ratio = task.num;
                            rewardValue.finish = task.finish;
                            break;
                        }
                    }
                }
                finally {
                }
                rewardListData.Add(rewardValue);
            }
        }
        finally {
            System.IDisposable disposable = enumeratorSevenTasks as System.IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        this.mRewardList.DataProvider = rewardListData;
    }

    private void GetRewardSuccess(object obj) {
        System.Collections.IEnumerator enumerator = this.mRewardList.DataProvider.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                RewardValue value = (RewardValue)enumerator.Current;
                // The claimed row is found by task id together with the current day and page.
                if (value.xml.ratio != UISevenDayRewardItemRender.TASK_ID || value.xml.open_day != UISevenDayItemRender.INDEX || value.xml.task_page != UISevenDayItemRender.PAGE) {
                    continue;
                }
                // Finish 2 marks the row as claimed, the same value the model writes into its
                // cached task list.
                value.finish = 2;
                this.mRewardList.DataProvider.UpdateItem(value);
                // The reward string is split on '|' into one popup entry per reward.
                RewardPopup.Show(value.xml.reward.Split(new char[] {
                '|'
            }), XmlModel.GetLanguage("com_getreward"), true, null);
                TavernHolyWaterController.UpdataCrystalNum(value.xml.reward);
                // No refresh: a model cache, if loaded, was already updated for this claim before
                // GET_REWARD, so the cached map is redrawn.
                this.mModel.GetRedPoint(false);
                break;
            }
        }
        finally {
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
    }

    private void GetRedPoint(object obj) {
        // Day to page to flag; the stored first answer is passed along for the day list.
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> redData = obj as System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>>;
        this.SetDayList(this.mDayListData, redData);
        this.SetPageList(redData);
    }
}
