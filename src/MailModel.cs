/*
 * Holds the client's mail state and exchanges messages with the server in protocol group 20, using
 * one message id per action. Each Resquet method builds a parameter object and pushes it, and the
 * constructor registers the matching callback that checks the result and notifies observers by
 * name. Opening a mailbox fills one of three caches by type (0, 1 or 2) and recounts its unread
 * mail. Marking a mail as read lowers the matching counter when the request is sent. The fields
 * typeNum and tagReadId carry state from a request to its reply.
 */
using System.Collections.Generic;

public class MailModel : Model
{
	private SocketManager mSocketManager;
	/// <summary>
	/// Type of the mailbox last requested; it is used when the request behind a mailbox reply has
	/// no "type" key.
	/// </summary>
	private int typeNum = 2;

	public int systemMailNum;
	public int battleMailNum;
	public int friendMailNum;
	
	/// <summary>
	/// Id from the latest mark-as-read request. Its callback reports this value, so when several
	/// requests are pending, each reply reports the last id sent.
	/// </summary>
	private int tagReadId;

	public bool isOtherOpen = false;
	public string strName;

	public string battleKey;

	public EmailData curValue;
	/// <summary>
	/// These caches are filled by GetViewInfoCallBack: friend mail for type 1, system mail for type
	/// 0 and battle reports for type 2.
	/// </summary>
	public List<EmailValue> AllFriendCache;

	public List<EmailValue> AllSystemCache;

	public List<EmailValue> AllZhanCache;

	public MailModel()
	{
		mSocketManager = SocketManager.GetInstance();

		// Each id from 1 to 8 in group 20 is given a reply type and a callback. Ids 1 and 6 reply
		// with a mail list, and the rest reply with a plain ActionResult.
		mSocketManager.RegisterProtocol(20, 1, typeof(ResultEmailVaule));
		mSocketManager.RegisterCallback(20, 1, new SocketCallback(GetViewInfoCallBack), true);

		mSocketManager.RegisterProtocol(20, 2, typeof(ActionResult));
		mSocketManager.RegisterCallback(20, 2, new SocketCallback(GetTagCallBack), true);

		mSocketManager.RegisterProtocol(20, 3, typeof(ActionResult));
		mSocketManager.RegisterCallback(20, 3, new SocketCallback(GetWriteMailCallBack), true);

		mSocketManager.RegisterProtocol(20, 4, typeof(ActionResult));
		mSocketManager.RegisterCallback(20, 4, new SocketCallback(GetDeleteCallBack), true);

		mSocketManager.RegisterProtocol(20, 5, typeof(ActionResult));
		mSocketManager.RegisterCallback(20, 5, new SocketCallback(GetDeleteHasReadCallBack), true);

		mSocketManager.RegisterProtocol(20, 6, typeof(ResultEmailVaule));
		mSocketManager.RegisterCallback(20, 6, new SocketCallback(GetReviewCallBack), true);

		mSocketManager.RegisterProtocol(20, 7, typeof(ActionResult));
		mSocketManager.RegisterCallback(20, 7, new SocketCallback(GetHasCallBack), true);

		mSocketManager.RegisterProtocol(20, 8, typeof(ActionResult));
		mSocketManager.RegisterCallback(20, 8, new SocketCallback(GetFamilyEmailCallBack), true);

		AllFriendCache = new List<EmailValue>();
		AllSystemCache = new List<EmailValue>();
        AllZhanCache = new List<EmailValue>();
    }

	#region CallBack
	private void GetViewInfoCallBack(ASObject response, ASObject request)
	{
		ResultEmailVaule dataResult = response["data"] as ResultEmailVaule;
		// The reply is filed under the type its own request asked for (requests of several types
		// may be in flight at once, as at login).
		if (request.ContainsKey("type")) typeNum = (int)request["type"];

		if(ActionResult.Check(dataResult.actionResult))
		{
			// 判断后重置数据
			if (typeNum == 0)
			{
                // The counter is reset before counting. If the reply has no list, the count stays
                // 0 while the previous cache is kept and still sent to observers. Entries whose
                // unread is 0 are the ones counted, the same value the head renderer shows with
                // the unread sprite, so a list of 5 with two such entries gives 2.
                systemMailNum = 0;
                if (dataResult.emailvo != null)
                {
                    AllSystemCache.Clear();
                    for (int i = 0; i < dataResult.emailvo.Length; i++)
                    {
                        AllSystemCache.Add(dataResult.emailvo[i]);
                        if (dataResult.emailvo[i].unread == 0)
                        {
                            systemMailNum++;
                        }
                    }
                }
                
				NotifyAnObserver("All_System_Email", AllSystemCache);
			}
			else if (typeNum == 1)
			{
                // Friend mail follows the same steps as system mail, into its own cache and
                // counter.
                friendMailNum = 0;
                if (dataResult.emailvo != null)
                {
                    AllFriendCache.Clear();
                    for (int i = 0; i < dataResult.emailvo.Length; i++)
                    {
                        AllFriendCache.Add(dataResult.emailvo[i]);
                        if (dataResult.emailvo[i].unread == 0)
                        {
                            friendMailNum++;
                        }
                    }
                }

				NotifyAnObserver("All_Friend_Email", AllFriendCache);
			}
			else if (typeNum == 2)
			{
                battleMailNum = 0;
                if (dataResult.emailvo != null)
                {
                    AllZhanCache.Clear();
                    for (int i = 0; i < dataResult.emailvo.Length; i++)
                    {
                        AllZhanCache.Add(dataResult.emailvo[i]);
                        if (dataResult.emailvo[i].unread == 0)
                        {
                            battleMailNum++;
                        }
                    }
                }

				NotifyAnObserver("All_Battle_Email", AllZhanCache);
			}
			// This is sent after any successful reply, including one with a type outside 0 to 2,
			// so counters can be redrawn.
			NotifyAnObserver("Update_mail", null);
		}
	}
	
	private void GetTagCallBack(ASObject response, ASObject request)
	{
		ActionResult dataResult = response["data"] as ActionResult;
		if(ActionResult.Check(dataResult))
		{
			// Success is reported with the id stored when the request was sent, not with one read
			// from the reply.
			NotifyAnObserver("TagHasRead", tagReadId);
		}
	}
		
	private void GetWriteMailCallBack(ASObject response, ASObject request)
	{
		ActionResult dataResult = response["data"] as ActionResult;
		if(ActionResult.Check(dataResult))
		{
			NotifyAnObserver("Send_new_mail", null);
		}
	}
	
	private void GetDeleteCallBack(ASObject response, ASObject request)
	{
		ActionResult dataResult = response["data"] as ActionResult;
		if(ActionResult.Check(dataResult))
		{
			NotifyAnObserver("DeleteEmail", null);
		}
	}
	
	private void GetDeleteHasReadCallBack(ASObject response, ASObject request)
	{
		ActionResult dataResult = response["data"] as ActionResult;
		if(ActionResult.Check(dataResult))
		{
			NotifyAnObserver("DeleteAllEmail", null);
		}
	}
	
	private void GetReviewCallBack(ASObject response, ASObject request)
	{
		ResultEmailVaule dataResult = response["data"] as ResultEmailVaule;
		if(ActionResult.Check(dataResult.actionResult))
		{
			// Review replies are passed on as the raw array and are not cached.
			NotifyAnObserver("ReviewEmail", dataResult.emailvo);
		}
	}
	private void GetHasCallBack(ASObject response, ASObject request)
	{
		ActionResult dataResult = response["data"] as ActionResult;
		if(ActionResult.Check(dataResult))
		{
			NotifyAnObserver("GetFuJian", null);
		}
	}

	private void GetFamilyEmailCallBack(ASObject response, ASObject request)
	{
		ActionResult dataResult = response["data"] as ActionResult;
		if (ActionResult.Check(dataResult))
		{
			// Family mail shows a localized alert directly instead of notifying observers.
			Alert.Show(XmlModel.GetLanguage("family_mailSuccess"));
		}
	}
	#endregion

	#region Request
	/// <summary>
	/// 请求打开邮件界面
	/// </summary>
		/// <param name="type">邮件类型 ('0':系统邮件 '1':盟友邮件 '2':战报 ）</param>
	public void ResquetOpenView(int type)
	{
		ASObject paramObj = new ASObject();
		paramObj["type"] = type;
		// Recorded here as the fallback type for the reply.
		typeNum = type;
		mSocketManager.PushMessage(20, 1, paramObj);
	}


  
	
	/// <summary>
	/// 打开邮件界面
	/// </summary>
		/// <param name="otherOpen">是否由其他界面打开</param>
		/// <param name="name">名字</param>
	public void OpenView(bool otherOpen = false, string name = "")
	{
		// The Mail module is shown here only when the view is opened from another screen; strName
		// is stored either way.
		isOtherOpen = otherOpen;
		if (isOtherOpen)
		{
			ModuleManager.Show("Mail");
		}
        this.strName = name;
	}
	
	
	/// <summary>
	/// 标已读。
	/// </summary>
		/// <param name="type">邮件类型 ('0':系统邮件 '1':盟友邮件 '2':战报 ）</param>
		/// <param name="id">邮件id</param>
	public void ResquetTagRead(int type, int id)
	{
		ASObject paramObj = new ASObject();
		paramObj["type"] = type;
		paramObj["id"] = id;
		tagReadId = id;

		// The unread counter drops as soon as the request is sent, before the server confirms. An
		// unknown type changes no counter, and nothing restores the count if the request fails.
		switch (type)
		{
		case 0:
			systemMailNum--;
			break;
		case 1:
			friendMailNum--;
			break;
		case 2:
			battleMailNum--;
			break;
		default:
			break;
		}
		mSocketManager.PushMessage(20, 2, paramObj);
	}
	
	/// <summary>
	/// 写新邮件。
	/// </summary>
		/// <param name="to_user">收件人1，收件人2，（多盟友只能是同一个盟的玩家）.</param>
		/// <param name="title">邮件标题</param>
		/// <param name="content">邮件内容</param>
	public void ResquetWrite(string to_user, string title, string content)
	{
		ASObject paramObj = new ASObject();
		paramObj["to_user"] = to_user;
		paramObj["title"] = title;
		paramObj["content"] = content;

		mSocketManager.PushMessage(20, 3, paramObj);
	}
	
	/// <summary>
	/// 删除消息
	/// </summary>
		/// <param name="id">邮件id</param>
		/// <param name="type">类型（'0':系统邮件 '1':盟友邮件 '2':战报 ）</param>
	public void ResquetDelete(int id, int type)
	{
		ASObject paramObj = new ASObject();
		paramObj["id"] = id;
		paramObj["type"] = type;
        mSocketManager.PushMessage(20, 4, paramObj);
	}
	
	/// <summary>
	/// 删除已读邮件。
	/// </summary>
		/// <param name="type">邮件类型 ('0':系统邮件 '1':盟友邮件 '2':战报 ）</param>
	public void ResquetDeleteHasRead(int type)
	{
		ASObject paramObj = new ASObject();
		paramObj["type"] = type;
		// Deletes by type only; the DeleteAllEmail notification carries no data.
		mSocketManager.PushMessage(20, 5, paramObj);
	}
	
	/// <summary>
	/// 请求已发送的历史邮件
	/// </summary>
	public void ResquetReviewView()
	{
        // History needs no parameters, so a null payload is sent.
        mSocketManager.PushMessage(20, 6, null);
	}
	
	/// <summary>
	/// 收取邮件内的附件。
	/// </summary>
		/// <param name="id">邮件id</param>
		/// <param name="type">邮件类型 ('0':系统邮件 '1':盟友邮件 '2':战报 ）</param>
	public void ResquetHasReward(int id, int type)
	{
		ASObject paramObj = new ASObject();
		paramObj["type"] = type;
		paramObj["id"] = id;
		mSocketManager.PushMessage(20, 7, paramObj);
	}

	/// <summary>
	/// 发送家族邮件
	/// </summary>
	/// <param name="title">主题</param>
	/// <param name="content">内容</param>
	public void ResquestGetFamilyEmail(string title, string content)
	{
		ASObject paramObj = new ASObject();
		paramObj["title"] = title;
		paramObj["content"] = content;
		mSocketManager.PushMessage(20, 8, paramObj);
	}

	#endregion
}
