/// <summary>
/// Sends the seven-day commands on destination 29: command 1 loads a day and page, 2 claims a task
/// and 3 fetches red points, and each successful answer becomes an observer notification. It
/// remembers the day, page and task id of the latest requests, the task list of the last loaded
/// page and a day-to-page red-point map. After a successful claim it updates that map itself from
/// the cached task list, so GetRedPoint(false) can redraw without another request.
/// </summary>
public class SevenDayModel : Model {
    private enum ButtonType {
        Jump,
        Get,
        Got
    }

    private const int DEST = 29;

    private const int CMD_OPEN_VIEW = 1;

    private const int CMD_GET_REWARD = 2;

    private const int CMD_GET_REDPOINT = 3;

    private const string DAY = "day";

    private const string TASK_PAGE = "task_page";

    private const string ID = "id";

    private SocketManager mSocketManager;

    /// <summary>
    /// Day to page to flag; a page set after a claim holds true only while another task there still
    /// has finish 1.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>> mRedValueCache;

    private int mCurrentDay;

    private int mCurrentPage;

    /// <summary>
    /// Id of the latest claim, used to mark that task as claimed in mRewardListCache.
    /// </summary>
    private string mCurrentID;

    private ListSevenTaskValue[] mRewardListCache;


    public SevenDayModel() {
        this.mSocketManager = SocketManager.GetInstance();
        // The literals 29, 1, 2 and 3 equal DEST and the CMD_ constants.
        this.mSocketManager.RegisterProtocol(29, 1, typeof(PresultSevenDayListValue));
        this.mSocketManager.RegisterCallback(29, 1, new SocketCallback(this.OpenSevenDayViewCallback), true);
        this.mSocketManager.RegisterProtocol(29, 2, typeof(ActionResult));
        this.mSocketManager.RegisterCallback(29, 2, new SocketCallback(this.GetRewardCallback), true);
        this.mSocketManager.RegisterProtocol(29, 3, typeof(PresultSevenDayRedValue));
        this.mSocketManager.RegisterCallback(29, 3, new SocketCallback(this.GetRedPointCallback), true);
    }

    public void OpenSevenDayView(int day = 1, int page = 1) {
        ASObject param = new ASObject();
        param["day"] = day;
        param["task_page"] = page;
        // Stored so a later claim is sent for the same day and page.
        this.mCurrentDay = day;
        this.mCurrentPage = page;
        this.mSocketManager.PushMessage(29, 1, param);
    }

    private void OpenSevenDayViewCallback(ASObject response, ASObject request) {
        PresultSevenDayListValue presult = response["data"] as PresultSevenDayListValue;
        // Kept for SetRedDataCache(), which edits this array after a claim.
        this.mRewardListCache = presult.listvo.info;
        this.NotifyAnObserver("OPEN_SEVENDAY_VIEW", presult.listvo);
    }

    public void GetReward(string id) {
        ASObject param = new ASObject();
        param["day"] = this.mCurrentDay;
        param["task_page"] = this.mCurrentPage;
        param["id"] = id;
        this.mCurrentID = id;
        this.mSocketManager.PushMessage(29, 2, param);
    }

    private void GetRewardCallback(ASObject response, ASObject request) {
        ActionResult result = response["data"] as ActionResult;
        // The cache is updated before GET_REWARD goes out, so an observer that then calls
        // GetRedPoint(false) sees the claim.
        if (ActionResult.Check(result, false, true)) {
            this.SetRedDataCache();
            this.NotifyAnObserver("GET_REWARD", null);
        }
    }

    public void GetRedPoint(bool isRefresh = false) {
        // The first call, or any call with isRefresh, asks the server; otherwise observers get the
        // cached map with no request.
        if (this.mRedValueCache == null || isRefresh) {
            this.mSocketManager.PushMessage(29, 3, null);
        } else {
            this.NotifyAnObserver("GET_REDPOINT", this.mRedValueCache);
        }
    }

    private void GetRedPointCallback(ASObject response, ASObject request) {
        PresultSevenDayRedValue presult = response["data"] as PresultSevenDayRedValue;
        if (ActionResult.Check(presult.actionResult, false, true)) {
            this.SetRedDataCache(presult.listvo);
            this.NotifyAnObserver("GET_REDPOINT", this.mRedValueCache);
        }
    }

    private void SetRedDataCache(SevenDayRedValue[] data) {
        // The map is created if needed and emptied, so a null answer leaves an empty map that
        // GetRedPoint(false) replays instead of asking again.
        if (this.mRedValueCache == null) {
            this.mRedValueCache = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, bool>>();
        }
        this.mRedValueCache.Clear();
        if (data == null) {
            return;
        }
        System.Collections.IEnumerator enumerator = data.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                SevenDayRedValue redValue = (SevenDayRedValue)enumerator.Current;
                // An entry for a day already seen is merged: its pages are added and pages already
                // present are skipped.
                if (this.mRedValueCache.ContainsKey(redValue.day)) {
                    System.Collections.IEnumerator _enumerator = redValue.red.GetEnumerator();
                    try {
                        while (_enumerator.MoveNext()) {
                            int item = (int)_enumerator.Current;
                            if (!this.mRedValueCache[redValue.day].ContainsKey(item)) {
                                this.mRedValueCache[redValue.day].Add(item, true);
                            }
                        }
                    }
                    finally {
                    }
                } else {
                    // Each page listed in red becomes a key set to true.
                    System.Collections.Generic.Dictionary<int, bool> dayPage = new System.Collections.Generic.Dictionary<int, bool>();
                    System.Collections.IEnumerator enume = redValue.red.GetEnumerator();
                    try {
                        while (enume.MoveNext()) {
                            int item = (int)enume.Current;
                            dayPage.Add(item, true);
                        }
                    }
                    finally {
                    }
                    this.mRedValueCache.Add(redValue.day, dayPage);
                }
            }
        }
        finally {
        }
    }

    private void SetRedDataCache() {
        // Does nothing until red points have been loaded once.
        if (this.mRedValueCache == null) {
            return;
        }
        bool isAllGot = true;
        System.Collections.IEnumerator enumerator = this.mRewardListCache.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                ListSevenTaskValue taskValue = (ListSevenTaskValue)enumerator.Current;
                // The claimed task is set to finish 2; any other task still at finish 1 keeps the
                // page marked. Finishes 1 (claimed), 1, 2 become 2, 1, 2, so isAllGot is false and
                // the page flag is true.
                if (taskValue.id == this.mCurrentID) {
                    taskValue.finish = 2;
                } else if (taskValue.finish == 1) {
                    isAllGot = false;
                }
            }
        }
        finally {
        }
        // The current day gets an entry in the cache if it has none, then the page key is set
        // on demand.
        if (!this.mRedValueCache.ContainsKey(this.mCurrentDay)) {
            this.mRedValueCache.Add(this.mCurrentDay, new System.Collections.Generic.Dictionary<int, bool>());
        }
        this.mRedValueCache[this.mCurrentDay][this.mCurrentPage] = !isAllGot;
    }
}
