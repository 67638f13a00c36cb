/*
 * Shows one buff icon with a countdown. SetData picks the config table by BuffType, sets the icon
 * and builds a tooltip string that a click shows. A timer ticks every second, writing data.ctime
 * to the label and decrementing it. When ctime falls below 1, the owner is told through
 * eventHandler with "DeleteBuff".
 */
using UnityEngine;

public class UIBuffItemRenderer : MonoBehaviour 
{
	public TypeEventHandler eventHandler;
	
	private UILabel mLbTime;
	private UISprite mIcon;
	
	private BuffType mType;
	private EquipBuffValue mData;
	
	/// <summary>
	/// Makes Initialize run once, whether SetData is called before or after Start.
	/// </summary>
	private bool mIsInitialize = false;
	
	public BuffType type
	{
		get
		{ 
			return mType;
		}
	}
	
	protected virtual void Start()
	{
		if (!mIsInitialize)
		{
			Initialize();
		}
	}
	
	protected virtual void Initialize()
	{
		mLbTime = UnityHelper.GetLabel(transform, "lbTime");
		mIcon = UnityHelper.GetSprite(transform, "Icon");	
		UIEventListener.Get(gameObject).onClick = OnClickIcon;
		
		mIsInitialize = true;
	}
	
	string mDesc;
	void OnClickIcon( GameObject go )
	{
		BuffTipsPopup.Show( mDesc , transform, 25, -25);
	}
	
	public void SetData(EquipBuffValue data, BuffType type)
	{
		if (!mIsInitialize)
		{
			Initialize();
		}
		
		mData = data;
		mType = type;
		switch( mType )
		{
		case BuffType.WAR:
			XmlWarBuff xmlWar = XmlModel.Get<XmlWarBuff>( data.buff_id );

			if( xmlWar != null )
			{
				mIcon.spriteName = xmlWar.icon;
				// The name is passed through ColorConfig.FormatText with red, and the explanation
				// follows on a new line in black.
				mDesc = ColorConfig.FormatText( xmlWar.buff_name , "[ff0000]" ) + "\n" + "[000000]" + xmlWar.explain + "[-]";
			}

			break;	
		case BuffType.CITY:
			XmlCityBuff xmlCity = XmlModel.Get<XmlCityBuff>( data.buff_id );
			if( xmlCity != null )
			{
				mIcon.spriteName = xmlCity .icon;
				mDesc = ColorConfig.FormatText( xmlCity.effect_name , "[ff0000]" ) + "\n" + "[000000]" + xmlCity.effect_explain + "[-]";
			}
			break;
		case BuffType.EQUIP:
			XmlEquipBuff xmlEquipBuff = XmlModel.Get<XmlEquipBuff>( data.buff_id );

			if( xmlEquipBuff != null )
			{
				mIcon.spriteName = xmlEquipBuff.icon;
				mDesc = ColorConfig.FormatText(  xmlEquipBuff.buff_name , "[ff0000]" ) + "\n" + "[000000]" + xmlEquipBuff.explain + "[-]";
			}
			break;
		default:break;
		}
		
		// A null data object starts no countdown.
		if( mData != null )
		{
			StartColdTime();
		}
	}
	
	private void StartColdTime()
	{
		UpdateColdTimer();
		// Removing the handler before adding it keeps repeated SetData calls from registering the
		// timer twice.
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateColdTimer);
		UpdateManager.GetInstance().AddTimerHandler(UpdateColdTimer, 1, -1);
	}
	
	private void UpdateColdTimer()
	{
		// This changes ctime on the shared data object. A ctime of 2 shows 2 immediately and 1 on
		// the next tick, and the tick after that raises an event such as "WAR-12". The event
		// repeats every tick until the handler is removed.
		if ( mData.ctime < 1 )
		{
			if (eventHandler != null)
			{
				eventHandler("DeleteBuff", mType + "-" + mData.buff_id);
			}
		}
		else 
		{
			mLbTime.text = TimeHelper.GetString( mData.ctime ) ;

			mData.ctime--;
		}
	}

	protected void OnDestroy()
	{
		// Unregisters the timer so it stops calling into this object after it is destroyed.
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateColdTimer);
	}

}
