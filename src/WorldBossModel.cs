
/// <summary>
/// Client-side world boss model. The constructor binds socket message pairs to payload types and
/// callbacks, Request methods send messages, and callbacks notify observers by event name. The last
/// successful open result is cached in bossValue. Inspire and hurt handlers edit this cache and
/// re-broadcast it through RefreshBoss. The damage and timer callbacks under group 100 do nothing
/// until a boss has been opened. The end callback has no such check and also requests a fresh open.
/// </summary>
public class WorldBossModel : Model
{
	private SocketManager mSocketManager;

	/// <summary>
	/// This stays null until the first open passes ActionResult.Check. After that it is replaced on
	/// each successful open and edited in place by the inspire and hurt callbacks.
	/// </summary>
	private ResultWorldBossValue bossValue;

	public WorldBossModel()
	{
		this.mSocketManager = SocketManager.GetInstance();
		// Group 14 ids 1, 2, 5 and 8 each match a Request method below. The group 100 ids 108 to
		// 110 are handled here but never sent by this class.
		this.mSocketManager.RegisterProtocol(14, 1, typeof(ResultWorldBossValue));
		this.mSocketManager.RegisterCallback(14, 1, new SocketCallback(this.OpenWorldBossCallback), true);
		this.mSocketManager.RegisterProtocol(14, 2, typeof(FamilyBossInspireValue));
		this.mSocketManager.RegisterCallback(14, 2, new SocketCallback(this.InspireWorldBossCallback), true);
		this.mSocketManager.RegisterProtocol(14, 5, typeof(ActionResult));
		this.mSocketManager.RegisterCallback(14, 5, new SocketCallback(this.DecreLiveCallBack), true);
		this.mSocketManager.RegisterProtocol(14, 8, typeof(FamilyBossTopListValue));
		this.mSocketManager.RegisterCallback(14, 8, new SocketCallback(this.GetTopListCallBack), true);
		this.mSocketManager.RegisterProtocol(100, 108, typeof(BossBloodValue));
		this.mSocketManager.RegisterCallback(100, 108, new SocketCallback(this.BossHurtCallBack), true);
		this.mSocketManager.RegisterProtocol(100, 109, typeof(int));
		this.mSocketManager.RegisterCallback(100, 109, new SocketCallback(this.BossAttackTimeCallBack), true);
		this.mSocketManager.RegisterProtocol(100, 110, typeof(BossEndRewardValue));
		this.mSocketManager.RegisterCallback(100, 110, new SocketCallback(this.BossEndCallBack), true);
	}

	public void RequestOpenWorldBoss()
	{
		this.mSocketManager.PushMessage(14, 1, null);
	}

	private void OpenWorldBossCallback(ASObject response, ASObject request)
	{
		ResultWorldBossValue resultWorldBossValue = response["data"] as ResultWorldBossValue;
		if (ActionResult.Check(resultWorldBossValue.actionResult, false, true))
		{
			this.bossValue = resultWorldBossValue;
			base.NotifyAnObserver("openWorldBoss", resultWorldBossValue.bossVO);
		}
	}

	/// <summary>
	/// This replays the cached value through the open callback as if a fresh response had arrived,
	/// so observers get "openWorldBoss" with the edited bossVO. The cached actionResult is checked
	/// again on the way.
	/// </summary>
	private void RefreshBoss()
	{
		ASObject aSObject = new ASObject();
		aSObject["data"] = this.bossValue;
		this.OpenWorldBossCallback(aSObject, null);
	}

	public void RequestInspireWorldBoss(int type)
	{
		ASObject aSObject = new ASObject();
		aSObject["type"] = type;
		this.mSocketManager.PushMessage(14, 2, aSObject);
	}

	private void InspireWorldBossCallback(ASObject response, ASObject request)
	{
		FamilyBossInspireValue familyBossInspireValue = response["data"] as FamilyBossInspireValue;
		if (ActionResult.Check(familyBossInspireValue.actionResult, false, true))
		{
			if (familyBossInspireValue.Suc_flag == 1)
			{
				LabelAlert.Show(XmlModel.GetLanguage("worldboss_bossInspireSuccess"), null);
				// On success, Ht_add gains 10 and Inspir_proc gains 1 locally instead of reopening
				// from the server. For example, Ht_add 20 becomes 30.
				this.bossValue.bossVO.Ht_add += 10;
				this.bossValue.bossVO.Inspir_proc++;
				this.RefreshBoss();
			}
			else
			{
				LabelAlert.Show(XmlModel.GetLanguage("worldboss_bossInspireFail"), null);
			}
		}
	}

	public void RequestDecreLive()
	{
		this.mSocketManager.PushMessage(14, 5, null);
	}

	private void DecreLiveCallBack(ASObject response, ASObject request)
	{
		ActionResult actionResult = response["data"] as ActionResult;
		// A result of 0 with message 14_13 raises the same event as a passing check, without going
		// through ActionResult.Check.
		if (actionResult.result == 0 && actionResult.msg == "14_13")
		{
			base.NotifyAnObserver("buyWorldBossLive", null);
		}
		else if (ActionResult.Check(actionResult, false, true))
		{
			base.NotifyAnObserver("buyWorldBossLive", null);
		}
	}

	public void RequestGetTopList()
	{
		this.mSocketManager.PushMessage(14, 8, null);
	}

	private void GetTopListCallBack(ASObject response, ASObject request)
	{
		FamilyBossTopListValue familyBossTopListValue = response["data"] as FamilyBossTopListValue;
		if (ActionResult.Check(familyBossTopListValue.actionResult, false, true))
		{
			base.NotifyAnObserver("openWorldBossRank", familyBossTopListValue);
		}
	}

	private void BossHurtCallBack(ASObject response, ASObject request)
	{
		BossBloodValue bossBloodValue = response["data"] as BossBloodValue;
		// A hurt notice that arrives before any successful open is dropped without notifying
		// observers.
		if (this.bossValue == null)
		{
			return;
		}
		// Damage by the current user triggers a full reopen request. Damage by anyone else only
		// copies Hp into the cached boss and refreshes locally. In both cases the hurt event is
		// raised afterwards.
		if (bossBloodValue.NickName == GlobalModel.GetUser().nickname)
		{
			this.RequestOpenWorldBoss();
		}
		else
		{
			this.bossValue.bossVO.Boss_hp = bossBloodValue.Hp;
			this.RefreshBoss();
		}
		base.NotifyAnObserver("showWorldBossHurt", bossBloodValue);
	}

	private void BossAttackTimeCallBack(ASObject response, ASObject request)
	{
		// The payload is registered as int and read back through its string form. This parse runs
		// before the null check, so a bad value throws even when no boss is open.
		int num = int.Parse(response["data"].ToString());
		if (this.bossValue == null)
		{
			return;
		}
		base.NotifyAnObserver("resetWorldBossTime", num);
	}

	private void BossEndCallBack(ASObject response, ASObject request)
	{
		BossEndRewardValue param = response["data"] as BossEndRewardValue;
		base.NotifyAnObserver("showWorldBossEnd", param);
		// The request comes after the notice, so the cached state is replaced by the next open
		// response.
		this.RequestOpenWorldBoss();
	}
}
