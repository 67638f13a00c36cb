/*
 * Runs the chat window: it builds the tab, input and emoji controls, shows the selected channel's
 * messages as a list of renderer objects, and sends typed text through ChatModel. Switching tabs
 * calls ChatModel.GetMessages, which also sets the model's selected channel used for sending and
 * for filtering incoming messages. New messages arrive through the model's "RecvSucceed" notice
 * and are appended, reusing the oldest renderer once the history limit is reached. Every message
 * renderer reads the static FM label table, which is filled in Start, so Start must run before any
 * message is shown.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ChatController : Controller
{
	/// <summary>
	/// Channel labels indexed by channel id, so entry n names channel n; filled in Start.
	/// </summary>
	public static string[] FM;

	private UIToggle mTabAll;
	private UIToggle mTabWorld;
	private UIToggle mTabSystem;
	private UIToggle mTabFamily;
	private UIToggle mTabPrivate;

	private GameObject mFacePanel;
	private UIButton mBtnFace;

	private UIGrid mFaces;
	private UIScrollView mScrollView; // 滚动视图
	private UILayoutBox mLayout; // 布局视图

	private UIInput mInput; // 输入框
	private UIButton mBtSend; // 发送按钮
	private UIButton mBtClose; // 关闭界面

	private List<UIChatMessageRender> mRenders; // 已经出现的组件

	private ChatModel mModel;
	private GameObject mRenderPrefab;

    /// <summary>
    /// 初始化系统对象
    /// </summary>
    protected override void Start()
    {
		// The order must match the channel ids: the tabs below pick entries 0, 1, 2, 5 and 3, and
		// renderers index this array by a message's channel.
		FM = new string[] {
			XmlModel.GetLanguage("city_all"),
			XmlModel.GetLanguage("city_world"),
			XmlModel.GetLanguage("city_lianmeng"),
			XmlModel.GetLanguage("city_private"),
			XmlModel.GetLanguage("city_notice"),
			XmlModel.GetLanguage("city_system"),
			XmlModel.GetLanguage("city_self")
		};

		mModel = ModelManager.GetModel<ChatModel>();

		// 界面元素
		mModel.AddObserver("RecvSucceed", OnRecvSucceed);
		mModel.AddObserver("ShowPrivate", OnShowPrivate);

		mRenders = new List<UIChatMessageRender>();
		mRenderPrefab = AssetManager.LoadAtModule("ChatMessageRenderer", "Chat");

		mScrollView = UnityHelper.Get<UIScrollView>(transform, "ChatArea/ScrollView");
		mLayout = UnityHelper.Get<UILayoutBox>(mScrollView, "Layout");

		// 聊天输入框
		mInput = UnityHelper.Get<UIInput>(transform, "ChatInput");
		mInput.defaultText = XmlModel.GetLanguage("city_input");

		// 发送按钮
		mBtSend = UnityHelper.Get<UIButton>(transform, "ButtonSend");
		EventDelegate.Add(mBtSend.onClick, OnSend);
		UnityHelper.GetLabel(mBtSend.transform, "Label").text = XmlModel.GetLanguage("city_send");

		// 关闭按钮
		mBtClose = UnityHelper.Get<UIButton>(transform, "background/btnClose");
		EventDelegate.Add(mBtClose.onClick, OnClose);

		// 页签
		mTabAll = UnityHelper.Get<UIToggle>(transform, "TabMenu/TabAll");
		EventDelegate.Add(mTabAll.onChange, OnChangeAll);
		UnityHelper.GetLabel(mTabAll.transform, "SpriteNormal/Label").text = FM[0];
		UnityHelper.GetLabel(mTabAll.transform, "SpriteSelect/Label").text = FM[0];
		mTabWorld = UnityHelper.Get<UIToggle>(transform, "TabMenu/TabWorld");
		EventDelegate.Add(mTabWorld.onChange, OnChangeWorld);
		UnityHelper.GetLabel(mTabWorld.transform, "SpriteNormal/Label").text = FM[1];
		UnityHelper.GetLabel(mTabWorld.transform, "SpriteSelect/Label").text = FM[1];
		mTabFamily = UnityHelper.Get<UIToggle>(transform, "TabMenu/TabFamily");
		EventDelegate.Add(mTabFamily.onChange, OnChangeFamily);
		UnityHelper.GetLabel(mTabFamily.transform, "SpriteNormal/Label").text = FM[2];
		UnityHelper.GetLabel(mTabFamily.transform, "SpriteSelect/Label").text = FM[2];
		mTabSystem = UnityHelper.Get<UIToggle>(transform, "TabMenu/TabSystem");
		EventDelegate.Add(mTabSystem.onChange, OnChangeSystem);
		UnityHelper.GetLabel(mTabSystem.transform, "SpriteNormal/Label").text = FM[5];
		UnityHelper.GetLabel(mTabSystem.transform, "SpriteSelect/Label").text = FM[5];
		mTabPrivate = UnityHelper.Get<UIToggle>(transform, "TabMenu/TabPrivate");
		EventDelegate.Add(mTabPrivate.onChange, OnChangePrivate);
		UnityHelper.GetLabel(mTabPrivate.transform, "SpriteNormal/Label").text = FM[3];
		UnityHelper.GetLabel(mTabPrivate.transform, "SpriteSelect/Label").text = FM[3];

		mFacePanel = UnityHelper.GetObject(transform, "FacePanel");
		mBtnFace = UnityHelper.GetButton(transform, "btnFace");
		mFaces = UnityHelper.Get<UIGrid>(mFacePanel.transform, "Grid");
		// Passing true includes inactive children, so every emoji button gets a handler while the
		// panel is hidden.
		UIButton[] bts = mFaces.GetComponentsInChildren<UIButton>(true);
		for (int i = 0; i<bts.Length; i++)
		{
			UIEventListener.Get(bts[i].gameObject).onClick = OnFace;
		}
		mFacePanel.SetActive(false);
		EventDelegate.Add(mBtnFace.onClick, delegate {
			mFacePanel.SetActive(!mFacePanel.activeSelf);
		});

		base.Start();
    }

    protected override void OnDestroy()
    {
        if (mModel != null)
        {
            mModel.RemoveObserver("RecvSucceed", OnRecvSucceed);
            mModel.RemoveObserver("ShowPrivate", OnShowPrivate);
        }
        base.OnDestroy();
    }

	/// <summary>
	/// Each tab handler runs both when its toggle is checked and when it is unchecked, so it acts
	/// only when its own toggle turns on. The argument to GetMessages is the channel id; for
	/// example, All is 0.
	/// </summary>
	private void OnChangeAll()
	{
		if (mTabAll.value)
		{
			mBtSend.isEnabled = true;
			mBtnFace.isEnabled = true;
			RebuildMessage(mModel.GetMessages(0));
		}
	}

	private void OnChangeWorld()
	{
		if (mTabWorld.value)
		{
			mBtSend.isEnabled = true;
			mBtnFace.isEnabled = true;
			RebuildMessage(mModel.GetMessages(1));
		}
	}

	private void OnChangeFamily()
	{
		if (mTabFamily.value)
		{
			mBtSend.isEnabled = true;
			mBtnFace.isEnabled = true;
			RebuildMessage(mModel.GetMessages(2));
		}
	}

	/// <summary>
	/// The system tab is read-only: sending and emoji are disabled, and channel 5 is listed.
	/// </summary>
	private void OnChangeSystem()
	{
		if (mTabSystem.value)
		{
			mBtSend.isEnabled = false; ;
			mBtnFace.isEnabled = false;
			RebuildMessage(mModel.GetMessages(5));
		}
	}

	private void OnChangePrivate()
	{
		if (mTabPrivate.value)
		{
			mBtSend.isEnabled = true;
			mBtnFace.isEnabled = true;
			RebuildMessage(mModel.GetMessages(3));
		}
	}

	private void OnSend()
	{
		AudioManager.PlayButtonSound();
		if (mInput.value == string.Empty)
		{
			LabelAlert.Show(XmlModel.GetLanguage("com_pleasesay"));
			return;
		}
		// Sending on channel 2 requires the user to belong to a family, meaning family_id above
		// zero.
		if (mModel.SelectChannel == 2 && GlobalModel.GetUser().family_id <= 0)
		{
			LabelAlert.Show(XmlModel.GetLanguage("com_jiarulianmeng"));
			return;
		}
		mModel.RequestSend(mInput.value);
		// The input is cleared and deselected only after a request is sent; rejected input stays
		// in the box.
		mInput.value = string.Empty;
		mInput.isSelected = false;
	}

	private void OnClose()
	{
		// Slides the window to x -473 over 0.4 seconds, then hides the module.
		TweenPosition tp = TweenPosition.Begin(gameObject, 0.4f, new Vector3(-473, 0));
		tp.method = UITweener.Method.EaseOut;
		EventDelegate.Add(tp.onFinished, delegate {
			ModuleManager.Hide(gameObject); 
		}, true);
	}

	private void OnFace(GameObject go)
	{
		UISprite sp = go.GetComponent<UISprite>();
		if (sp != null)
		{
			// An emoji is appended to any text already typed as its sprite name wrapped in '#',
			// and sent at once.
			mInput.value += "#" + sp.spriteName + "#";
			OnSend();
			mFacePanel.SetActive(false);
		}
	}

	#region 相应函数

	// 渲染器回调
	private void RenderHandler( string type, object data )
	{
		// 点击名称
		if( type == "ClickName" )
		{
			// Only name clicks are handled; the renderer passes the sender's ChatDataValue.
			ChatUserPopup.Show( data as ChatDataValue );
		}
	}

	// 收到消息
	private void OnRecvSucceed( object data )
	{
		// A message is shown when the All tab (channel 0) is selected or its channel matches the
		// current tab; other messages are only stored by the model.
		ChatValue value = data as ChatValue;
		// 显示位置联系
		if (mModel.SelectChannel == 0 || value.channelId == mModel.SelectChannel)
		{
			UIChatMessageRender render;
			// Once 30 renderers (MessageHistory) exist, the oldest is moved to the end and
			// refilled, keeping the list at 30. Below that count, a new renderer is created.
			if (mRenders.Count >= ChatModel.MessageHistory)
			{
				render = mRenders[0];
				render.transform.parent = mLayout.transform;
				mRenders.RemoveAt(0);
			}
			else
			{
				render = CreateRender();
			}
			mRenders.Add( render ); 
			
			// index is the message's row in the list and drives the renderer's alternating
			// background.
			value.index = mRenders.Count - 1;
			render.Data = value;
			render.Validate();
			mLayout.Layout();
			UpdateScroll(false);
		}
	}
	
	// 刷新布局大小
	private void UpdateScroll(bool rebuild)
	{
		// Scrolls only when the content is taller than 560 units. The bottom-left pivot gives a
		// drag amount of (0, 1), the bottom of the view, so the newest line is visible.
		if( mLayout.bounds.size.y > 560 )
		{
			Vector2 dragPivot = NGUIMath.GetPivotOffset(UIWidget.Pivot.BottomLeft);
			mScrollView.InvalidateBounds();
			mScrollView.SetDragAmount(dragPivot.x, 1f - dragPivot.y, false);
		}
	}

	#endregion

	#region 辅助方法

	private void OnShowPrivate(object data)
	{
		// Turning the toggle on fires OnChangePrivate, which loads the private list.
		if (!mTabPrivate.value)
		{
			mTabPrivate.value = true;
		}
	}

	private UIChatMessageRender CreateRender()
	{
		GameObject go = UnityEngine.Object.Instantiate(mRenderPrefab) as GameObject;
		go.transform.parent = mLayout.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		UIChatMessageRender renderer = go.GetComponent<UIChatMessageRender>();
		renderer.eventHandler = RenderHandler;
		return renderer;
	}

	private void RebuildMessage(List<ChatValue> messages)
	{
		// 有些Tab是没有
		if (messages == null)
			return;

		// Renderers are reused by position, and new ones are created only when the list is longer.
		// For example, 5 renderers and 3 messages refill the first three and destroy the last two.
		for (int i = 0; i < messages.Count; i++)
		{
			if( i >= mRenders.Count )
				mRenders.Add(CreateRender());

			messages[i].index = i;
			mRenders[i].Data = messages[i];
			mRenders[i].Validate();
		}

		// Removes from the end backwards, so RemoveAt does not shift indexes still to be visited.
		for (int i = mRenders.Count - 1; i >= messages.Count; i--)
		{
			Destroy(mRenders[i].gameObject);
			mRenders.RemoveAt(i);
		}

		mLayout.Layout();
		UpdateScroll(true);
	}

	#endregion
}
