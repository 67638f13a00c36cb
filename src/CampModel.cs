/*
 * Camp promotion data: it sends hero-advance requests on protocol (2, 5) and medal requests on (2,
 * 9) through the shared SocketManager, and handles both replies as ResultMedalValue. A reply with
 * result 1 updates this model's fields and notifies observers ("CampUpLevel" or "GetMedals");
 * other results are dropped without notice. The constructor registers both callbacks, so a
 * CampModel must exist before any reply can reach it.
 */
using System.Collections.Generic;

/// <summary>
/// 兵营晋升数据模块
/// </summary>
public class CampModel : Model
{
    private SocketManager mSocketManager;

	//现在晋升的武将的ID
	public int mHeroId;
    public MedalValue MedalData;
	//晋级或者洗练后增加的武将科技
	public List<string> newTalent;
	
	/// <summary>
	/// Each protocol is registered with its reply type before its callback, so the callbacks can
	/// cast response["data"] to ResultMedalValue.
	/// </summary>
	public CampModel()
    {
        mSocketManager = SocketManager.GetInstance();

        mSocketManager.RegisterProtocol(2, 5, typeof(ResultMedalValue));
        mSocketManager.RegisterCallback(2, 5, AdvanceHeroCallBack, true);

        mSocketManager.RegisterProtocol(2, 9, typeof(ResultMedalValue));
        mSocketManager.RegisterCallback(2, 9, GetMedalCallBack, true);
    }
	
	/// <summary>
	/// 请求晋升的接口
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void requestAdvaceHero(int id)
    {
        ASObject param = new ASObject();
		param["hero_id"] = id;
        //记录一下现在晋升的武将
		mHeroId = id;
        mSocketManager.PushMessage(2,5,param);
	}
	
	private void AdvanceHeroCallBack(ASObject response , ASObject request)
    {
        ResultMedalValue data = response["data"] as ResultMedalValue;
        if (data.actionResult.result == 1)
        {
            LabelAlert.Show(XmlModel.GetLanguage("camp_upLevel"), null);
            //增加获得的武将科技
            newTalent = new List<string>();
            // The list is rebuilt on every successful advance, so it holds only the latest
            // talents; e.g. resultIntArray {3, 7} becomes ["3", "7"].
            for (int i = 0; i < data.actionResult.resultIntArray.Length; i++)
            {
                newTalent.Add(data.actionResult.resultIntArray[i].ToString());
            }
            NotifyAnObserver("CampUpLevel", data.mDedal);
        }
    }
	
    #region 获取玩家勋章请求
    public void GetMedal()
    {
        mSocketManager.PushMessage(2, 9, null);
    }

    private void GetMedalCallBack(ASObject response, ASObject request)
    {
        ResultMedalValue data = response["data"] as ResultMedalValue;
        if (data.actionResult.result == 1)
        {
            MedalData = data.mDedal;
            NotifyAnObserver("GetMedals", MedalData);
        }
    }
    #endregion
}
