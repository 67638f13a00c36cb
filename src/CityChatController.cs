/*
 * Shows the newest chat message in a city panel and keeps an unread counter badge. Start finds the
 * UI parts and subscribes to the chat model's "RecvSucceed" notification. Each received message
 * outside channel 4 is rendered, and the counter goes up and the badge appears unless the current
 * module is "Chat". Clicking resets the counter and hides the badge, and OnDestroy unsubscribes.
 */
using UnityEngine;

public class CityChatController : MonoBehaviour 
{
	UICityMessageRender mMessageRender;
	GameObject mNumberObject;
	UILabel mMessageNumber;
	int mNumber;
	ChatModel mChatModel;
	void Start()
	{
		mMessageRender = UnityHelper.Get<UICityMessageRender>( transform, "MessagePanel/MessageRender" );

		mNumberObject = UnityHelper.GetObject( transform , "MessageNumber" );

		mMessageNumber = UnityHelper.GetLabel( mNumberObject  , "Label" );

		mChatModel = ModelManager.GetModel<ChatModel>();

		mChatModel.AddObserver( "RecvSucceed", new NotificationObserver( OnRecvMessage ) );
	}

	void OnClick()
	{
		mNumber = 0;

		mNumberObject.SetActive( false );
	}

	void OnDestroy()
	{
		if( mChatModel != null )
		{
			mChatModel.RemoveObserver( "RecvSucceed", new NotificationObserver( OnRecvMessage ) );

			mChatModel = null;
		}
	}

	void OnRecvMessage( object message )
	{
		ChatValue chat = message as ChatValue;

		// Messages on channel 4 are dropped entirely: they are neither rendered nor counted.
		if( chat.channelId == 4 )
			return;

		mMessageRender.Data = chat;

		mMessageRender.InvalidNow();

		if( ModuleManager.Current  == null || ModuleManager.Current.name != "Chat" )
		{
			// The count keeps growing until OnClick resets it, so after three messages outside the
			// Chat module the badge reads "3".
			mNumber  ++;

			mMessageNumber.text = mNumber.ToString();

			if( !mNumberObject.activeSelf )
			{
				mNumberObject.SetActive( true );
			}
		}

	}
}
