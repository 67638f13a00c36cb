/*
 * Keeps per-channel chat history and exchanges chat messages with the server. On construction it
 * registers the send, item-show and incoming-message protocols. Each pushed message is stored in
 * the all list and in its channel's list, each capped at MessageHistory. Observers get
 * "RecvSucceed" for every stored message and "ShowPrivate" when a private target is chosen.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ChatModel : Model
{
	public const int MessageHistory = 30;

	private List<ChatValue> mAllMessages;
	private List<ChatValue> mWorldMessages;
	private List<ChatValue> mSystemMessages;
	private List<ChatValue> mPrivateMessages;
	private List<ChatValue> mFamilyMessages;
	private string mTargetName;

	private SocketManager mSocketManager;
	private UserValue mUser;
	/// <summary>
	/// Starts at world (1) until GetMessages is first called.
	/// </summary>
	private int mSelectChannel = 1;

	public ChatModel() : base()
	{
		mSocketManager = SocketManager.GetInstance();
		mSocketManager.RegisterProtocol(13, 1, typeof(ActionResult));
		mSocketManager.RegisterProtocol(13, 2, typeof(ActionResult));
		mSocketManager.RegisterProtocol(110, 1, typeof(ChatValue));
		mSocketManager.RegisterCallback(13, 1, SendCallback);
		mSocketManager.RegisterCallback(13, 2, ShowCallback);
		mSocketManager.RegisterCallback(110, 1, RecvCallback);
		mUser = GlobalModel.GetUser();
		mAllMessages = new List<ChatValue>();
		mWorldMessages = new List<ChatValue>();
		mFamilyMessages = new List<ChatValue>();
		mPrivateMessages = new List<ChatValue>();
		mSystemMessages = new List<ChatValue>();
	}

	public void RequestSend(string msg, int channel = -1, string specilId = "")
	{
		int c = channel == -1 ? mSelectChannel : channel;
		// Channels 0, 4 and 5 are not sent to and fall back to 1; for example, sending from the
		// All tab goes to world.
		if (c == 0 || c == 4 || c == 5) c = 1;
		ASObject param = new ASObject();
		param["channelId"] = c;
		param["playerName"] = mUser.nickname;
		param["msg"] = msg;
		param["specilId"] = specilId;
		// Private messages carry the target name set by SetPrivateChat.
		if (c == 3) param["tname"] = mTargetName;
		mSocketManager.PushMessage(13, 1, param);
	}

	private void SendCallback(ASObject response, ASObject request)
	{
		ActionResult.Check(response);
	}

	public void RequestShow(int type, int tid, int channelId = 1)
	{
		ASObject param = new ASObject();
		param["channelId"] = channelId;
		param["item_type"] = type;
		param["tid"] = tid;
		mSocketManager.PushMessage(13, 2, param);
	}

	private void ShowCallback(ASObject response, ASObject request)
	{
		if( ActionResult.Check(response) )
		{
			LabelAlert.Show(XmlModel.GetLanguage("bag_showsuccess"));
		}
	}

	private void RecvCallback(ASObject response, ASObject request)
	{
		if (response == null)
			return;
		ChatValue cv = response["data"] as ChatValue;
		if (cv == null)
			return;
		// Channels 4 and 5 also raise a notice alert.
		if (cv.channelId == 4 || cv.channelId == 5) NoticeAlert.Show(cv.msg);
		mAllMessages.Add(cv);
		// Adding the 31st message drops the oldest, keeping 30 per list.
		if (mAllMessages.Count > MessageHistory)
			mAllMessages.RemoveAt(0);
		if (cv.channelId != 0)
		{
			List<ChatValue> msgs = GetMsg(cv.channelId);
			if (msgs != null)
			{
				msgs.Add(cv);
				if (msgs.Count > MessageHistory)
					msgs.RemoveAt(0);
			}
		}
		NotifyAnObserver("RecvSucceed", cv);
	}

	public int SelectChannel
	{
		get { return mSelectChannel; }
	}

	public string TargetName
	{
		get { return mTargetName; }
		set { mTargetName = value; }
	}

	public void SetPrivateChat(string value)
	{
		mTargetName = value;
		NotifyAnObserver("ShowPrivate", null);
	}

	public List<ChatValue> GetMessages(int channelId)
	{
		// As a side effect, this also makes the channel the one RequestSend uses by default.
		mSelectChannel = channelId;
		return GetMsg(channelId);
	}

	private List<ChatValue> GetMsg(int channelId)
	{
		switch (channelId)
		{
			case 0: return mAllMessages;
			case 1: return mWorldMessages;
			case 2: return mFamilyMessages;
			case 3: return mPrivateMessages;
			// Channels 4 and 5 share one list.
			case 4: return mSystemMessages;
			case 5: return mSystemMessages;
		}
		return null;
	}
}
