/*
 * Renders one alchemy slot tile with three modes chosen by the data's Id: positive is a brewing
 * slot, 0 is empty, and negative is the add-slot tile. For a brewing slot, CommitData registers
 * UpdateGetTimer, which switches between the fast button and the collect button based on the
 * slot's Time. Buttons and clicks report "fast", "get" and "add" to eventHandler, while an empty
 * slot opens AlchemyViewPopup instead. The timer handler is removed on every CommitData and on
 * destroy, so a reused tile never keeps ticking for old data.
 */
using UnityEngine;
using System;
public class UIAlchemyItemRenderer : UIItemRenderer
{
	private GameObject goNormal;
	private GameObject goEmpty;
	private GameObject goAdd;
	private UISprite mSprBack;
	private UISprite mSprIcon;
	private UILabel mLblName;
	private UILabel mLblNum;
	private UILabel mLblStatus;
	private UILabel mLblTime;
	private UILabel mLblFast;
	private UILabel mLblGet;
	private UIButton mBtnFast;
	private UIButton mBtnGet;
	private UILabel mLblDesc;
	private UILabel mLblAdd;

	protected override void Start ()
	{
		goNormal=UnityHelper.GetObject(transform,"Normal");
		goEmpty=UnityHelper.GetObject(transform,"Empty");
		goAdd=UnityHelper.GetObject(transform,"Add");
        mSprBack =  UnityHelper.GetSprite( transform, "BackGround" );
        mSprIcon=  UnityHelper.GetSprite( transform, "Normal/icon" );
        mLblName =  UnityHelper.GetLabel( transform, "Normal/Name" );
		mLblNum =  UnityHelper.GetLabel( transform, "Normal/Num" );
        mLblStatus =  UnityHelper.GetLabel( transform, "Normal/Status" );
        mLblTime =  UnityHelper.GetLabel( transform, "Normal/Time" );
        mLblFast =  UnityHelper.GetLabel( transform, "Normal/Btn_fast/Label" );
        mLblGet =  UnityHelper.GetLabel( transform, "Normal/Btn_get/Label" );
        mBtnFast =  UnityHelper.GetButton( transform, "Normal/Btn_fast" );
        mBtnGet =  UnityHelper.GetButton( transform, "Normal/Btn_get" );
        mLblDesc =  UnityHelper.GetLabel( transform, "Empty/Desc" );
        mLblAdd =  UnityHelper.GetLabel( transform, "Add/Label" );

		mLblFast.text = XmlModel.GetLanguage ("alchemy_alchemyFast");
		mLblGet.text = XmlModel.GetLanguage ("alchemy_alchemyGet");
		mLblDesc.text = XmlModel.GetLanguage ("alchemy_alchemySelected");
		mLblAdd.text = XmlModel.GetLanguage ("alchemy_alchemyAdd");
		
		EventDelegate.Add(mBtnFast.onClick, OnClickFast);
		EventDelegate.Add(mBtnGet.onClick, OnClickGet);
		UIEventListener.Get(gameObject).onClick = OnClickItem;
        base.Start();
	}

	void OnClickFast()
	{
        AudioManager.PlayButtonSound();
	        int tempStrTime = 0;
			// Cost is 10 per started block of 600 Time units: 600 gives 10, 601 gives 20, 1 gives
			// 10 and 0 gives 0.
			if((mData as TalchemyInfoListValue).Time%600==0){
				tempStrTime = (mData as TalchemyInfoListValue).Time / 600 * 10;
			}else{
				tempStrTime = (mData as TalchemyInfoListValue).Time / 600 * 10 + 10;
			}
	        Alert.Show(string.Format(XmlModel.GetLanguage("alchemy_alchemyFastCost"), tempStrTime),
	            XmlModel.GetLanguage("family_hint"),
	            Alert.YES | Alert.NO, null, FastMake);
	}

	void FastMake(uint args)
	{
		// Only an alert result of 1 raises "fast".
		if( args == 1 ){
			eventHandler("fast", mData);
		}
	}

	void OnClickGet()
	{
        AudioManager.PlayButtonSound();
		eventHandler("get", mData);
	}
	
	void OnClickItem(GameObject go)
    {
        // Brewing slots ignore tile clicks. Only Id 0 and Id -1 react, so any other negative id
        // shows the add tile but does nothing here.
        var value = mData as TalchemyInfoListValue;
        AudioManager.PlayButtonSound();
        if (value.Id == 0)//空格子
        {
            AlchemyViewPopup.Show(1, null);
        }
        else if (value.Id == -1)//扩展格子
        {
            eventHandler("add", mData);
        }
	}

	protected override void CommitData ()
	{
		if (mData != null)
        {
			// Unregistered first, so rebinding to new data never leaves a handler running for the
			// old slot.
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateGetTimer);
			goNormal.SetActive(false);
			goEmpty.SetActive(false);
			goAdd.SetActive(false);
			TalchemyInfoListValue value=mData as TalchemyInfoListValue;
			if( value.Id > 0 ){
				goNormal.SetActive(true);
				XmlAlchemySeed formula=XmlModel.Get<XmlAlchemySeed>(value.Id);
				mSprIcon.spriteName = formula.icon.ToString();
				mLblName.text = formula.name;
                // formula.num holds "min_max", e.g. "2_5" is shown as 2-5.
                mLblNum.text = XmlModel.GetLanguage("alchemy_alchemyNum")+formula.num.Split('_')[0] + "-" + formula.num.Split('_')[1];
				// Called once right away, so the labels are correct before the first tick.
				UpdateGetTimer();
				UpdateManager.GetInstance().AddTimerHandler(UpdateGetTimer, 1, -1);
                mSprBack.spriteName = "back1";
			}else if( value.Id == 0 ){
				goEmpty.SetActive(true);
				mSprBack.spriteName = "back1";
			}else {
				goAdd.SetActive(true);
				mSprBack.spriteName = "back2";
			}
        }
    }

	void UpdateGetTimer(){
		// Only reads Time and never changes it. At 0 or below it unregisters itself and shows the
		// collect button with a green status; otherwise it shows the fast button and the remaining
		// time.
		if((mData as TalchemyInfoListValue).Time<=0){
			UpdateManager.GetInstance().RemoveTimerHandler(UpdateGetTimer);
			mBtnFast.gameObject.SetActive(false);
			mBtnGet.gameObject.SetActive(true);
            mLblStatus.text = "[00ff00]"+XmlModel.GetLanguage("alchemy_alchemyMaked")+"[-]";
			mLblStatus.transform.localPosition=new Vector3(89,0f);
			mLblTime.text =string.Empty;
		}else{
			mBtnFast.gameObject.SetActive(true);
			mBtnGet.gameObject.SetActive(false);
            mLblStatus.text = XmlModel.GetLanguage("alchemy_alchemyMaking");
			mLblStatus.transform.localPosition=new Vector3(89,21f);
			mLblTime.text = XmlModel.GetLanguage("alchemy_alchemyTime")+TimeHelper.GetString((mData as TalchemyInfoListValue).Time);
		}
	}
	
	protected void OnDestroy()
	{
		UpdateManager.GetInstance().RemoveTimerHandler(UpdateGetTimer);
	}
}
