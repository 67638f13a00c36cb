/*
 * Runs the login screen. It builds the labels and buttons, restores the saved account and up to
 * three recent channels from PlayerPrefs into the LoginModel, then downloads the channel list with
 * a timeout and retry. The order in Start matters: InitView finds the labels that SetDefault
 * writes, and InitEvent registers the model observers before LoadChannel can make the model raise
 * SetChannel. The enter button leads through OnEnterGame to the model's login calls. The model's
 * EnterSucceed notification makes this class save the channel history and switch to the Load
 * module.
 */
using UnityEngine;

public class LoginController : Controller
{
	private UILabel mAccountLabel;
	private UILabel mChannelLabel;
	private UISprite mChannelFlag;
	private UISprite mLogo;

	/// <summary>
	/// Counts channel-list load attempts; LoadChannel turns this count into the timeout length.
	/// </summary>
	private int mRecount = 0;
	/// <summary>
	/// The request LoadChannel is waiting on. LoadTimeout disposes and clears it, which tells the
	/// waiting coroutine that its result is stale.
	/// </summary>
	private WWW mLoader;

	private LoginModel mModel;

	protected override void Start()
	{
		mModel = ModelManager.GetModel<LoginModel>();
		AudioManager.GetInstance().PlayMusic("city", true, true);

		InitView();
		InitEvent();
		SetDefault();

		StartCoroutine(LoadChannel());

		base.Start();
	}

	protected override void OnDestroy()
	{
		if (mModel != null)
		{
			// Removes the six observers added in InitEvent, so later model notifications no longer
			// reach this controller's handlers.
			mModel.RemoveObserver("LoginSucceed", OnLoginSucceed);
			mModel.RemoveObserver("LoginFailed", OnLoginFailed);
			mModel.RemoveObserver("EnterSucceed", OnEnterSucceed);
			mModel.RemoveObserver("EnterFailed", OnEnterFailed);
			mModel.RemoveObserver("CreateCharacter", OnCreateCharacter);
			mModel.RemoveObserver("SetChannel", OnSetChannel);
		}

		base.OnDestroy();
	}

	private void InitView()
	{
		mAccountLabel = UnityHelper.GetLabel(transform, "Bottom/AccountButton/Label");
		mAccountLabel.text = XmlModel.GetLanguage("login_logintips");

		UnityHelper.GetLabel(transform, "Bottom/AccountButton/Tips").text = XmlModel.GetLanguage("login_change");

		mChannelLabel = UnityHelper.GetLabel(transform, "Bottom/ChannelButton/Label");
		UnityHelper.GetLabel(transform, "Bottom/ChannelButton/Tips").text = XmlModel.GetLanguage("login_select");

		mChannelFlag = UnityHelper.GetSprite(transform, "Bottom/ChannelButton/Sprite");

		UnityHelper.GetLabel(transform, "lbVersion").text = Config.Version + "(" + Config.hotVersion + ")";

		mLogo = UnityHelper.GetSprite(transform, "Logo");
		mLogo.spriteName = "logo";
		mLogo.MakePixelPerfect();

		UILabel lan = UnityHelper.GetLabel(transform, "TopRightAnchor/btnLanguage/Label");
		// The language name is shown only when the current language has an entry; otherwise the
		// label keeps its prefab text.
		XmlLangue xml = XmlModel.Get<XmlLangue>(Config.Language);
		if (xml != null)
		{
			lan.text = xml.name;
		}
		// Debug builds get a button that flips Config.IsLog and switches its caption between two
		// texts.
		if (Config.IsDebug)
		{
			UIButton btnLog = UnityHelper.GetButton(transform, "TopRightAnchor/btnLog");
			btnLog.gameObject.SetActive(true);
			UILabel lbLog = UnityHelper.GetLabel(transform, "TopRightAnchor/btnLog/Label");
			lbLog.text = Config.IsLog ? "隐藏日志" : "显示日志";
			EventDelegate.Add(btnLog.onClick, delegate
			{
				if (Config.IsLog)
				{
					// Just before logging is turned off, writes 22 newline entries to the log.
					for (int i = 0; i < 22; ++i)
					{
						Logger.Log("\n");
					}
				}
				Config.IsLog = !Config.IsLog;
				lbLog.text = Config.IsLog ? "隐藏日志" : "显示日志";
			});
		}
	}

	private void InitEvent()
	{
		mModel.AddObserver("LoginSucceed", OnLoginSucceed);
		mModel.AddObserver("LoginFailed", OnLoginFailed);
		mModel.AddObserver("EnterSucceed", OnEnterSucceed);
		mModel.AddObserver("EnterFailed", OnEnterFailed);
		mModel.AddObserver("CreateCharacter", OnCreateCharacter);
		mModel.AddObserver("SetChannel", OnSetChannel);

		UIButton accountBtn = UnityHelper.GetButton(transform, "Bottom/AccountButton");
		UIButton channelBtn = UnityHelper.GetButton(transform, "Bottom/ChannelButton");
		UIButton enterBtn = UnityHelper.GetButton(transform, "Bottom/EnterButton");
		UIButton deleteAllBtn = UnityHelper.GetButton(transform, "TopRightAnchor/btnDeleteAll");
		UIButton noticeBtn = UnityHelper.GetButton(transform, "TopRightAnchor/btnNotice");
		UIButton lanBtn = UnityHelper.GetButton(transform, "TopRightAnchor/btnLanguage");
		UIButton btnBack = UnityHelper.GetButton(transform, "btnBack");

		EventDelegate.Add(accountBtn.onClick, OnShowAccount);
		EventDelegate.Add(channelBtn.onClick, OnShowChannel);
		EventDelegate.Add(enterBtn.onClick, OnEnterGame);
		EventDelegate.Add(deleteAllBtn.onClick, OnDeleteAll);
		EventDelegate.Add(noticeBtn.onClick, OnNotice);
		EventDelegate.Add(lanBtn.onClick, OnLanguage);
		EventDelegate.Add(btnBack.onClick, OnShowFastLogin);

		// The account button appears only on the two targets that also need a chosen account in
		// OnEnterGame. Every target but one shows the enter button, and the delete-all button
		// appears only in debug builds.
		bool accountButtonVisible = Config.Target == PlatformTarget.AppStore || Config.Target == PlatformTarget.Web;
		accountBtn.gameObject.SetActive(accountButtonVisible);

		bool enterButtonVisible = Config.Target != PlatformTarget.Tencent;
		enterBtn.gameObject.SetActive(enterButtonVisible);

		deleteAllBtn.gameObject.SetActive(Config.IsDebug);
	}

	private void SetDefault()
	{
		// Missing PlayerPrefs keys read as empty strings and zeros, so on a first run every
		// account and channel field here is empty or 0.
		AccountValue account = new AccountValue();
		account.username = PlayerPrefs.GetString("username");
		account.password = PlayerPrefs.GetString("password");

		ChannelValue channel = new ChannelValue();
		// OnEnterSucceed stores names URL-escaped, so they are unescaped here.
		channel.name = WWW.UnEscapeURL(PlayerPrefs.GetString("channelName"));
		channel.host = PlayerPrefs.GetString("channelHost");
		channel.port = PlayerPrefs.GetInt("channelPort");
		channel.flag = PlayerPrefs.GetInt("channelFlag");
		channel.state = PlayerPrefs.GetInt("channelState");
		// channel is the last entered channel; slots 2 and 3 hold the ones entered before it.
		channel.isSelected = true;

		ChannelValue lastChannel2 = new ChannelValue();
		lastChannel2.name = WWW.UnEscapeURL(PlayerPrefs.GetString("channelName2"));
		lastChannel2.host = PlayerPrefs.GetString("channelHost2");
		lastChannel2.port = PlayerPrefs.GetInt("channelPort2");
		lastChannel2.flag = PlayerPrefs.GetInt("channelFlag2");
		lastChannel2.state = PlayerPrefs.GetInt("channelState2");

		ChannelValue lastChannel3 = new ChannelValue();
		lastChannel3.name = WWW.UnEscapeURL(PlayerPrefs.GetString("channelName3"));
		lastChannel3.host = PlayerPrefs.GetString("channelHost3");
		lastChannel3.port = PlayerPrefs.GetInt("channelPort3");
		lastChannel3.flag = PlayerPrefs.GetInt("channelFlag3");
		lastChannel3.state = PlayerPrefs.GetInt("channelState3");

		mModel.LastChannel1 = channel;
		mModel.LastChannel2 = lastChannel2;
		mModel.LastChannel3 = lastChannel3;
		mModel.SetAccount(account);
		// notify is false, so the labels stay empty for now; they fill in when LoadChannel's parse
		// or error path calls SetChannel with notify true.
		mModel.SetChannel(channel, false);


		// With no saved username the label shows the login tip text, which OnEnterGame compares
		// against to detect that no account is chosen.
		mAccountLabel.text = PlayerPrefs.GetString("username", XmlModel.GetLanguage("login_logintips"));

		// A device with no saved username gets the fast login window, except on the one target
		// where OnShowFastLogin calls a platform function instead.
		if (!PlayerPrefs.HasKey("username") && Config.Target != PlatformTarget.LordenixGoogle)
		{
			OnShowFastLogin();
		}
	}

	/**载入配置表
	 * */
	private System.Collections.IEnumerator LoadAppConfig()
	{
		// Shows the connecting indicator, reads the config XML and passes its text to the model,
		// then chains into LoadChannel, which hides the indicator when it finishes.
		ConnectAlert.Show(false, 1.0f);

		string path = AssetURI.GetConfigXmlPath();

		WWW www = new WWW(path);
		yield return www;

		mModel.ParseConfigXml(www.text);

		www.Dispose();

		StartCoroutine(LoadChannel());
	}

	/** 载入所有区
	 * */
	private System.Collections.IEnumerator LoadChannel()
	{
		mRecount++;
		string path = AssetURI.GetChannelXmlPath();
		Logger.Log("Load Channel XML:" + path);
		// The timeout grows with attempts but is capped: the first load waits 5 seconds, and the
		// second and every later one wait 10 (Mathf.Min(3, 2) * 5 = 10).
		float delayTime = Mathf.Min(mRecount, 2) * 5.0f;
		UIDelayCall delayCall = UIDelayCall.Begin(gameObject, delayTime, LoadTimeout);

		WWW loader = new WWW(path);
		mLoader = loader;
		yield return loader;

		// If LoadTimeout cleared mLoader or a reload started a newer request, this run is stale
		// and exits without touching the model or the indicator.
		if (mLoader != loader)
		{
			yield break;
		}

		if (mLoader.error == null)
		{
			mModel.ParseChannelXml(mLoader.text);
		}
		else
		{
			Logger.Log("Error:" + mLoader.error);
			// A failed download with no saved channel only shows a reconnect alert. With a saved
			// channel, that channel is applied with notify true so the labels still fill in.
			if (mModel.ChannelValue.host == string.Empty)
			{
				Alert.Show(XmlModel.GetLanguage("login_chonglian"));
			}
			else
			{
				mModel.SetChannel(mModel.ChannelValue, true);
			}
		}
		// Destroying the delay call keeps LoadTimeout from firing after a load that has finished.
		Destroy(delayCall);
		mLoader.Dispose();
		
		ConnectAlert.Hide();
	}

	private void LoadTimeout()
	{
		// A null mLoader means a timeout already handled this request, so nothing is done.
		if (mLoader != null)
		{
			ConnectAlert.Hide();
			mLoader.Dispose();
			mLoader = null;
			Alert alert = null;
			// The alert's single yes button calls ReloadChannel, which starts a fresh LoadChannel
			// with the longer timeout.
			alert = Alert.Show(XmlModel.GetLanguage("login_chaoshi"), string.Empty, Alert.YES, null, ReloadChannel);
			alert.LabelYes = XmlModel.GetLanguage("login_jiazai");
		}
	}

	private void ReloadChannel(uint detail)
	{
		ConnectAlert.Show(false, 1.0f);
		StartCoroutine(LoadChannel());
	}

	private void QuitApplication(uint detail)
	{
		Application.Quit();
	}

	/** 协议窗口
	 * */
	private void ShowProtocol()
	{
		ProtocolController.Show(transform);
		// ProtocolController raises ContinueGame when its button is pressed, and that notification
		// leads to OnContinueGame.
		mModel.AddOnceObserver("ContinueGame", OnContinueGame);
	}

	/** 快捷登录窗口
	 * */
	private void OnShowFastLogin()
	{
		if (Config.Target == PlatformTarget.LordenixGoogle)
		{
			PlatformManager.GetInstance().ExtraFunction("center");
		}
		else
		{
			FastLoginController.Show(transform);
		}
	}

	/** 帐户窗口
	 * */
	private void OnShowAccount()
	{
		// Opens the account window only in debug builds; in other builds the click has no effect.
		if (Config.IsDebug)
		{
			AccountController.Show(transform);
		}
	}

	/** 分区窗口
	 * */
	private void OnShowChannel()
	{
		ChannelController.Show(transform);
	}

	/** 进入游戏
	 * */
	private void OnEnterGame()
	{
		// isEnter stays true while the model's login or enter chain is pending, so repeated clicks
		// send nothing.
		if (mModel.isEnter) return;

		if (Config.Target == PlatformTarget.AppStore || Config.Target == PlatformTarget.Web)
		{
			// If the label still shows the login tip, no account was chosen or restored.
			if (mAccountLabel.text == XmlModel.GetLanguage("login_logintips"))
			{
				OnShowAccount();
				return;
			}
		}

		if (Config.Target == PlatformTarget.Web)
		{
			mModel.DoEnter();
		}
		else
		{
			if (Config.Target == PlatformTarget.AppStore)
			{
				// The agreement flag is stored with the account name as its key. A missing key
				// reads 0, so the protocol window appears for each account until OnContinueGame
				// stores 1.
				int isAgree = PlayerPrefs.GetInt(mAccountLabel.text);
				if (isAgree == 0)
				{
					ShowProtocol();
				}
				else
				{
					mModel.DoPlatformLogin();
				}
			}
			else
			{
				mModel.DoPlatformLogin();
			}
		}
	}

	private void OnContinueGame(object data)
	{
		string username = mAccountLabel.text;
		PlayerPrefs.SetInt(username, 1);
		mModel.DoPlatformLogin();
	}

	private void OnQQEnter()
	{
		mModel.DoPlatformLogin("android_qq");
	}

	private void OnWXEnter()
	{
		mModel.DoPlatformLogin("android_weixin");
	}

	/** 登陆成功
	 * */
	private void OnLoginSucceed(object data)
	{
		AccountValue val = data as AccountValue;
		mAccountLabel.text = val.username;
	}

	private void OnLoginFailed(object data)
	{
		Alert.Show(data.ToString());
	}

	/** 因CallMethod代码禁用问题,须添加此函数
	 * */
	private void OnCreateCharacter(object data)
	{ }

	private void OnEnterSucceed(object data)
	{
		ChannelValue val = mModel.ChannelValue;
		ChannelValue val2 = mModel.LastChannel1;
		ChannelValue val3 = mModel.LastChannel2;

		// Shifts the recent-channel history. The previous slot 1 moves to slot 2 and the previous
		// slot 2 to slot 3, each only if it is non-empty and differs from the channel just
		// entered. With A, B, C saved, entering D stores D, A, B; entering B stores B, A, C;
		// entering A leaves A, B, C.
		if (val2.name != string.Empty && val2.name != val.name)
		{
			if (val3.name != string.Empty && val3.name != val.name)
			{
				PlayerPrefs.SetString("channelName3", WWW.EscapeURL(val3.name));
				PlayerPrefs.SetString("channelHost3", val3.host);
				PlayerPrefs.SetInt("channelPort3", val3.port);
				PlayerPrefs.SetInt("channelFlag3", val3.flag);
				PlayerPrefs.SetInt("channelState3", val3.state);
			}

			PlayerPrefs.SetString("channelName2", WWW.EscapeURL(val2.name));
			PlayerPrefs.SetString("channelHost2", val2.host);
			PlayerPrefs.SetInt("channelPort2", val2.port);
			PlayerPrefs.SetInt("channelFlag2", val2.flag);
			PlayerPrefs.SetInt("channelState2", val2.state);
		}

		PlayerPrefs.SetString("channelName", WWW.EscapeURL(val.name));
		PlayerPrefs.SetString("channelHost", val.host);
		PlayerPrefs.SetInt("channelPort", val.port);
		PlayerPrefs.SetInt("channelFlag", val.flag);
		PlayerPrefs.SetInt("channelState", val.state);
		// Saves the current language with the channel. Save writes all these keys to disk before
		// the Load module is shown.
		PlayerPrefs.SetString("Language", Config.Language);
		PlayerPrefs.Save();

		ModuleManager.Show("Load", false);
	}

	private void OnEnterFailed(object data)
	{
		Alert.Show(data.ToString());
	}

	private void OnSetChannel(object data)
	{
		ChannelValue val = data as ChannelValue;
		mChannelLabel.text = val.name;
		// The flag sprite is chosen by state, e.g. state 1 gives "c_1"; the channel list items use
		// the same naming.
		mChannelFlag.spriteName = "c_" + val.state;
		mChannelFlag.MakePixelPerfect();
		mChannelFlag.enabled = true;

		ModuleManager.Show("PreNotice", null, false, true);
	}

	private void OnDeleteAll()
	{
		// Debug-only reset: wipes every saved preference, unloads assets and clears
		// Config.IsCheck, then restarts from the Load module.
		PlayerPrefs.DeleteAll();
		AssetManager.UnloadAll(false);
		Config.IsCheck = false;
		ModuleManager.Show("Load", false);
	}

	private void OnNotice()
	{
		ModuleManager.Show("PreNotice", null, false, true);
	}

	private void OnLanguage()
	{
		LanguagePopup.Show();
	}
}
