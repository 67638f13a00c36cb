/*
 * Client side of the arena's socket module 24. The constructor pairs commands 1 to 7 with a
 * response type and a handler. Each public method pushes a request carrying the user id, plus
 * opponent fields for fights and a reward id for claims. The matching private handler casts
 * response["data"], checks its ActionResult, and notifies observers under an event name. Only the
 * command 1 response updates the stored ranking and win count.
 */
using UnityEngine;

public class ArenaModel : Model
{
    public SocketManager mSocketManager;
    public int mMyRanking;
    public int mSuccessCount;

    public ArenaModel()
    {
        mSocketManager = SocketManager.GetInstance();
        // Each handler casts response["data"] to the type registered here for the same command, so
        // the two must match.
        mSocketManager.RegisterProtocol(24, 1,typeof(EnterAthleticsValue));
        mSocketManager.RegisterCallback(24, 1, GetArenaViewInfo, true);
        mSocketManager.RegisterProtocol(24, 2, typeof(EnterAthleticsValue));
        mSocketManager.RegisterCallback(24, 2, GetUpdateOpponent, true);
        mSocketManager.RegisterProtocol(24, 3, typeof(EnterAthleticsValue));
        mSocketManager.RegisterCallback(24, 3, GetPlayerRanking, true);
        mSocketManager.RegisterProtocol(24, 4, typeof(ResultAthleticsFightValue));
        mSocketManager.RegisterCallback(24, 4, GetRankingFight, true);
        mSocketManager.RegisterProtocol(24, 5, typeof(AthleticsRewardListValue));
        mSocketManager.RegisterCallback(24, 5, GetRewardList, true);
        // Commands 6 and 7 answer with a bare ActionResult and no extra data.
        mSocketManager.RegisterProtocol(24, 6, typeof(ActionResult));
        mSocketManager.RegisterCallback(24, 6, GetReceiveReward, true);
        mSocketManager.RegisterProtocol(24, 7, typeof(ActionResult));
        mSocketManager.RegisterCallback(24, 7, GetBuyDekaron, true);
    }
    public void OpenArenaView()
    {
        ASObject value = new ASObject();
        value["user_id"] = GlobalModel.GetUser().id;
        mSocketManager.PushMessage(24, 1, value);
    }

    private void GetArenaViewInfo(ASObject response, ASObject request)
    {
        EnterAthleticsValue _EnterAthleticsValue = response["data"] as EnterAthleticsValue;
        // Observers hear nothing unless the check passes.
        if (ActionResult.Check(_EnterAthleticsValue.actionResult, false, true))
        {
            mMyRanking = _EnterAthleticsValue.athleticsData.order_num;
            mSuccessCount = _EnterAthleticsValue.athleticsData.success_count;
            NotifyAnObserver("Open_arena_view", _EnterAthleticsValue);
            // The second event carries athleticsData.fight_cd as its payload.
            NotifyAnObserver("Update_dekaron_time", _EnterAthleticsValue.athleticsData.fight_cd);
        }
    }
    
    public void UpdateOpponent()
    {
        ASObject value = new ASObject();
        value["user_id"] = GlobalModel.GetUser().id;
        mSocketManager.PushMessage(24, 2, value);
    }

    private void GetUpdateOpponent(ASObject response, ASObject request)
    {
        EnterAthleticsValue _EnterAthleticsValue = response["data"] as EnterAthleticsValue;
      
        if (ActionResult.Check(_EnterAthleticsValue.actionResult, false, true))
        {
            // Reuses the Open_arena_view event so the view redraws with new opponents. mMyRanking
            // and mSuccessCount are left as they were.
            NotifyAnObserver("Open_arena_view", _EnterAthleticsValue);
        }
    }

    public void OpenPlayerRanking()
    {
        ASObject value = new ASObject();
        value["user_id"] = GlobalModel.GetUser().id;
        mSocketManager.PushMessage(24, 3, value);
    }

    private void GetPlayerRanking(ASObject response, ASObject request)
    {
        EnterAthleticsValue _EnterAthleticsValue = response["data"] as EnterAthleticsValue;

        if (ActionResult.Check(_EnterAthleticsValue.actionResult, false, true))
        {
            // Command 3 replies with the same type as command 1 but raises Open_reward_view.
            NotifyAnObserver("Open_reward_view", _EnterAthleticsValue);
        }
    }

    public void RankingFight(int OpponentRanking,int OpponentId)
    {
        ASObject value = new ASObject();
        value["user_id"] = GlobalModel.GetUser().id;
        // The opponent's ranking goes under order_num and its id under opponentid.
        value["order_num"] = OpponentRanking;
        value["opponentid"] = OpponentId;
        mSocketManager.PushMessage(24, 4, value);
    }

    private void GetRankingFight(ASObject response, ASObject request)
    {
        ResultAthleticsFightValue _ResultAthleticsFightValue = response["data"] as ResultAthleticsFightValue;
        if (ActionResult.Check(_ResultAthleticsFightValue.actionResult, false, true))
        {
            // After a won request the event carries a fixed 60 rather than a server value. The
            // battle report is then opened by its battle_key.
            NotifyAnObserver("Update_dekaron_time", 60);
            BattleController.ShowReport(_ResultAthleticsFightValue.athleticsFight.battle_key, true);
        }
        else if(_ResultAthleticsFightValue.actionResult.msg.Equals("24_8"))
        {
            UpdateOpponent();
        }
    }

    public void RewardList()
    {
        ASObject value = new ASObject();
        value["user_id"] = GlobalModel.GetUser().id;
        mSocketManager.PushMessage(24, 5, value);
    }

    private void GetRewardList(ASObject response, ASObject request)
    {
        AthleticsRewardListValue _AthleticsRewardListValue = response["data"] as AthleticsRewardListValue;
        if (ActionResult.Check(_AthleticsRewardListValue.actionResult, false, true))
        {
            NotifyAnObserver("Open_week_reward_view", _AthleticsRewardListValue);
        }
    }

    public void ReceiveReward(int RewardId)
    {
        ASObject value = new ASObject();
        value["user_id"] = GlobalModel.GetUser().id;
        value["id"] = RewardId;
        mSocketManager.PushMessage(24, 6, value);
    }

    private void GetReceiveReward(ASObject response, ASObject request)
    {
        ActionResult _ActionResult = response["data"] as ActionResult;
        if (ActionResult.Check(_ActionResult, false, true))
        {
            // No payload is sent, so observers must update from their own state.
            NotifyAnObserver("Update_week_reward_item", null);
        }
    }

    public void BuyDekaron()
    {
        ASObject value = new ASObject();
        value["user_id"] = GlobalModel.GetUser().id;
        mSocketManager.PushMessage(24, 7, value);
    }

    private void GetBuyDekaron(ASObject response, ASObject request)
    {
        ActionResult _ActionResult = response["data"] as ActionResult;
        if (ActionResult.Check(_ActionResult, false, true))
        {
            // The success event is raised before the localized notice is shown.
            NotifyAnObserver("Buy_dekaron_success", null);
            LabelAlert.Show(XmlModel.GetLanguage("arena_buy_dekaron"), null);
        }
    }
}
