/*
 * Client model for the ranking screens, using server protocol group 23. The constructor binds four
 * sub-ids to response types and handlers: 1 family, 2 prosperity, 3 lord power, 4 one player's
 * details. Each request method pushes the matching message. Each handler reads response["data"]
 * and notifies observers only when ActionResult.Check passes. The three list replies are also
 * cached in public fields, and the item renderers read myRank from those fields, so a list must
 * arrive before its rows are drawn.
 */
using UnityEngine;

/// <summary>
/// 1:家族排行榜 2:繁荣度排行榜 3:君主势力排行榜
/// </summary>

public class RankingModel : Model
{
    public SocketManager mSocketManager;

    public RankFamilyInfoValue mRankFamilyInfoValue;
    public RankProsperityInfoValue mRankProsperityInfoValue;
    public RankUserPowerListValue mRankUserPowerListValue;
    
    public RankingModel()
    {
        // Every protocol and callback below is registered on this shared socket manager instance.
        mSocketManager = SocketManager.GetInstance();

        //初始化协议和数据对象
        mSocketManager.RegisterProtocol(23, 1, typeof(RankFamilyInfoValue));
        mSocketManager.RegisterCallback(23, 1, GetRangingFamily, true);

        mSocketManager.RegisterProtocol(23, 2, typeof(RankProsperityInfoValue));
        mSocketManager.RegisterCallback(23, 2, GetRankingProsperity, true);

        mSocketManager.RegisterProtocol(23, 3, typeof(RankUserPowerListValue));
        mSocketManager.RegisterCallback(23, 3, GetRankingUserPower, true);

        // The sub-4 reply is not cached. It only reaches observers as "Player_info".
        mSocketManager.RegisterProtocol(23, 4, typeof(RankHeroListValue));
        mSocketManager.RegisterCallback(23, 4, GetPlayerInfo, true);

    }

    /// <summary>
    /// 请求家族排行
    /// </summary>
    public void RangingFamily()
    {
        mSocketManager.PushMessage(23, 1);
    }

    /// <summary>
    /// 获取家族排行
    /// </summary>
    /// <param name="response"></param>
    /// <param name="request"></param>
    private void GetRangingFamily(ASObject response, ASObject request)
    {
        // If the check fails, the previously cached list stays in place and no notification is
        // sent.
        RankFamilyInfoValue rankFamilyListValue = response["data"] as RankFamilyInfoValue;

        if (ActionResult.Check(rankFamilyListValue.actionResult))
        {
            mRankFamilyInfoValue = rankFamilyListValue;
            NotifyAnObserver("Open_family_ranking", mRankFamilyInfoValue);
        }
    }

    /// <summary>
    /// 请求繁荣度排行
    /// </summary>
    public void RankingProsperity()
    {
        mSocketManager.PushMessage(23, 2);
    }

    /// <summary>
    /// 获取繁荣度排行
    /// </summary>
    /// <param name="response"></param>
    /// <param name="request"></param>
    private void GetRankingProsperity(ASObject response, ASObject request)
    {
        RankProsperityInfoValue rankProsperityValue = response["data"] as RankProsperityInfoValue;
        if (ActionResult.Check(rankProsperityValue.actionResult))
        {
            mRankProsperityInfoValue = rankProsperityValue;
            NotifyAnObserver("Open_prosperity_ranking", mRankProsperityInfoValue);
        }
    }

    /// <summary>
    /// 请求君主势力排行
    /// </summary>
    public void RankingUserPower()
    {
        mSocketManager.PushMessage(23, 3);
    }

    /// <summary>
    /// 获取君主势力排行
    /// </summary>
    /// <param name="response"></param>
    /// <param name="request"></param>
    private void GetRankingUserPower(ASObject response, ASObject request)
    {
        RankUserPowerListValue rankUserPowerListValue = response["data"] as RankUserPowerListValue;
        if (ActionResult.Check(rankUserPowerListValue.actionResult))
        {
            mRankUserPowerListValue = rankUserPowerListValue;
            NotifyAnObserver("Open_user_power", mRankUserPowerListValue);
        }
    }

    /// <summary>
    /// 请求玩家信息
    /// </summary>
    public void RankingPlayerInfo(int id)
    {
        ASObject request = new ASObject();
        // The target user's id goes under the key "deuserid". The three list requests carry no
        // payload.
        request["deuserid"] = id;
        mSocketManager.PushMessage(23, 4, request);
    }

    /// <summary>
    /// 获得玩家信息
    /// </summary>
    /// <param name="response"></param>
    /// <param name="request"></param>
    private void GetPlayerInfo(ASObject response, ASObject request)
    {
        RankHeroListValue rankHeroValue = response["data"] as RankHeroListValue;
        if (ActionResult.Check(rankHeroValue.actionResult))
        {
            NotifyAnObserver("Player_info", rankHeroValue);
        }
    }
}
