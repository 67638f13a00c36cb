/*
 * Client side of protocol group 22 for a treasury map: fight, enter, move, reinforce, fast pass
 * and exit. mTreasuryId holds the treasury from the last fight or enter request so later steps can
 * re-enter it; a failed fight or enter resets it to 0. A successful fight lowers
 * GlobalModel.treasuryFree, notifies "Enter" and chains an enter request. Entering stores the map,
 * then either opens TreasuryView behind a CloudAlert or, when isOpen is true, notifies "Update".
 * This class never sets isOpen, and it sets canMove only to true.
 */
using UnityEngine;

public class TreasuryModel : Model
{
    public bool isDragMap;
    public bool isOpen;
    /// <summary>
    /// Starts true and is reset to true here only when a move fails. Any clearing happens outside
    /// this class.
    /// </summary>
    public bool canMove = true;

    private int mTreasuryId;
    private TreasuryMapValue mMapData;
    private SocketManager mSocketManager;

    public TreasuryModel()
    {
        mSocketManager = SocketManager.GetInstance();
        // 扫荡
        mSocketManager.RegisterProtocol(22, 2, typeof(ActionResult));
        // 进入
        mSocketManager.RegisterProtocol(22, 3, typeof(ResultTreasuryMapValue));
        // 移动
        mSocketManager.RegisterProtocol(22, 4, typeof(ResultTreasuryMoveValue));
        // 补充援军
        mSocketManager.RegisterProtocol(22, 5, typeof(ActionResult));
        // 快速通关
        mSocketManager.RegisterProtocol(22, 6, typeof(ResultTreasuryFastPassValue));
        // 退出
        mSocketManager.RegisterProtocol(22, 7, typeof(ActionResult));

        mSocketManager.RegisterCallback(22, 2, TreasuryFightCallBack);
        mSocketManager.RegisterCallback(22, 3, TreasuryEnterCallBack);
        mSocketManager.RegisterCallback(22, 4, TreasuryMoveCallBack);
        mSocketManager.RegisterCallback(22, 5, AddArmyCallBack);
        mSocketManager.RegisterCallback(22, 6, FastPassCallBack);
        mSocketManager.RegisterCallback(22, 7, TreasuryExitCallBack);
    }

    public int treasuryId
    {
        get
        {
            return mTreasuryId;
        }
    }

    public TreasuryMapValue mapData
    {
        get
        {
            return mMapData;
        }

    }

    public void RequsetTreasuryFight(int treasury_id)
    {
        ASObject request = new ASObject();
        // The id is stored before sending so the callback can pass it to RequsetTreasuryEnter.
        mTreasuryId = treasury_id;
        request["treasury_id"] = mTreasuryId;
        mSocketManager.PushMessage(22, 2, request);
    }

    private void TreasuryFightCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response, false))
        {
            // Runs only on a successful fight. It lowers the shared counter by one before the view
            // is opened or refreshed.
            ModelManager.GetModel<GlobalModel>().treasuryFree--;
            NotifyAnObserver("Enter", null);
            // Chains straight into entering the same treasury, so a successful fight always leads
            // to a map load.
            RequsetTreasuryEnter(mTreasuryId);
        }
        else
        {
            mTreasuryId = 0;
        }
    }

    public void RequsetTreasuryEnter(int treasury_id)
    {
        ASObject request = new ASObject();
        mTreasuryId = treasury_id;
        request["treasury_id"] = mTreasuryId;
        mSocketManager.PushMessage(22, 3, request);
    }

    private void TreasuryEnterCallBack(ASObject response, ASObject request)
    {
        ResultTreasuryMapValue value = response["data"] as ResultTreasuryMapValue;
        if (ActionResult.Check(value.actionResult, false))
        {
            // mapData changes only on a successful enter, so a failed enter leaves the previous
            // map in place.
            mMapData = value.listvo;
            if (!isOpen)
            {
                // When no treasury view is open, the view is opened through CloudAlert's callback
                // instead of directly.
                CloudAlert.Show(() =>
                {
                    TreasuryView.Show();
                });
            }
            else
            {
                NotifyAnObserver("Update", null);
            }
        }
        else
        {
            mTreasuryId = 0;
        }
    }

    public void RequsetTreasuryMove(string move_id)
    {
        ASObject request = new ASObject();
        request["move_id"] = move_id;
        mSocketManager.PushMessage(22, 4, request);
    }

    public void RequsetTreasuryMove(int x, int y)
    {
        // The move id is the two coordinates joined by an underscore; for example, x 3 and y 5
        // give "3_5".
        RequsetTreasuryMove(x + "_" + y);
    }

    private void TreasuryMoveCallBack(ASObject response, ASObject request)
    {
        ResultTreasuryMoveValue value = response["data"] as ResultTreasuryMoveValue;
        if (ActionResult.Check(value.actionResult, false))
        {
            NotifyAnObserver("Move", value.listvo);
        }
        else
        {
            // A failed move sends no notification and only lets the player try to move again.
            canMove = true;
        }
    }

    public void RequsetAddArmy()
    {
        mSocketManager.PushMessage(22, 5);
    }

    private void AddArmyCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response))
        {
            // After reinforcements succeed, the current treasury is entered again so the map data
            // and view update.
            RequsetTreasuryEnter(mTreasuryId);
        }
    }

    public void RequsetFastPass()
    {
        mSocketManager.PushMessage(22, 6);
    }

    private void FastPassCallBack(ASObject response, ASObject request)
    {
        ResultTreasuryFastPassValue value = response["data"] as ResultTreasuryFastPassValue;
        if (ActionResult.Check(value.actionResult, false))
        {
            // Only the reward part of the response is passed to observers. The stored map is left
            // unchanged.
            NotifyAnObserver("FastPass", value.rewardvo);
        }
    }

    public void RequsetTreasuryExit()
    {
        mSocketManager.PushMessage(22, 7);
    }

    private void TreasuryExitCallBack(ASObject response, ASObject request)
    {
        if (ActionResult.Check(response, false))
        {
            // Exit does not clear mTreasuryId or mapData; it only notifies observers.
            NotifyAnObserver("Exit", null);
        }
    }
}
