/*
 * Runs the login sequence against the game server and the platform SDK, and keeps the chosen
 * channel and the channel list. A platform login arrives in OnPlatformCallback, which opens the
 * socket to the current channel and sends the login request. LoginCallback stores the returned
 * parameters and, if an enter is pending, calls DoEnter. DoEnter then logs in again after a
 * channel change, sends the create request whose success leads to DoRawEnter, or sends the raw
 * enter request. The mIsEnter flag spans this chain, and results reach controllers as named
 * observer notifications.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Xml;
using System;

/** 常规登录，分区信息，以及数据的处理分发，如注册相关以及平台sdk回调的处理
 * */
public class LoginModel : Model
{
	private SocketManager mSocketManager;
	private PlatformManager mPlatformManager;

	private AccountValue mLoginAccount;
	private ChannelValue mChannelValue;
	/// <summary>
	/// The server's login result. DoRawEnter and DoCreate read its ids and check key, and DoEnter
	/// reads its status.
	/// </summary>
	private UdidValue mParameter;

	/// <summary>
	/// Channel name at the last successful login; DoEnter logs in again when the selected channel
	/// differs.
	/// </summary>
	private string mLoginChannel;

	/// <summary>
	/// True from the start of a login made to enter the game until the enter succeeds or any step
	/// fails. LoginCallback uses it to continue into DoEnter.
	/// </summary>
	private bool mIsEnter;

	private ChannelValue mLastChannel1;
	private ChannelValue mLastChannel2;
	private ChannelValue mLastChannel3;

	private ListCollection mChannelCollection;

	public LoginModel()
	{
		mSocketManager = SocketManager.GetInstance();
		mLoginAccount = new AccountValue();
		mChannelValue = new ChannelValue();

		// Each message is keyed by a pair of numbers: 99/1 is login, 1/1 create and 1/2 enter,
		// matching the PushMessage calls below.
		mSocketManager.RegisterProtocol(99, 1, typeof(LoginValue));
		mSocketManager.RegisterProtocol(1, 1, typeof(ActionResult));
		mSocketManager.RegisterProtocol(1, 2, typeof(EnterValue));

		mSocketManager.RegisterCallback(99, 1, LoginCallback, true);
		mSocketManager.RegisterCallback(1, 1, CreateCallback, true);
		mSocketManager.RegisterCallback(1, 2, EnterCallback, true);

		mPlatformManager = PlatformManager.GetInstance();

		// The callback is set before Initialize, and Destroy clears it again.
		mPlatformManager.Callback = OnPlatformCallback;
		mPlatformManager.Initialize();
	}

	public bool isEnter
	{
		get { return mIsEnter; }
	}

	#region 处理服务器返回值
	private void LoginCallback(ASObject response, ASObject request)
	{
		LoginValue val = response["data"] as LoginValue;
		// Stored before the success check, so a failed login also replaces the previous
		// parameters.
		mParameter = val.info;

		if (val.actionResult.result == ActionType.SUCCEED && val.info.type == "ok")
		{
			if (!request.ContainsKey("userName") || request["userName"].ToString() == String.Empty)
			{
				request["userName"] = "username";
			}
			if (!request.ContainsKey("passWord") || request["passWord"].ToString() == String.Empty)
			{
				request["passWord"] = "123456";
			}
			// Records which channel this login belongs to, so DoEnter can detect a channel switch.
			mLoginChannel = mChannelValue.name;
			mLoginAccount.username = request["userName"] as string;
			mLoginAccount.password = request["passWord"] as string;

			NotifyAnObserver("LoginSucceed", mLoginAccount);

			// Only a login that is part of entering continues automatically; otherwise the chain
			// stops after LoginSucceed.
			if (mIsEnter)
			{
				DoEnter();
			}
		}
		else
		{
			mIsEnter = false;
			NotifyAnObserver("LoginFailed", val.actionResult.msg);
		}
	}

	private void CreateCallback(ASObject response, ASObject request)
	{
		ActionResult val = response["data"] as ActionResult;

		if (val.result == ActionType.SUCCEED)
		{
			DoRawEnter();
		}
		else
		{
			mIsEnter = false;
			NotifyAnObserver("CreateFailed", val.msg);
		}
	}

	public void DoRawEnter()
	{
		// Without a completed login there are no ids to send, so the call does nothing.
		if (mParameter == null) return;

		ASObject data = new ASObject();
		data["p_uid"] = mParameter.p_uid;
		data["p_name"] = mParameter.p_name;
		data["user_id"] = mParameter.user_id;
		data["server_id"] = mParameter.server_id;
		data["sign"] = mParameter.check_key;

		data["domin_name"] = mChannelValue.host;

		mSocketManager.PushMessage(1, 2, data);
	}

	private void EnterCallback(ASObject response, ASObject request)
	{
		EnterValue val = response["data"] as EnterValue;

		if (val.actionResult.result == ActionType.SUCCEED)
		{
			// Cleared on success as well as on failure, so the enter button works again.
			mIsEnter = false;

			ModelManager.GetModel<GlobalModel>().InitUser(val.playerVO);

			Config.IsLogined = true;

			NotifyAnObserver("EnterSucceed", null);

			if (Config.Target == PlatformTarget.LordenixGoogle)
			{
				PlatformManager.GetInstance().ExtraFunction("RecordPhoneData");
			}
		}
		else
		{
			mIsEnter = false;
			NotifyAnObserver("EnterFailed", val.actionResult.msg);
		}
	}
	#endregion

	private void OnPlatformCallback(string type, object data)
	{
		if (type == "Sdk_Login")
		{
			ASObject val = data as ASObject;
			if (val != null)
			{
				// Marks the login as part of entering, so LoginCallback goes on to DoEnter.
				mIsEnter = true;

				// The SDK data becomes the request itself. The stored credentials and channel host
				// are added before it is sent over a socket opened to the current channel.
				val["userName"] = mLoginAccount.username;
				val["passWord"] = mLoginAccount.password;

				val["domin_name"] = mChannelValue.host;

				mSocketManager.Start(mChannelValue.host, mChannelValue.port);
				mSocketManager.PushMessage(99, 1, val);
			}
		}
		else if (type == "Sdk_Logout")
		{
			GameManager.GetInstance().RetrunLogin();
		}
		else if (type == "Sdk_Pay")
		{
			NotifyAnObserver("Sdk_Pay", data);
		}
	}

	private ChannelValue GetChannelByName(string name)
	{
		if (mChannelCollection == null) return null;

		// Linear search that returns the first channel with that name, or null when there is no
		// list or no match.
		for (int i = 0; i < mChannelCollection.Count; ++i)
		{
			ChannelValue val = mChannelCollection[i] as ChannelValue;
			if (val.name == name)
			{
				return val;
			}
		}
		return null;
	}

	private void UpdateSelectChannel(string name)
	{
		if (mChannelCollection == null) return;

		for (int i = 0; i < mChannelCollection.Count; ++i)
		{
			ChannelValue val = mChannelCollection[i] as ChannelValue;
			bool isSelect = val.name == name;
			// Only items whose selection changes go through UpdateItem, so unchanged rows are not
			// redrawn; every item with the matching name ends up selected.
			if (val.isSelected != isSelect)
			{
				val.isSelected = isSelect;
				mChannelCollection.UpdateItem(val);
			}
		}
	}

	private void RegisterCallback(object arg)
	{
		string result = arg.ToString();
		if (result == "error")
		{
			NotifyAnObserver("RegisterFailed", XmlModel.GetLanguage("login_zhuceshibai"));
		}
		else
		{
			Logger.Log("注册返回: " + result);
			// The reply is colon-separated. A head of "ok" reports the second field as success;
			// any other head reports the third field, e.g. "fail:1:taken" gives "taken".
			string[] data = result.Split(':');
			if (data[0] == "ok")
			{
				NotifyAnObserver("RegisterSucceed", data[1]);
			}
			else
			{
				NotifyAnObserver("RegisterFailed", data[2]);
			}
		}
	}

	#region just for properties

	public ListCollection channelCollection
	{
		get { return mChannelCollection; }
	}

	public ChannelValue ChannelValue
	{
		get { return mChannelValue; }
	}

	/** 分区信息记录
	 * */
	public ChannelValue LastChannel1
	{
		get { return mLastChannel1; }
		set { mLastChannel1 = value; }
	}

	public ChannelValue LastChannel2
	{
		get { return mLastChannel2; }
		set { mLastChannel2 = value; }
	}

	public ChannelValue LastChannel3
	{
		get { return mLastChannel3; }
		set { mLastChannel3 = value; }
	}

	public UdidValue Parameter
	{
		get { return mParameter; }
	}

	#endregion

	/** 载入config配置表
	 * */
	public void ParseConfigXml(string text)
	{
		// The text itself is not read; a null text only skips the tracking step.
		if (text == null) return;

		//是否使用统计
		int isTrack = PlayerPrefs.GetInt("isTrack");
		// A missing key reads 0, so the create-user event is sent once, and again only after
		// preferences are cleared.
		if (isTrack == 0)
		{
			PlayerPrefs.SetInt("isTrack", 1);
			mPlatformManager.Tracking(TrackType.CREATE_USER);
		}
	}

	/** 载入Channel列表
	 * */
	public void ParseChannelXml(string text)
	{
		SecurityParser xml = new SecurityParser();
		xml.LoadXml(text);
		System.Security.SecurityElement se = xml.ToXml();

		mChannelCollection = new ListCollection();
		foreach (System.Security.SecurityElement s in se.Children)
		{
			if (s.Tag == "data")
			{
				ChannelValue info = new ChannelValue();
				info.id = int.Parse(s.Attribute("id"));
				info.name = s.Attribute("name");
				info.host = s.Attribute("host");
				info.port = int.Parse(s.Attribute("port"));
				info.flag = int.Parse(s.Attribute("flag"));
				info.state = int.Parse(s.Attribute("state"));
				info.isSelected = false;
				mChannelCollection.Add(info);
			}
		}
		// Prefers the channel restored from preferences, found by name, and falls back to the
		// list's first entry.
		ChannelValue val = null;
		if (mChannelValue.name != string.Empty)
		{
			val = GetChannelByName(mChannelValue.name);
		}
		if (val == null)
		{
			val = mChannelCollection[0] as ChannelValue;
		}

		if (val != null)
		{
			// notify true makes LoginController fill its channel label and flag.
			SetChannel(val, true);
			UpdateSelectChannel(val.name);
		}

		NotifyAnObserver("LoadComplete", null);
	}

	public void SetAccount(AccountValue value)
	{
		// Copies the fields, so later changes to the passed object don't affect the model.
		mLoginAccount.username = value.username;
		mLoginAccount.password = value.password;
	}

	public void SetChannel(ChannelValue value, bool notify)
	{
		// Config.Host follows the chosen channel. The fields are copied into the model's own
		// ChannelValue, while the notification carries the passed object.
		Config.Host = value.host;

		mChannelValue.name = value.name;
		mChannelValue.host = value.host;
		mChannelValue.port = value.port;
		mChannelValue.flag = value.flag;
		mChannelValue.state = value.state;

		UpdateSelectChannel(value.name);

		if (notify)
		{
			NotifyAnObserver("SetChannel", value);
		}
	}

	/** 进入游戏
	 * */
	public void DoEnter()
	{
        if (mLoginAccount.username == String.Empty)
        {
            NotifyAnObserver("EnterFailed", XmlModel.GetLanguage("com_qingdenglu"));
        }
        else
        {
            // A missing login, or one made on another channel, is redone first. Otherwise the
            // stored status decides: SUCCEED creates a character and ERROR enters directly.
            if (mLoginChannel == null || mLoginChannel != mChannelValue.name)
            {
                mIsEnter = true;
                DoLogin(mLoginAccount);
            }
            else if (mParameter.status == ActionType.SUCCEED)
            {
                // Creates a character named after the platform name with sex 1; success continues
                // in DoRawEnter.
                DoCreate(mParameter.p_name, 1);
            }
            else if (mParameter.status == ActionType.ERROR || mParameter.status == ActionType.SUCCEED)
            {
                DoRawEnter();
            }
            else
            {
                mIsEnter = false;
                NotifyAnObserver("EnterFailed", XmlModel.GetLanguage("com_dengluyichang"));
            }
        }
	}

	/** 常规登录请求
	 * */
	public void DoLogin(AccountValue account)
	{
		ASObject data = new ASObject();
		data["userName"] = account.username;
		data["passWord"] = account.password;

		data["domin_name"] = mChannelValue.host;
		data["platform_id"] = Config.Platform;

		// Opens the socket to the current channel before each login request.
		mSocketManager.Start(mChannelValue.host, mChannelValue.port);
		mSocketManager.PushMessage(99, 1, data);
	}

	/** 玩家创建
	 * */
	public void DoCreate(string nickname, int sex)
	{
		ASObject data = new ASObject();
		data["p_name"] = mParameter.p_name;
		data["p_uid"] = mParameter.p_uid;
		// The nickname goes into the userName field.
		data["userName"] = nickname;
		data["user_id"] = mParameter.user_id;
		data["server_id"] = mParameter.server_id;
		data["sex_id"] = sex;
		data["sign"] = mParameter.check_key;
		data["domin_name"] = mChannelValue.host;

		mSocketManager.PushMessage(1, 1, data);
	}

	/** 第三方登录请求
	 * */
	public void DoPlatformLogin(string type = "")
	{
		mPlatformManager.Login(type);
	}

	/** 改名
	 * */
	public void DoChangeName(string nickname)
	{
		ASObject data = new ASObject();
		data["nickname"] = nickname;
		mSocketManager.PushMessage(1, 10, data);
	}

	/** 注册请求
	 * */
	public void DoTestRegister(string username, string password)
	{
		IDictionary<string, string> param = new Dictionary<string, string>();
		param.Add("username", username);
		param.Add("password", password);
		param.Add("repassword", password);

		string url = "http://develop.example/api/game_dev/register.php";
		HttpHelper.CreatePostHttpResponse(url, param, RegisterCallback, 10000);
	}

	public void DoRegister(string username, string password)
	{
		IDictionary<string, string> param = new Dictionary<string, string>();
		param.Add("username", username);
		param.Add("password", password);
		// The token is an MD5 of the username with a fixed suffix. Replies go to RegisterCallback,
		// as do those of DoTestRegister.
		param.Add("token", MD5.Sum(username + "REGISTER_TOKEN_SALT"));

		string url = "http://" + mChannelValue.host + "/api/appstore/register.php ";
		HttpHelper.CreatePostHttpResponse(url, param, RegisterCallback, 10000);
	}

	public override void Destroy()
	{
		// Stops platform events from calling this model once it is destroyed.
		mPlatformManager.Callback = null;

		base.Destroy();
	}
}
